/*
 * Deletes clients in bulk using the criteria chosen on the form. BtnDelete_Click copies the scope
 * radios, the ID list and the three checkbox lists into a business-layer ClientDelete object, runs
 * its Delete and reports its Count. A count of zero gives an error; any other count gives a
 * success message that returns to the client manager. GetSelectedVale turns each checkbox list
 * into a string.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;



namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ClientDelete : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected RadioButton RadAll;
        protected RadioButton RadGroup;
        protected CheckBoxList ChklGroup;
        protected RadioButton RadClientID;
        protected TextBox TxtClientIDList;
        protected CustomValidator ValxClientIDList;
        protected CheckBoxList ChklExclusion;
        protected CheckBoxList ChklDelInfo;
        protected Button BtnDelete;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The ID list is prefilled and the groups bound only on the first request; the group
            // checkboxes keep their items and selections across the postback.
            if (!Page.IsPostBack)
            {
                TxtClientIDList.Text = RequestString("ClientID");
                ChklGroup.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Client", "GroupID");
                ChklGroup.DataBind();
            }

        }

        /// <summary>
        /// 保存删除。
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            DradeZo.SiteFactory.Bll.Crm.ClientDelete cd = new DradeZo.SiteFactory.Bll.Crm.ClientDelete();
            cd.ClientIdList = TxtClientIDList.Text;

            // The radios are tested in order: all clients, then group. Anything else, including no
            // radio checked, means the ID list is used.
            if (RadAll.Checked)
            {
                cd.CheckClientType = CheckClientType.AllClient;
            }
            else if (RadGroup.Checked)
            {
                cd.CheckClientType = CheckClientType.SelectGroup;
            }
            else
            {
                cd.CheckClientType = CheckClientType.SelectClientID;
            }

            cd.DeleteInfo = GetSelectedVale(ChklDelInfo);
            cd.Exclusion = GetSelectedVale(ChklExclusion);
            cd.GroupIdList = GetSelectedVale(ChklGroup);
            // The ID list is passed whatever scope is chosen, and Count is read only after Delete
            // has run.
            cd.Delete();

            if (cd.Count == 0)
            {
                this.WriteErrMsg("<li>共删除了0个客户，请重新指定删除条件</li>");
            }
            else
            {
                WriteSuccessMsg("删除客户信息成功！共删除了 " + cd.Count + " 名客户。", "ClientManage.aspx");
            }

        }

        /// <summary>
        /// 单击返回客户管理页时。
        /// </summary>
        protected void BtnCancel_Client(object sender, EventArgs e)
        {
            ResponseRedirect("ClientManage.aspx");
        }

        /// <summary>
        /// Joins the values of the selected items in list order using StringHelper.AppendString;
        /// with nothing selected the result is an empty string.
        /// </summary>
        private string GetSelectedVale(CheckBoxList checkBoxList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListItem li in checkBoxList.Items)
            {
                if (li.Selected)
                {
                    StringHelper.AppendString(sb, li.Value);
                }
            }

            return sb.ToString();
        }
    }
}
