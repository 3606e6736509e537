using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Contents;


namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    /// <summary>
    /// 会员的附件上传管理，提取－编辑器上传附件界面的文件框
    /// 后台和前台都要用到这个在线编辑的上传界面进行文件上传的
    /// </summary>
    public partial class FloatingFileUpload : FileUpload
    {
    }
}
