using DradeZo.Foundation.Data; 
using DradeZo.Modules.ContentManage.Data; 
using DradeZo.Modules.ContentManage.Models; 
 
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic  
{ 
    /// <summary> 
    /// 信息公开未通过原因业务逻辑处理类 
    /// </summary> 
    public class PublicInformationNotApproveOpinionLogic:BaseContentNotApproveOpinionLogic<PublicInformationNotApproveOpinion> 
    { 
        /// <summary> 
        /// 构造方法 
        /// </summary> 
        /// <param name="repository"></param> 
        public  PublicInformationNotApproveOpinionLogic(GenericRepository<PublicInformationNotApproveOpinion, ContentManageDbContext> repository) : base(repository) 
        { 
        } 
    } 
} 
