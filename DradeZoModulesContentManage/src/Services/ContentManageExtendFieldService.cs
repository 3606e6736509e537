/*
 * Lists a content mold's extend fields in display order, leaving out every field that has a
 * field-user permission record for that mold. Permission records come from
 * FieldUserPermissionLogic; the field rows come from the base repository query.
 */
using MediatR;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ContentManageExtendFieldService : BaseExtendFieldService<ContentExtendField, ContentMold, ContentManageDbContext>
    {
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;

        public ContentManageExtendFieldService(FieldUserPermissionLogic fieldUserPermissionLogic,
              GenericRepository<ContentExtendField, ContentManageDbContext> repository) : base(repository)
        {
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
        }

        /// <summary>
        /// 内容模型扩展字段
        /// </summary>
        /// <param name="moldId"></param>
        /// <returns></returns>
        public IEnumerable<ContentExtendField> GetContentExtendFields(int moldId)
        {
            // Distinct non-null ExtendFieldIds from the permission records; any field listed here
            // is hidden.
            var noShowFiledIds = fieldUserPermissionLogic.GetFieldUserPermissions(moldId).
                Select(t => t.ExtendFieldId).Distinct().ToList().FindAll(t => t != null);

            // Keeps the mold's fields not in the hidden list and sorts them ascending by Order.
            return GetMany(x => x.MoldId == moldId && !noShowFiledIds.Contains(x.ExtendFieldId)).OrderBy(x => x.Order);

        }
    }
}
