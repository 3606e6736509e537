using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 从属于上级（如站点）的实体的后台管理（.NET Framework 版）：上级Id 为请求的 superordinateId，没有时为当前站点；
    /// 保存前写入实体的 [SuperordinateId] 属性
    /// </summary>
    public abstract class AdminSubordinateController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, new()
        where TLogic : class, IBaseLogic<TModel>, new()
    {
        /// <summary>
        /// 上级Id
        /// </summary>
        protected int SuperordinateId
        {
            get
            {
                return int.TryParse(Request?["superordinateId"], out int id) ? id : SiteContext.Current.SiteId;
            }
        }

        protected override void BeforeModelSave(TModel model)
        {
            base.BeforeModelSave(model);
            PropertyInfo superordinate = typeof(TModel).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(SuperordinateIdAttribute), true));
            if (superordinate != null && superordinate.PropertyType == typeof(int))
            {
                superordinate.SetValue(model, SuperordinateId);
            }
        }
    }
}
