/*
 * Web API endpoints of a generic content controller, called by other modules or servers to keep
 * content records in step with data exchange. UpdateByUse flags the stored source item as
 * submitted and adds a new shadow copy of the posted model that links back to it, so push and
 * report records can be shown. Update saves the model and refreshes the sync time of matching
 * shared data, UpdatePush only saves, and UpdateDataExchangeInterfaceTargetContentId writes the
 * remote result back onto the source item. When a lookup finds no record, the code logs it and
 * still answers 200 OK.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
    where TModel : class, IContent, new()
    where TLogic : BaseContentLogic<TModel>
    where THistory : Foundation.History.BaseHistory, new()
    where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// api接口，由内容相关模块使用者不会调用
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public virtual OkResult UpdateByUse([FromBody]TModel model, [FromQuery]int dataExchangeInterfaceId, [FromQuery]int contentId)
        {
            // The source item must exist. If it is missing, the call is logged and still answered
            // with OK, so the caller cannot tell that it failed.
            var oldEntity = Logic.GetEntity(contentId);
            if (oldEntity == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,未找到数据！\r\n contentId:" + contentId);
                return Ok();
            }

            // The submitted flag is saved before the interface lookup. If no interface is found,
            // the source stays flagged and no shadow copy is added.
            oldEntity.IsSubmited = true;
            Logic.Update(oldEntity);

            //查找对应DataExchangeInterface方便存放报推记录
            var dataExchangeInterface = DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            if (dataExchangeInterface == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,未找到数据！\r\n dataExchangeInterfaceId:" + dataExchangeInterfaceId);
                return Ok();
            }
            // The posted ContentId is kept as the target id. It is then reset to 0, so that Add
            // creates a new row, and SourceId links that row back to the source item.
            model.SiteInterfaceTargetContentId = model.ContentId;
            model.ContentId = 0;
            // Node, site and external-source links are cleared, so the shadow copy belongs to no
            // node and is not taken for imported content.
            model.NodeId = null;
            model.BelongSiteId = null;
            model.IsSubmited = false;
            model.SourceId = contentId;
            model.SourceNodeDirectory = string.Empty;
            model.ExternalSourceNodeId = null;
            model.ExternalSourceContentId = null;
            model.ExternalSiteId = null;

            // For example, interface "ProvA" and directory "News" give "ProvA >> News".
            model.SentToTargetNodeDirectory = dataExchangeInterface.DataExchangeInterfaceName + " >> " + model.SentToTargetNodeDirectory;
            // The body is taken from the stored entity, not from the posted model. The casts go
            // through object because TModel is generic. Only Article and PublicInformation have a
            // body copied.
            if (model is Article @article)
            {
                @article.Content =((Article)(object)oldEntity).Content;
            }
            else if (model is PublicInformation @publicInformation)
            {
                @publicInformation.Content = ((PublicInformation)(object)oldEntity).Content;
            }

            Logic.Add(model);
            return Ok();
        }

        /// <summary>
        /// api接口，由内容相关模块使用者不会调用
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public virtual OkResult Update([FromBody]TModel model, [FromQuery]int categoryId, [FromQuery]int externalSiteId, [FromQuery]string submittingPerson)
        {
            Logic.Update(model);
            //调整对应共享数据时效
            var sharedData = SharedDataLogic.GetEntity(c => c.DataId == model.ContentId);
            if (sharedData != null)
            {
                // DateTime.Now records local server time.
                sharedData.SyncTime = DateTime.Now;
                SharedDataLogic.Update(sharedData);
            }

            return Ok();
        }

        /// <summary>
        /// api接口，由内容相关模块使用者不会调用
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public virtual OkResult UpdatePush([FromBody]TModel model, [FromQuery]int dataExchangeInterfaceId, [FromQuery]string submittingPerson)
        {
            Logic.Update(model);
            return Ok();
        }


        /// <summary>
        /// api接口，由其他服务器进行API调用
        /// </summary>
        [WebApiAuthorize]
        [HttpPost, DisableValidateAntiForgeryToken]
        public  OkResult UpdateDataExchangeInterfaceTargetContentId([FromQuery]int sourceId, [FromQuery]int contentId, [FromQuery]int status, [FromQuery]int priority,[FromQuery]string identifier)
        {
            // A sourceId of zero or less skips the lookup and goes straight to the failure log.
            if (sourceId > 0)
            {
                var IContent = Logic.GetEntity(sourceId);
                if(IContent!=null)
                {
                    IContent.SiteInterfaceTargetContentId = contentId;
                    // The integer status is cast directly to the Status enum.
                    IContent.Status = (Status)status;
                    IContent.Priority = priority;
                    IContent.Identifier = identifier;
                    Logic.Update(IContent);
                    return Ok();
                }
            }
            logger.AddFileLog("更新报送外站群数据对应的数据的SiteInterfaceTargetContentId失败,未找到数据！\r\n ContentId:" + sourceId);
            return Ok();
        }

        /// <summary>
        /// api接口，由报送状态面板统一调用
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public string GetExternalSiteNodeList([FromQuery]int targetDataExchangeInterfaceId, [FromQuery]int dataExchangeInterfaceId, [FromQuery]string contentId, [FromQuery]string moldType, [FromQuery]int sourceType, [FromQuery]int sourceId, [FromQuery]int externalSourceSiteId)
        {
            // The integer ids are turned into strings, because the batch method takes them as
            // text.
            return GetExternalSiteNodeListForBatch(targetDataExchangeInterfaceId, dataExchangeInterfaceId, contentId, moldType, sourceType, sourceId.ToString(), externalSourceSiteId.ToString());
        }
    }
}
