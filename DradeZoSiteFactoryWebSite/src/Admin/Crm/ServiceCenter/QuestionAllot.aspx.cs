/*
 * Assigns question types to administrators and shows the assignments in a grid. Both list boxes
 * are filled on first load. Picking a single admin preselects the types already allotted to that
 * admin. Saving adds one allotment for every pair of selected admin and selected type, then
 * rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using System.Text;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter
{
    public class QuestionAllot : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvQuestionAllot;
        protected ObjectDataSource OdsQuestionAllot;
        protected UpdatePanel UpnlAdminList;
        protected ListBox LstAdmin;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected UpdatePanel UpnlQuestionType;
        protected ListBox LstQuestionType;
        protected UpdatePanel UpdatePanel2;
        protected Button BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LstAdmin.DataSource = Administrators.AdminList(0, 0);
                LstAdmin.DataBind();
                LstQuestionType.DataSource = DradeZo.SiteFactory.Bll.Crm.QuestionType.GetTypeList();    
                LstQuestionType.DataBind();
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // GetSelectedIndices returns positions in the lists, so item values are read
                // through Items by index.
                var adLst = LstAdmin.GetSelectedIndices();
                var qtLst = LstQuestionType.GetSelectedIndices();
                var strAdId = new StringBuilder();
                foreach(var item in adLst)
                {
                    StringHelper.AppendString(strAdId, LstAdmin.Items[item].Value);
                }
                // Each selected admin is paired with each selected type, so 2 admins and 3 types
                // give 6 Add calls; this page does not check whether a pair is already allotted.
                foreach(var item in adLst)
                {
                    foreach (var type in qtLst)
                    {
                        DradeZo.SiteFactory.Bll.Crm.QuestionAllot.Add(DataConverter.CLng(LstQuestionType.Items[type].Value), DataConverter.CLng(LstAdmin.Items[item].Value));
                    }
                }
            }
            // The grid is rebound after every click, including when validation fails.
            EgvQuestionAllot.DataBind();
        }

        protected void LstAdmin_SelectedIndexChanged(object sender, EventArgs e)
        {
            var itemIndex = LstAdmin.GetSelectedIndices();
            // The type selection is cleared first, so with no admin or several admins selected the
            // list shows nothing chosen.
            LstQuestionType.ClearSelection();
            // Only when exactly one admin is selected are that admin's allotted types looked up
            // and selected, each one by matching its TypeId to an item value.
            if (itemIndex.Length == 1)
            {
                var model = DradeZo.SiteFactory.Bll.Crm.QuestionAllot.GetListByAdminId(DataConverter.CLng(LstAdmin.Items[itemIndex[0]].Value));
                foreach (var item in model)
                {
                    LstQuestionType.Items.FindByValue(item.TypeId.ToString()).Selected = true; 
                }
            }
        }
    }
}
