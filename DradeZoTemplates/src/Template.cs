/*
 * Static template lookups backed by three content data-access objects, each created once when the
 * type is initialized. A content item's template is fetched by item id through the content-manage
 * layer.
 */
using System.Web;
using DradeZo.Components;
using DradeZo.DalFactory.Contents;
using DradeZo.Enumerations;
using DradeZo.IDal.Contents;

namespace DradeZo.Templates
{
    public sealed class Template
    {
        #region 实体配置
        private static readonly INodes dalNodes = DradeZo.DalFactory.Contents.Nodes.CreateDal();
        private static readonly IContentManage dalContentManage = ContentManage.CreateDal();
        private static readonly ISpecial dalSpecial = DradeZo.DalFactory.Contents.Special.CreateDal();
        #endregion

        #region 构造及加载
        private Template()
        {
        }
        #endregion

        #region 获得内容模板
        public static string GetInfoTemplateContent(int infoId)
        {
            // Returns the template string exactly as the data layer gives it, with no check on
            // infoId.
            return dalContentManage.GetContentTemplate(infoId);
        }


        #endregion 获得内容模板
    }
}
