/*
 * Lists reminder items in a grid backed by an ObjectDataSource and lets the user mark a reminder
 * done without a full postback. Page_Load works out whether the user may update reminders and, on
 * first load only, passes the widget's stored searchType to the data source. RowDataBound then
 * wires each row's status button to a client script that calls back to the server, and
 * RaiseCallbackEvent marks that reminder done. Because the client click returns false, marking a
 * reminder never raises RowCommand. RowCommand only handles the "Show" command, which opens the
 * client page.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.Crm;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class DayRemindItems_widget : BaseWidget, IWebPartPermissibility, ICallbackEventHandler
    {
        /// <summary>
        /// Starts true and is only recomputed for non-super-admins, so super admins always keep
        /// update rights.
        /// </summary>
        protected bool m_HasPermissions = true;
        protected string m_OperateCode = "RemindItemManage";
        protected int m_PageSize = 10;
        protected string m_searchType;
        protected ExtendedGridView EgvRemindItem;
        protected ObjectDataSource odsRmind;
        protected HiddenField HiddenField1;

        /// <summary>
        /// CommandArgument is used as the ClientId in the redirect.
        /// </summary>
        protected void EgvRemindItem_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Show")
            {
                BaseUserControl.ResponseRedirect(base.BasePath + SiteConfig.SiteOption.ManageDir + "/Crm/ClientShow.aspx?ClientId=" + e.CommandArgument.ToString());
            }
        }

        protected void EgvRemindItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                RemindItemInfo dataItem = (RemindItemInfo)e.Row.DataItem;
                LinkButton button = (LinkButton)e.Row.FindControl("LBtnStatus");
                LinkButton contentButton = (LinkButton)e.Row.FindControl("LBtnContent");
                button.CommandArgument = dataItem.RemindId.ToString();
                // The script ends with "return false", so the button never posts back; status
                // changes go through the callback in RaiseCallbackEvent instead.
                button.OnClientClick = "if(!this.disabled) UpdateStatus(this.id," + dataItem.RemindId.ToString() + ");return false;";
                if (!RolePermissions.AccessCheck("ClientView"))
                {
                    contentButton.Enabled = false;
                }
                // Reminders already marked done hide their status button, so they cannot be marked
                // again from the grid.
                if (dataItem.Status)
                {
                    button.Visible = false;
                }
                // Column 1 is hidden for the whole grid, not only this row, whenever the user
                // lacks update rights.
                if (!this.m_HasPermissions)
                {
                    this.EgvRemindItem.Columns[1].Visible = false;
                }
            }
        }

        /// <summary>
        /// Runs after RaiseCallbackEvent and returns "OK" whatever that call did.
        /// </summary>
        public string GetCallbackResult()
        {
            return "OK";
        }

        /// <summary>
        /// The argument is the reminder id put into the client script in RowDataBound, converted
        /// with DataConverter.CLng and marked done.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            RemindItem.SetStatus(DataConverter.CLng(eventArgument), true);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Either the operation code or "RemindItemUpdateAll" grants update rights.
            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                this.m_HasPermissions = RolePermissions.AccessCheck(this.OperateCode) || RolePermissions.AccessCheck("RemindItemUpdateAll");
            }
            if (!base.IsPostBack)
            {
                this.HiddenField1.Value = PEContext.Current.Admin.AdminName;
                // The searchType setter stores an empty value, and the getter then turns it into
                // "2", so the data source always gets a non-empty type.
                this.searchType = WidgetXML.getWidgetPara(base.WidID, "searchType");
                this.odsRmind.SelectParameters["searchType"].DefaultValue = this.searchType;
                this.odsRmind.DataBind();
            }
        }

        /// <summary>
        /// The getter always returns "RemindItemUpdate", so the value stored by the setter does not
        /// affect the permission check in Page_Load.
        /// </summary>
        public string OperateCode
        {
            get
            {
                return "RemindItemUpdate";
            }
            set
            {
                this.m_OperateCode = value;
            }
        }

        public string searchType
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_searchType))
                {
                    this.m_searchType = "2";
                }
                return this.m_searchType;
            }
            set
            {
                this.m_searchType = value;
            }
        }

        public int PageSize
        {
            get
            {
                return this.m_PageSize;
            }
            set
            {
                this.m_PageSize = value;
            }
        }
    }
}
