/*
 * Sends the file of a purchased download item to the signed-in user. The item id from the request
 * is looked up together with the user name. An unknown item, an expired term (unless the shop
 * allows downloads after expiry) or a missing file ends in an error message. An address containing
 * "://" is redirected to as it is. Any other address is treated as a path under the site base and
 * streamed back as an attachment after its extension is checked against a fixed list.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class DownloadUrl : DynamicPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults to 0 when the id is missing or not a number.
            int Id = BasePage.RequestInt32("id", 0);
            // The same lookup DownList uses for each row, keyed by the current user name and the
            // requested id.
            UserOrderCommonInfo downloadinfo = DradeZo.SiteFactory.Bll.Shop.Order.GetDownloadInfo(PEContext.Current.User.UserName, Id);
            if (!downloadinfo.IsNull)
            {
                bool IsDownOk = true;
                // Same expiry rule as the download list: the term in years, months or days (days
                // for any other unit) is added to the begin date. A term of zero or less never
                // expires, and an item counts as expired only once that date is before today.
                if (downloadinfo.ServiceTerm > 0)
                {
                    DateTime overtime;
                    switch (downloadinfo.ServiceTermUnit)
                    {
                        case ServiceTermUnit.Year:
                            overtime = downloadinfo.BeginDate.AddYears(downloadinfo.ServiceTerm);
                            break;
                        case ServiceTermUnit.Month:
                            overtime = downloadinfo.BeginDate.AddMonths(downloadinfo.ServiceTerm);
                            break;
                        case ServiceTermUnit.Day:
                            overtime = downloadinfo.BeginDate.AddDays(downloadinfo.ServiceTerm);
                            break;
                        default:
                            overtime = downloadinfo.BeginDate.AddDays(downloadinfo.ServiceTerm);
                            break;
                    }
                    if (overtime < DateTime.Today && !DradeZo.Framework.Components.SiteConfig.ShopConfig.AllowDownloadOvertime)
                    {
                        IsDownOk = false;
                        WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_DownList_HasExpired"));
                    }
                }
                if (IsDownOk)
                {
                    // Any address containing "://" is treated as external and redirected to
                    // without a file check.
                    if (downloadinfo.DownloadUrl.Contains("://"))
                    {
                        BasePage.ResponseRedirect(downloadinfo.DownloadUrl);
                        return;
                    }
                    // A relative address is joined to BasePath and then mapped to a physical path.
                    string FilePath = Server.MapPath(BasePath + downloadinfo.DownloadUrl);//获得物理路径
                    if (File.Exists(FilePath))//判断文件是否存在
                    {
                        FileInfo file = new FileInfo(FilePath);
                        string FileExt = "rar|zip|txt|doc|gif|png|jpeg|jpg|bmp|docx|ppt|pptx|7z|pdf|exe";
                        // The extension without its dot, for example ".PDF" gives "PDF". The check
                        // lowercases both sides, so case does not matter.
                        string FileName = file.Extension.Replace(".", "");
                        if (!CheckFilePostfix(FileExt, FileName))
                        {
                            WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_DownUrl_NotallowDwon"));
                            //错误:不允许下载此类文件
                        }
                        // Clears buffered output and headers so only these headers and the file
                        // bytes are sent. With buffering off, the file streams out as it is
                        // written.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.Buffer = false;
                        // The file name is UTF-8 URL-encoded so names with non-ASCII characters
                        // survive in the header.
                        Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(Path.GetFileName(FilePath), System.Text.Encoding.UTF8));
                        Response.AppendHeader("Content-Length", file.Length.ToString());
                        Response.ContentType = "application/octet-stream";
                        Response.WriteFile(FilePath);
                        Response.Flush();
                        // Response.End stops page processing after the file, so no page markup
                        // follows the file bytes.
                        Response.End();
                    }
                    else
                    {
                        WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_DownUrl_NotExists"));  //文件不存在
                    }
                }
            }
            else
                WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_DownUrl_NotExists"));  //文件不存在
        }

        /// <summary>
        /// 验证文件后缀是合法性
        /// </summary>
        private bool CheckFilePostfix(string FileExtArr, string fileExtension)
        {
            // FoundCharInArr receives the "|"-separated list and the extension, both lowercased,
            // along with "|" as the separator.
            return StringHelper.FoundCharInArr(FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }
    }
}
