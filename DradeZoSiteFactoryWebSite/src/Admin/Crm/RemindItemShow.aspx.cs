/*
 * Read-only detail view of one reminder, chosen by the RemindId query value on first load; ids
 * stored on the record are resolved to client and contact names and a choice-set text before
 * display, and the return button goes back to the reminder list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class RemindItemShow : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var record = Bll.Crm.RemindItem.GetInfoByRemindId(RequestInt32("RemindId"));
                CorrelativeClient.Text = Client.GetClientById(record.CorrelativeClient).ClientName;
                CorrelativeContacter.Text = Contacter.GetContacterById(DataConverter.CLng(record.CorrelativeContacter)).TrueName;
                RemindContent.Text = record.RemindContent;
                // Relation type is stored as a number and shown as the matching text from the
                // PE_ClientAnnal choice set.
                RelationType.Text = Choiceset.GetDataText("PE_ClientAnnal", "RelationType", DataConverter.CLng(record.RelationType));
                RemindTime.Text = record.RemindTime.ToString();
                Creater.Text = record.Creater;
                CreateTime.Text = record.CreateTime.ToString();
                Status.Text = record.Status ? "已处理" : "未处理";
                // Lists each enabled channel with a trailing space; email and bubble tips on, SMS
                // off gives "邮件提醒 冒泡提示提醒".
                var remindList = new System.Text.StringBuilder("");
                if (record.RemindByEmail)
                    remindList.Append("邮件提醒 ");
                if (record.RemindBySms)
                    remindList.Append("短信提醒 ");
                if (record.RemindByTips)
                    remindList.Append("冒泡提示提醒");
                RemindType.Text = remindList.ToString();
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("RemindItemManage.aspx");
        }
    }
}
