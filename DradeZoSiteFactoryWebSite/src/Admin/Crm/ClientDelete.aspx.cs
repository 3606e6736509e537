/*
 * Deletes clients in bulk according to a form. Page_Load prefills the ID list from the ClientID
 * query value and binds the group checklist once. BtnDelete_Click copies the form choices into the
 * business-layer ClientDelete object, calls Delete and reports the Count it leaves.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 删除客户
    /// </summary>
    public partial class ClientDelete : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                TxtClientIDList.Text = RequestString("ClientID");//返回选定客户的iD值逗号分开。
                ChklGroup.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Client", "GroupID");
                ChklGroup.DataBind();
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            var clientDelete = new DradeZo.SiteFactory.Bll.Crm.ClientDelete();
            clientDelete.ClientIdList = TxtClientIDList.Text;  //客户Id列表
            // RadAll selects All and RadGroup selects Group; any other choice, including the
            // ID-list option, falls to None.
            if (RadAll.Checked)
            {
                clientDelete.CheckClientType = CheckClientType.All;
            }
            else if (RadGroup.Checked)
            {
                clientDelete.CheckClientType = CheckClientType.Group;
            }
            else
            {
                clientDelete.CheckClientType = CheckClientType.None;
            }

            // Each checklist is reduced to one string of its selected values by GetSelectedVale;
            // if nothing is selected, this gives an empty string.
            clientDelete.DeleteInfo = GetSelectedVale(ChklDelInfo);
            clientDelete.Exclusion = GetSelectedVale(ChklExclusion);
            clientDelete.GroupIdList = GetSelectedVale(ChklGroup);

            clientDelete.Delete();

            // A Count of 0 shows an error and stays on this page instead of returning to the
            // client list.
            if (clientDelete.Count == 0)
            {
                WriteErrMsg("<li>共删除了0个客户，请重新指定删除条件</li>");
                return;
            }

            WriteSuccessMsg("删除客户信息成功！共删除了 " + clientDelete.Count + " 名客户。", "ClientManage.aspx");
        }

        protected void BtnCancel_Client(object sender, EventArgs e)
        {
            ResponseRedirect("ClientManage.aspx");
        }

        //获取CheckBoxList中被选择的项
        private string GetSelectedVale(CheckBoxList checkBoxList)
        {
            var returnStr = new StringBuilder();
            foreach (ListItem item in checkBoxList.Items)
            {
                if (item.Selected)
                {
                    returnStr.AppendString(item.Value);
                }
            }
            return returnStr.ToString();
        }
    }
}
