/*
 * Shows the upgrade page only while the database version is older than the product version, and
 * otherwise redirects to the site root. On click, the page maps the dropdown choice to a SQL
 * Server version and attaches a handler that checks the entered code against the configured code.
 * It then runs the upgrade. Setup or upgrade errors are written straight into the response, which
 * is then ended.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Upgrade;
namespace DradeZo.SiteFactory.WebSite.Install
{
    public class Upgrade : Page
    {
        protected string ProductName;
        protected string ProductVersion;
        protected string DataBaseVersion;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList DropSqlVersion;
        protected TextBox TxtUpgradeIdentifyingCode;
        protected Label LblErrMessage;
        protected HtmlInputButton BtnUpgrade;

        protected void Page_Load(object sender, EventArgs e)
        {
            var up = new Upgrader();
            try
            {
                ProductName = up.ProductEdition;
                ProductVersion = up.CurrentProductVersion;
                DataBaseVersion = up.CurrentDatabaseVersion;

                // A result of zero or more, as when both versions are equal, redirects; only an
                // older database keeps the page.
                if (VerHelper.Compare(DataBaseVersion, ProductVersion) >= 0)
                {
                    Response.Redirect("~/"); //数据库与当前产品版本一致,不需要升级,返回首页
                    return;
                }
            }
            catch (Exception ex)
            {
                // Header output goes first so the red div that follows has a page to sit in;
                // Response.End then stops normal page rendering.
                up.ResponseHeader();

                Response.Write("<div style=\"color:red\">初始化升级页面出错，出错信息:<br/>");
                Response.Write(ex.Message);
                Response.Write("<br/>详细的出错信息请查看网站App_Data目录下的升级日志文件");
                Response.Write("</div>");
                Response.Flush();
                Response.End();
            }
        }

        protected void BtnUpgrade_Click(object sender, EventArgs e)
        {
            var up = new Upgrader();
            try
            {
                // Only "2005" picks the 2005 setting; "2000" and any other value fall back to
                // 2000.
                switch (DropSqlVersion.SelectedValue)
                {
                    case "2000":
                        up.SqlVersion = SqlServerVersion.SqlServer2000;
                        break;
                    case "2005":
                        up.SqlVersion = SqlServerVersion.SqlServer2005;
                        break;
                    default:
                        up.SqlVersion = SqlServerVersion.SqlServer2000;
                        break;
                }

                // Subscribed before Upgrade() is called; the handler sets IsAuthenticate, which
                // decides below whether the response is ended.
                up.UpgraderAuthenticate += UpgraderAuthenticate; //升级验证
                up.Upgrade();
            }
            catch (Exception ex)
            {
                up.EndUpgrade();

                Response.Write(ex.Message);
                up.LogHelper.Log(ex);
                Response.Write("<br/>详细的出错信息请查看网站App_Data目录下的升级日志文件");
                Response.Write("</div>");
                Response.Flush();
                up.ResponseEnd();
            }
            // A wrong code leaves the response open, so the page renders again with the error
            // label filled in.
            if (up.IsAuthenticate)
                Response.End();
        }

        /// <summary>
        /// 升级验证
        /// </summary>
        protected void UpgraderAuthenticate(object sender, EventArgs e)
        {
            // The sender must be an Upgrader, or this cast throws.
            var up = (Upgrader) sender;
            // The comparison is case-sensitive, and only an exact match (result 0) authenticates.
            up.IsAuthenticate = string.Compare(SiteConfig.SiteOption.UpgradeIdentifyingCode, TxtUpgradeIdentifyingCode.Text) == 0;

            if (!up.IsAuthenticate)
                LblErrMessage.Text = " 升级验证码不正确！";
        }
    }
}
