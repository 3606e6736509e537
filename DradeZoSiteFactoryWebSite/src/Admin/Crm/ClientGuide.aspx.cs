/*
 * Builds the client-management navigation panel. Page_Load binds the client group and phase type
 * repeaters, and the page markup calls GetOperation and getDateType to emit HTML whose links and
 * controls depend on the admin's rights. Each link opens ClientManage.aspx in the main_right frame
 * with a SearchType chosen by branch.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 大客户信息
    /// </summary>
    public partial class ClientGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Bound on every request, postbacks included, since there is no IsPostBack check.
            var clientGroups = Choiceset.GetDictionaryFieldValueByName("PE_Client", "GroupID");
            RptClientGroup.DataSource = clientGroups;
            RptClientGroup.DataBind();

            var phaseTypes = Choiceset.GetDictionaryFieldValueByName("PE_Client", "PhaseType");
            RptPhaseType.DataSource = phaseTypes;
            RptPhaseType.DataBind();
        }

        protected string GetOperation()
        {
            var strContent = string.Empty;
            // Branches are tested in order and the first match wins. Super admins or holders of
            // Client_All_Client get eight links, Client_CommonClient with Client_MyClient gets
            // seven, Client_CommonClient alone gets three and Client_MyClient alone gets four. A
            // user with none of these rights gets an empty string.
            if (PEContext.Current.Admin.IsSuperAdmin || RolePermissions.AccessCheck(OperateCode.Client_All_Client))
            {
                strContent =
                    @"<li><a href='ClientManage.aspx?SearchType=0' target='main_right'>所有客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=22' target='main_right'>公共客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=3' target='main_right'>我负责的客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=18' target='main_right'>原所有者为我的客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=23' target='main_right'>超过一个月未联系的客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=24' target='main_right'>超过三个月未联系的客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=27' target='main_right'>我超过一个月未联系的客户</a></li>
                    <li><a href='ClientManage.aspx?SearchType=28' target='main_right'>我超过三个月未联系的客户</a></li>";
            }
            else if (RolePermissions.AccessCheck(OperateCode.Client_CommonClient) && RolePermissions.AccessCheck(OperateCode.Client_MyClient))
            {
                // The one- and three-month links here use SearchType 31 and 32 instead of 23 and
                // 24, and the common-only branch uses 29 and 30. The same label therefore leads to
                // a different search depending on the rights held.
                strContent =
                    @"<li><a href='ClientManage.aspx?SearchType=22' target='main_right'>公共客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=3' target='main_right'>我负责的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=18' target='main_right'>原所有者为我的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=31' target='main_right'>超过一个月未联系的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=32' target='main_right'>超过三个月未联系的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=27' target='main_right'>我超过一个月未联系的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=28' target='main_right'>我超过三个月未联系的客户</a></li>";
            }
            else if (RolePermissions.AccessCheck(OperateCode.Client_CommonClient))
            {
                strContent =
                    @"<li><a href='ClientManage.aspx?SearchType=22' target='main_right'>公共客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=29' target='main_right'>超过一个月未联系的客户</a></li>
                            <li><a href='ClientManage.aspx?SearchType=30' target='main_right'>超过三个月未联系的客户</a></li>";
            }
            else if (RolePermissions.AccessCheck(OperateCode.Client_MyClient))
            {
                // strContent is still empty here, so += gives the same result as assignment.
                strContent += @"<li><a href='ClientManage.aspx?SearchType=3' target='main_right'>我负责的客户</a></li> 
                                   <li><a href='ClientManage.aspx?SearchType=18' target='main_right'>原所有者为我的客户</a></li>                     
                        <li><a href='ClientManage.aspx?SearchType=27' target='main_right'>我超过一个月未联系的客户</a></li>
                        <li><a href='ClientManage.aspx?SearchType=28' target='main_right'>我超过三个月未联系的客户</a></li>";
            }

            return strContent;
        }

        protected string getDateType()
        {
            // The release-to-public panel is emitted only for super admins or holders of
            // Client_PublicClient; everyone else gets an empty string, so nothing is shown.
            if (PEContext.Current.Admin.IsSuperAdmin || RolePermissions.AccessCheck(OperateCode.Client_PublicClient))
            {
                var str = new StringBuilder();
                // The panel starts collapsed through display: none and is toggled by the page
                // script function Switch.
                str.Append("<div class='guidecollapse' onclick='Switch(this)'>");
                str.Append(" 释放客户</div><div class='guide' style='display: none'>");
                str.Append(" <table border='0' cellpadding='5' cellspacing='0' style='width: 90%'>");
                str.Append("  <tr><td align='center'>");
                // DateType offers seven inactivity spans with values 0 to 6, and value 4, the
                // three-month option, is selected by default.
                str.Append("<select id='DateType'><option value='0'>一周没有联系</option><option value='1'>半个月没有联系</option>");
                str.Append("<option value='2'>一个月没有联系</option><option value='3'>两个月没有联系</option><option value='4' selected='selected'>三个月没有联系</option>");
                str.Append("<option value='5'>半年没有联系</option><option value='6'>一年没有联系</option>");
                str.Append("</select></td></tr>");
                // OwnerType defaults to 1, a named owner, and its onmousedown handlers call page
                // script to switch the TxtOwner input on or off.
                str.Append("<tr><td align='center'><select id='OwnerType'><option value='0' onmousedown='setTxtEnableFalse()'>全部所有者</option>");
                str.Append("<option value='1' selected='selected' onmousedown='setTxtEnableTrue()'>指定所有者</option></select></td></tr>");
                str.Append("<tr><td align='center'><input id='TxtOwner' type='text'/></td></tr>");
                str.Append("<tr><td align='center'>");
                // setPublic is only called after the confirm dialog returns true.
                str.Append(" <input id='Button1' type='button' class='inputbutton' value='释放客户' onclick='if(confirm(\"确实要释放为公共客户吗?\")){setPublic()}' />");
                str.Append("</td></tr></table></div>");
                return str.ToString();
            }
            return "";
        }
    }
}
