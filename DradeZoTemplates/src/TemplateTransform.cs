/*
 * Static-only class holding one PageInfo list. The list is created empty when the type is
 * initialized, and that single instance is shared by every caller for as long as the type stays
 * loaded.
 */
using DradeZo.Components;
using DradeZo.IDal.Contents;
using DradeZo.DalFactory.Contents;
using DradeZo.Enumerations;
using DradeZo.Model.TemplateProc;

namespace DradeZo.Templates
{
    public sealed class TemplateTransform
    {
        #region 构造及加载

        private TemplateTransform() { }

        #endregion

        #region 临时缓存标签Id Begin
        private static System.Collections.Generic.IList<PageInfo> tempLabelPageList = new System.Collections.Generic.List<PageInfo>();
        #endregion 临时缓存标签Id End
    }
}
