/*
 * Admin controller for content molds that adds reference checks and push-target relation handling
 * on top of a generic base mold controller. Each delete action refuses to run while nodes, this
 * module's data-center categories or field permissions still point at a mold; otherwise it removes
 * the mold's outgoing push-target rows and hands over to the base delete. Create and Modify take
 * the posted push-target relations off the model before the base save, then write them as separate
 * rows keyed by the model's MoldId. Create keeps only targets of compatible mold types, while
 * Modify diffs the posted set against the stored rows. Edit preparation marks the stored targets
 * as selected in a list placed in ViewData, and data-changing actions clear the mold and node
 * caches.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理_内容模型控制器
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [ControllerActionLog("创建内容模型", "Create", HttpVerbs.Post)]
    [ControllerActionLog("修改内容模型", "Modify", HttpVerbs.Post)]
    [ControllerActionLog("删除内容模型", "Delete")]
    public class ContentMoldController : BaseMoldController<ContentMold, ContentMoldLogic>
    {
        #region 构造方法

        /// <summary>
        /// Shared title for every blocked-delete warning; the second message argument says which
        /// kind of reference is blocking.
        /// </summary>
        private const string DeleteMoldErrorMessage = "无法删除模型！";

        /// <summary>
        /// Used only to check whether a data-center category of this module still refers to a mold.
        /// </summary>
        private readonly DataCenter.Admin.BusinessLogic.CategoryLogic categoryLogic;
        private readonly NodeLogic nodeLogic;
        private readonly FieldPermissionLogic fieldPermissionLogic;
        /// <summary>
        /// Each row links a source mold (CurrentMoldId) to a mold it may push content to (MoldId).
        /// </summary>
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;


        /// <summary>
        /// 构造方法
        /// </summary>
        public ContentMoldController(ContentMoldLogic logic, DataCenter.Admin.BusinessLogic.CategoryLogic categoryLogic, NodeLogic nodeLogic, ILogger<ContentMoldController> logger, FieldPermissionLogic fieldPermissionLogic, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic) : base(logic, logger)
        {
            this.categoryLogic = categoryLogic;
            this.nodeLogic = nodeLogic;
            this.fieldPermissionLogic = fieldPermissionLogic;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;
        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除内容模型
        /// </summary>
        /// <param name="id">内容模型ID</param>
        /// <returns>Json</returns>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            // The checks run in a fixed order (nodes, categories, field permissions), and the
            // first hit returns a warning before anything is deleted.
            if (nodeLogic.Exists(x => x.MoldId == id))
            {
                return WarningMessage(DeleteMoldErrorMessage, "内容管理还有与该模型相关联的节点，无法直接删除！");
            }

            // Only categories whose ModuleName is "ContentManage" count, so a category with the
            // same ModuleMoldId under another module name does not block the delete.
            if (categoryLogic.Exists(x => x.ModuleMoldId == id && x.ModuleName == "ContentManage"))
            {
                return WarningMessage(DeleteMoldErrorMessage, "数据中心还有与该模型相关联的分类，无法直接删除！");
            }

            if (fieldPermissionLogic.Exists(x => x.MoldId == id))
            {
                return WarningMessage(DeleteMoldErrorMessage, "内容管理_权限管理还有与该模型相关联的字段权限，无法直接删除！");
            }

            // Only rows where this mold is the source are removed here; rows that name it as a
            // target (MoldId) are not touched.
            allowCrossMoldPushTargetContentMoldLogic.BatchDelete(x => x.CurrentMoldId == id);
            return base.Delete(id);
        }

        /// <summary>
        /// 批量删除内容模型
        /// </summary>
        /// <param name="ids">Id集合</param>
        /// <returns>Json</returns>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Every id is checked before anything is deleted, so one referenced id stops the whole
            // batch. For example, with ids {3, 7} and a node on mold 7, neither mold is deleted.
            foreach (int id in ids)
            {
                if (nodeLogic.Exists(x => x.MoldId == id))
                {
                    return WarningMessage(DeleteMoldErrorMessage, "内容管理还有与该模型相关联的节点，无法直接删除！");
                }

                if (categoryLogic.Exists(x => x.ModuleMoldId == id && x.ModuleName == "ContentManage"))
                {
                    return WarningMessage(DeleteMoldErrorMessage, "数据中心还有与该模型相关联的分类，无法直接删除！");
                }

                if (fieldPermissionLogic.Exists(x => x.MoldId == id))
                {
                    return WarningMessage(DeleteMoldErrorMessage, "内容管理_权限管理还有与该模型相关联的字段权限，无法直接删除！");
                }
            }

            // Relation rows for all the posted ids are removed in one call before the base batch
            // delete.
            allowCrossMoldPushTargetContentMoldLogic.BatchDelete(x => ids.Contains(x.CurrentMoldId));
            return base.BatchDelete(ids);
        }

        /// <summary>
        /// 删除后返回管理界面
        /// </summary>
        /// <param name="id">内容模型ID</param>
        /// <returns>操作执行结果</returns>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Same checks and relation cleanup as Delete; only the base call that builds the
            // response differs.
            if (nodeLogic.Exists(x => x.MoldId == id))
            {
                return WarningMessage(DeleteMoldErrorMessage, "内容管理还有与该模型相关联的节点，无法直接删除！");
            }

            if (categoryLogic.Exists(x => x.ModuleMoldId == id && x.ModuleName == "ContentManage"))
            {
                return WarningMessage(DeleteMoldErrorMessage, "数据中心还有与该模型相关联的分类，无法直接删除！");
            }

            if (fieldPermissionLogic.Exists(x => x.MoldId == id))
            {
                return WarningMessage(DeleteMoldErrorMessage, "内容管理_权限管理还有与该模型相关联的字段权限，无法直接删除！");
            }

            allowCrossMoldPushTargetContentMoldLogic.BatchDelete(x => x.CurrentMoldId == id);
            return base.DeleteAndBackToManage(id);
        }
        #endregion

        #region 修改，创建
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <returns>Json</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(ContentMold model)
        {
            ICollection<AllowCrossMoldPushTargetContentMold> relations = model.AllowCrossMoldPushTargetContentMolds;
            List<AllowCrossMoldPushTargetContentMold> relationsList = relations?.ToList();
            // Clearing the navigation collection keeps base.Create from saving the relations with
            // the mold; the copy in relationsList is written separately below.
            model.AllowCrossMoldPushTargetContentMolds = null;
            var result = base.Create(model);

            // With no posted relations, only the mold itself is created.
            if (relationsList != null && relationsList.Any())
            {
                // Read after base.Create, so the list can include the mold just created.
                var contentMolds = Logic.GetAll()?.ToList();
                // Allowed targets depend on the new mold's type. An Article source may target
                // Article or Content molds, and a PublicInformation source may target
                // PublicInformation, Article or Content molds. Any other type may target only its
                // own type. For example, an Article source posted with targets 4 (Content) and 9
                // (PublicInformation) keeps only 4.
                if (model.MoldType == MoldType.Article)
                {
                    var contentMoldIdsToArticle = contentMolds?.Where(x => x.MoldType == MoldType.Article || x.MoldType == MoldType.Content)?.Select(x => x.MoldId).ToList();
                    relationsList = relationsList.Where(x => contentMoldIdsToArticle.Contains(x.MoldId))?.ToList();
                }
                else if (model.MoldType == MoldType.PublicInformation)
                {
                    var contentMoldIdsToPublicInformation = contentMolds?.Where(x => x.MoldType == MoldType.PublicInformation || x.MoldType == MoldType.Article || x.MoldType == MoldType.Content)?.Select(x => x.MoldId).ToList();
                    relationsList = relationsList.Where(x => contentMoldIdsToPublicInformation.Contains(x.MoldId))?.ToList();
                }
                else
                {
                    var contentMoldIdsToOther = contentMolds?.Where(x => x.MoldType == model.MoldType)?.Select(x => x.MoldId).ToList();
                    relationsList = relationsList.Where(x => contentMoldIdsToOther.Contains(x.MoldId))?.ToList();
                }
                // Each kept row gets the new mold's id as its source.
                relationsList.ForEach(x => x.CurrentMoldId = model.MoldId);
                allowCrossMoldPushTargetContentMoldLogic.BatchCreate(relationsList);
                // The cache is cleared after the write so later reads see the new rows.
                allowCrossMoldPushTargetContentMoldLogic.ClearCache();
            }

            return result;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <returns>Json</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(ContentMold model)
        {
            ICollection<AllowCrossMoldPushTargetContentMold> relations = model.AllowCrossMoldPushTargetContentMolds;
            List<AllowCrossMoldPushTargetContentMold> relationsList = relations?.ToList();
            // As in Create, the relations are detached before the base save. Here no type filter
            // is applied; the posted set is diffed against the stored rows.
            model.AllowCrossMoldPushTargetContentMolds = null;
            var result = base.Modify(model);
            SaveAllowCrossMoldPushTargetContentMolds(model, relationsList);
            return result;
        }
        #endregion

        #region 启用跨内容模型推送，目标内容模型
        /// <summary>
        /// Runs when a modify form is prepared. MoldType is set read-only in the dynamic metadata.
        /// </summary>
        protected override void OnModifyExecuting(ContentMold model)
        {
            //修改对象不可修改MoldType
            InjectPropertyDynamicMetadata(n => n.MoldType, new DynamicPropertySetting { ReadOnly = true });
            base.OnModifyExecuting(model);
        }

        /// <summary>
        /// Runs after the [DataChanged] actions (the three deletes), clearing the mold and node
        /// caches before the base handling.
        /// </summary>
        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            Logic.ClearCache();
            nodeLogic.ClearCache();

            base.OnDataChangedActionExecuted(filterContext);
        }

        protected override void OnEditExecuting(ContentMold model)
        {
            // The stored relations where this mold is the source are compared with the candidate
            // target list built for the model.
            var relations = allowCrossMoldPushTargetContentMoldLogic.GetMany(x => x.CurrentMoldId == model.MoldId)?.ToList();
            var items = allowCrossMoldPushTargetContentMoldLogic.GetContentMoldsSelectListItems(model);
            if (items != null && items.Any() && relations != null && relations.Any())
            {
                foreach (var item in items)
                {
                    // Matching compares the MoldId text with item.Value, so item values must be
                    // mold ids written as plain integers.
                    if (relations.Exists(x => x.MoldId.ToString() == item.Value))
                    {
                        item.Selected = true;
                    }
                }
            }

            // With no candidate targets, both push-related fields are hidden from the edit form.
            if (items == null || !items.Any())
            {
                InjectPropertyDynamicMetadata(n => n.AllowCrossMoldPush, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.AllowCrossMoldPushTargetContentMolds, new DynamicPropertySetting { ShowForEdit = false });
            }

            // The view reads the candidate list under this key; it can be null or empty when there
            // are no candidates.
            ViewData["AllowCrossMoldPushTargetContentMoldsPurview"] = items;

            base.OnModifyExecuting(model);
        }
        #endregion

        #region 私有
        /// <summary>
        /// Brings the stored rows in line with the posted set by comparing MoldId. For example,
        /// stored targets {2, 5} and posted {5, 8} delete the row for 2, create 8 and leave 5 as
        /// is. A null or empty posted set deletes all stored rows, and if both sets are empty
        /// nothing is written and the cache is not cleared.
        /// </summary>
        private void SaveAllowCrossMoldPushTargetContentMolds(ContentMold model, List<AllowCrossMoldPushTargetContentMold> relations)
        {
            if (relations != null && relations.Any())
            {
                // Stamped before the comparison so any rows created below carry this mold as their
                // source.
                relations.ForEach(x => x.CurrentMoldId = model.MoldId);
            }

            var relationsLogic = allowCrossMoldPushTargetContentMoldLogic;
            var oldRelations = relationsLogic.GetMany(x => x.CurrentMoldId == model.MoldId)?.ToList();
            if (relations != null && relations.Any())
            {
                //保存和原来的数据都不为空,执行删除操作
                if (oldRelations != null && oldRelations.Any())
                {
                    // Stored rows whose target is missing from the posted set are deleted by their
                    // row Id.
                    var deleteList = oldRelations.Where(x => !relations.Exists(a => a.MoldId == x.MoldId))?.ToList();
                    relationsLogic.BatchDelete(deleteList.Select(x => x.Id)?.ToList());

                    //集合添加
                    var addList = relations.Where(x => !oldRelations.Exists(a => a.MoldId == x.MoldId))?.ToList();
                    // Only targets not already stored are created, so unchanged targets keep their
                    // existing rows.
                    relationsLogic.BatchCreate(addList);
                }
                else
                {
                    //直接添加保存数据
                    relationsLogic.BatchCreate(relations);
                }

                relationsLogic.ClearCache();
            }
            else if (oldRelations != null && oldRelations.Any())
            {
                // An empty posted set with stored rows clears all of this mold's targets.
                relationsLogic.BatchDelete(oldRelations.Select(x => x.Id)?.ToList());
                relationsLogic.ClearCache();
            }
        }
        #endregion
    }
}
