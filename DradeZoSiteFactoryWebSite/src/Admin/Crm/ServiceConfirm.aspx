<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceConfirm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>服务回访</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户：</td><td><asp:Literal ID="LtrClientName" runat="server" /></td><td>联系人：</td><td><asp:Literal ID="LtrContacterName" runat="server" /></td></tr>
            <tr><td>服务主题：</td><td colspan="3"><asp:Literal ID="LtrServiceTitle" runat="server" /></td></tr>
            <tr><td>服务时间：</td><td><asp:Literal ID="LtrServiceTime" runat="server" /></td><td>服务人员：</td><td><asp:Literal ID="LtrProcessor" runat="server" /></td></tr>
            <tr><td>服务类型：</td><td><asp:Literal ID="LtrServiceType" runat="server" /></td><td>服务方式：</td><td><asp:Literal ID="LtrServiceMode" runat="server" /></td></tr>
            <tr><td>服务内容：</td><td colspan="3"><asp:Literal ID="LtrServiceContent" runat="server" /></td></tr>
            <tr><td>服务结果：</td><td><asp:Literal ID="LtrServiceResult" runat="server" /></td><td>花费时间：</td><td><asp:Literal ID="LtrTakeTime" runat="server" /></td></tr>
            <tr><td>客户反馈：</td><td><asp:Literal ID="LtrFeedback" runat="server" /></td><td>备注：</td><td><asp:Literal ID="LtrRemark" runat="server" /></td></tr>
        </table>
        <asp:Literal ID="LtrConfirmTime" runat="server" Visible="false" /><asp:Literal ID="LtrConfirmCaller" runat="server" Visible="false" />
        <asp:Literal ID="LtrConfirmScore" runat="server" Visible="false" /><asp:Literal ID="LtrConfirmFeedback" runat="server" Visible="false" />
        <p>回访日期：<pe:DatePicker ID="DpkConfirmDate" runat="server" />
            <pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="DpkConfirmDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            时间：<asp:TextBox ID="TxtConfirmTime" runat="server" />
            <asp:RegularExpressionValidator ID="ValeEndTime" runat="server" ControlToValidate="TxtConfirmTime" Display="Dynamic"
                ValidationExpression="^\d{1,2}:\d{1,2}(:\d{1,2})?$" ErrorMessage="时间格式为“时:分:秒”！" />
            <pe:RequiredFieldValidator ID="ValrEndTime" runat="server" ControlToValidate="TxtConfirmTime" Display="Dynamic" ErrorMessage="回访时间不能为空！" /></p>
        <p>回访人：<asp:TextBox ID="TxtConfirmCaller" runat="server" /></p>
        <p>客户评价：<asp:DropDownList ID="DropConfirmScore" runat="server" /></p>
        <p>回访反馈：<br /><textarea id="ConfirmFeedback" runat="server" rows="4" cols="60"></textarea></p>
        <asp:HiddenField ID="HdnItemId" runat="server" />
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存回访记录" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
