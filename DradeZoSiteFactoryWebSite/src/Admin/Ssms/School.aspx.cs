/*
 * Adds or edits a school record, choosing between them by the Action query value. When the value
 * is "Modify", the first load fills the form from the stored school and keeps its order id and
 * original name in ViewState for the submit postback. On submit, the name is checked for
 * duplicates, a SchoolInfo is built from the form, and it is updated or added, followed by a
 * success or error message.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class School : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (RequestString("Action") == "Modify")
                {
                    SchoolInfo school = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolById(RequestInt32("SchoolId"));
                    TxtSchoolName.Text = school.SchoolName;
                    TxtDescription.Text = school.Description;
                    TxtSchoolCode.Text = school.SchoolCode;
                    // The order id is not shown on the form, so it is carried in ViewState and
                    // written back on update.
                    ViewState["orderId"] = school.OrderId;
                    ViewState["schoolName"] = school.SchoolName;
                    // The checkbox means "enabled", so it shows the inverse of the stored Disabled
                    // flag.
                    this.ChkIsDisabled.Checked = !school.Disabled;
                }
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool bl = false;
            bl = DradeZo.SiteFactory.Bll.Ssms.School.CheckSchoolName(TxtSchoolName.Text.Trim());
            SchoolInfo schoolInfo = new SchoolInfo();
            if (RequestString("Action") == "Modify")
            {
                schoolInfo.SchoolId = RequestInt32("SchoolId");
                schoolInfo.OrderId = DataConverter.CLng(ViewState["orderId"]);
                // Keeping the school's own name, compared ignoring case, does not count as a
                // duplicate when editing.
                if (string.Compare(TxtSchoolName.Text.Trim(), ViewState["schoolName"].ToString(), true) == 0)
                {
                    bl = false;
                }
            }
            if (bl)
            {
                this.WriteErrMsg("相同名称已经存在！");
            }
            schoolInfo.SchoolName = TxtSchoolName.Text;
            schoolInfo.Description = TxtDescription.Text;
            schoolInfo.SchoolCode = TxtSchoolCode.Text;
            // The checkbox is mapped back the other way: checked stores Disabled false, unchecked
            // stores Disabled true.
            if (ChkIsDisabled.Checked == true)
            {
                schoolInfo.Disabled = false;//不禁用
            }
            else
            {
                schoolInfo.Disabled = true; ; //禁用
            }
            bool saved = false;
            if (RequestString("Action") == "Modify")
            {
                saved = DradeZo.SiteFactory.Bll.Ssms.School.Update(schoolInfo);
            }
            else
            {
                saved = DradeZo.SiteFactory.Bll.Ssms.School.Add(schoolInfo);
            }
            if (saved)
            {
                // The save result is passed to the school list page in its query string.
                this.WriteSuccessMsg("保存数据成功！", "SchoolManager.aspx?result=" + saved);
            }
            else
            {
                this.WriteErrMsg("保存数据失败！");
            }
        }
    }
}
