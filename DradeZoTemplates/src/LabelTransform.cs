/*
 * Holds static state for label transformation: a label-processing data-access object built once by
 * its factory and a shared InsideStaticLabel reference. The private constructor leaves only static
 * access.
 */
using DradeZo.Accessories;
using DradeZo.Components;
using DradeZo.IDal.Contents;
using DradeZo.DalFactory.Contents;
using DradeZo.IDal.TemplateProc;
using DradeZo.DalFactory.TemplateProc;
using DradeZo.Enumerations;
using DradeZo.Common;

namespace DradeZo.Templates
{
    public sealed class LabelTransform
    {

        #region 字段

        static readonly ILabelProc dal = DradeZo.DalFactory.TemplateProc.LabelProc.CreateDal();
        private static InsideStaticLabel m_InsideStaticLabel;

        #endregion 字段

        #region 构造及加载

        private LabelTransform()
        {
        }

        #endregion 构造及加载
    }
}
