/*
 * Tells the admin workbench whether the signed-in administrator has submitted content that still
 * waits for approval on the current site, so that a red tip can be shown. The link target is fixed
 * to the ContentManage area, the BaseContent controller and the Manage action, and the provider
 * identifies itself by its class name. IsHasRedTipInfo queries the content logic services in turn
 * and stops at the first match.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 我的工作台文章待审核提示实现
    /// </summary>
    public class MyWorkbenchNotApproveTipProvider : IRedTipInfoProvider,IInjectedService
    {

        /// <summary>
        /// One logic service per content kind; all six are queried by IsHasRedTipInfo with the same
        /// criteria.
        /// </summary>
        private readonly ArticleLogic articleLogic;

        private readonly ArchiveLogic archiveLogic;

        private readonly PhotoLogic photoLogic;

        private readonly VideoLogic videoLogic;

        private readonly ContentLogic contentLogic;

       

        private readonly PublicInformationLogic publicInformationLogic;

        public MyWorkbenchNotApproveTipProvider(ArticleLogic articleLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic, VideoLogic videoLogic, ContentLogic contentLogic, PublicInformationLogic publicInformationLogic)
        {
            this.articleLogic = articleLogic;
            this.archiveLogic = archiveLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.contentLogic = contentLogic;            
            this.publicInformationLogic = publicInformationLogic;
        }
        /// <summary>
        /// 工厂名称
        /// </summary>
        public string RedTipInfoProviderName
        {
            get
            {
                // Uses the runtime type name, so a subclass reports its own name.
                return this.GetType().Name;
            }
        }
        /// <summary>
        /// 区域名称
        /// </summary>
        public string AreaName
        {
            get {
                return "ContentManage";
            }
        }
        /// <summary>
        /// 控制器名称
        /// </summary>
        public string ControllerName
        {
            get {
                return "BaseContent";
            }
        }
        /// <summary>
        /// 方法名称
        /// </summary>
        public string ActionName
        {
            get {
                return "Manage";
            }
        }
        /// <summary>
        /// 区域名称+控制器名称+方法名称+“_”+红色提示工厂类名称
        /// </summary>
        public string AreaNameAndRedTipInfoProviderName
        {
            get {
                // For this class the result is
                // "ContentManage_BaseContent_Manage_MyWorkbenchNotApproveTipProvider".
                return AreaName + "_" + ControllerName + "_" + ActionName + "_" + RedTipInfoProviderName;
            }
        }
        /// <summary>
        /// 是否有提示内容
        /// </summary>
        /// <returns></returns>
        public bool IsHasRedTipInfo()
        {
            // A row counts when it is NotApprove, belongs to the current site, has an Inputter
            // equal to the current administrator's name and is not archived, so
            // SiteContext.Current.Admin must be set.
            var isHas = false;
            var siteId = SiteContext.Current.SiteId;
            // The checks run in this order: articles, public information, photos, videos, generic
            // content, archives. Every later check is skipped once one returns true, so a pending
            // article means no other table is queried.
            isHas = articleLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId==siteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived==false);
            if (!isHas)
            {
                isHas = publicInformationLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == siteId 
            && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }
            
            if (!isHas)
            {
                isHas = photoLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == siteId 
                && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }
            
            if (!isHas)
            {
                isHas = videoLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == siteId 
                && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }
            
            if (!isHas)
            {
                isHas = contentLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == siteId 
                 && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }
            if (!isHas)
            {
                isHas = archiveLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == siteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }
            // False only when none of the six sources has a matching row.
            return isHas;
        }
    }
}
