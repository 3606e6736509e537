/*
 * Field control offering a radio list of work statuses whose choices depend on who is signed in
 * and on whether the work is being added or modified. On first load it builds the list; on
 * postback it copies the chosen value into FieldValue. Super admins, and admins on categories
 * whose flow id is -1, get the fixed codes draft -1, rejection -2 and pass 99. Other admins get
 * the reject and pass actions of the flow step that matches their roles. Signed-in users choose
 * draft or contribution, and anonymous visitors get only contribution.
 */
using System;
using DradeZo.Framework.Common;using DradeZo.SiteFactory.Bll.Contents;using DradeZo.SiteFactory.Bll.Work;using DradeZo.SiteFactory.ExtendedControls;using DradeZo.SiteFactory.Model.Contents;using DradeZo.SiteFactory.Model.Work;using System.Web;using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
     public class WorkStatus : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
     {
         protected RadioButtonList RadlStatus;

         protected void Page_Load(object sender, EventArgs e)
         {
             if (!IsPostBack)
             {
                 // The category comes from the WorkCategoryID request value; when that converts to
                 // 0, it is looked up from the work named by WorkID.
                 int WorkCategoryId = DataConverter.CLng(HttpContext.Current.Request["WorkCategoryID"]);
                 if (WorkCategoryId == 0)
                 {
                     WorkCategoryId = WorkManage.GetWorkInfoById(DataConverter.CLng(HttpContext.Current.Request["WorkID"])).WorkCategoryId;
                 }

                 if (IsAdminManage)
                 {
                     int FlowId = WorkCategory.GetWorkCategoryById(WorkCategoryId).FlowId;
                     string AdminRoles = PEContext.Current.Admin.Roles;
                     FlowProcessInfo FlowProcessInfo = FlowProcess.GetFlowProcessByRoles(FlowId, AdminRoles);
                     // The action is lower-cased before comparing here, while the user branch
                     // below compares "Action" to "Modify" exactly as given.
                     if (RequestStringToLower("Action") == "modify")
                     {
                         ListItem Litem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_Draft, "-1");
                         // The no-change item keeps the current status as its value, so leaving it
                         // selected submits the status unchanged.
                         ListItem OldItem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_NoChange, FieldValue);
                         OldItem.Selected = true;

                         if (PEContext.Current.Admin.IsSuperAdmin || FlowId == -1)
                         {
                             ListItem Ritem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_Rejection, "-2");
                             RadlStatus.Items.Add(Litem);
                             RadlStatus.Items.Add(Ritem);
                             // When the work already has the pass code 99, the no-change item is
                             // relabelled as pass instead of adding a second item with value 99;
                             // otherwise pass is appended after it. For example, a current value
                             // of 0 gives draft, rejection, no change (0) and pass (99).
                             if (FieldValue == "99")
                             {
                                 OldItem.Text = Resources.DynamicPageResources.Controls_FieldControl_StatusType_PassAuditing;
                                 RadlStatus.Items.Add(OldItem);
                             }
                             else
                             {
                                 RadlStatus.Items.Add(OldItem);
                                 ListItem PassItem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_PassAuditing, "99");
                                 RadlStatus.Items.Add(PassItem);
                             }
                         }
                         else if (!FlowProcessInfo.IsNull)
                         {
                             ListItem Ritem = new ListItem(FlowProcessInfo.RejectActionName, FlowProcessInfo.RejectActionStatus.ToString());
                             ListItem PassItem = new ListItem(FlowProcessInfo.PassActionName, FlowProcessInfo.PassActionStatus.ToString());

                             RadlStatus.Items.Add(Ritem);
                             // The same de-duplication applies to flow steps: if the current value
                             // already equals the pass action status, the no-change item takes the
                             // pass action name.
                             if (FieldValue == FlowProcessInfo.PassActionStatus.ToString())
                             {
                                 OldItem.Text = FlowProcessInfo.PassActionName;
                                 RadlStatus.Items.Add(OldItem);
                             }
                             else
                             {
                                 RadlStatus.Items.Add(OldItem);
                                 RadlStatus.Items.Add(PassItem);
                             }
                         }
                         else
                         {
                             // With no matching flow step, the admin can only keep the current
                             // status.
                             RadlStatus.Items.Add(OldItem);
                         }
                     }
                     else
                     {
                         ListItem Litem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_Draft, "-1");
                         ListItem Mitem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_WaitAuditing, "0");
                         RadlStatus.Items.Add(Litem);
                         RadlStatus.Items.Add(Mitem);
                         // For new work, waiting for audit (0) is preselected, and the pass item
                         // added below is also marked selected.
                         Mitem.Selected = true;

                         if (PEContext.Current.Admin.IsSuperAdmin || FlowId == -1)
                         {
                             ListItem Ritem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_PassAuditing, "99");
                             Ritem.Selected = true;
                             RadlStatus.Items.Add(Ritem);
                         }
                         else if (!FlowProcessInfo.IsNull)
                         {
                             ListItem Ritem = new ListItem(FlowProcessInfo.PassActionName, FlowProcessInfo.PassActionStatus.ToString());
                             Ritem.Selected = true;
                             RadlStatus.Items.Add(Ritem);
                         }
                     }
                 }
                 else if (PEContext.Current.User.Identity.IsAuthenticated)
                 {
                     ListItem Litem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_Draft, "-1");
                     ListItem Mitem = new ListItem( Resources.DynamicPageResources.Controls_FieldControl_StatusType_Contribution, "0");
                     if (HttpContext.Current.Request["Action"] == "Modify")
                     {
                         // A modified work already in draft (-1) keeps draft selected; any other
                         // stored value preselects contribution.
                         if (FieldValue == "-1")
                         {
                             Litem.Selected = true;
                         }
                         else
                         {
                             Mitem.Selected = true;
                         }
                     }
                     else
                     {
                         Mitem.Selected = true;
                     }

                     RadlStatus.Items.Add(Litem);
                     RadlStatus.Items.Add(Mitem);
                 }
                 else
                 {
                     ListItem Mitem = new ListItem(Resources.DynamicPageResources.Controls_FieldControl_StatusType_Contribution, "0");
                     RadlStatus.Items.Add(Mitem);
                     Mitem.Selected = true;
                 }
                 RadlStatus.RepeatLayout = RepeatLayout.Flow;
                 RadlStatus.RepeatDirection = RepeatDirection.Horizontal;
             }
             else
             {
                 // On postback the list is not rebuilt; the selected item's value becomes the
                 // field value.
                 FieldValue = RadlStatus.SelectedValue;
             }
         }
     }
}
