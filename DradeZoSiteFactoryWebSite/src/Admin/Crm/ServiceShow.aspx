<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>服务记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户：</td><td><asp:Literal ID="LtrClientName" runat="server" /></td><td>联系人：</td><td><asp:Literal ID="LtrContacterName" runat="server" /></td></tr>
            <tr><td>服务主题：</td><td colspan="3"><asp:Literal ID="LtrServiceTitle" runat="server" /></td></tr>
            <tr><td>服务时间：</td><td><asp:Literal ID="LtrServiceTime" runat="server" /></td><td>服务人员：</td><td><asp:Literal ID="LtrProcessor" runat="server" /></td></tr>
            <tr><td>录入者：</td><td colspan="3"><asp:Literal ID="LtrInputer" runat="server" /></td></tr>
            <tr><td>服务类型：</td><td><asp:Literal ID="LtrServiceType" runat="server" /></td><td>服务方式：</td><td><asp:Literal ID="LtrServiceMode" runat="server" /></td></tr>
            <tr><td>服务内容：</td><td colspan="3"><asp:Literal ID="LtrServiceContent" runat="server" /></td></tr>
            <tr><td>服务结果：</td><td><asp:Literal ID="LtrServiceResult" runat="server" /></td><td>花费时间：</td><td><asp:Literal ID="LtrTakeTime" runat="server" /></td></tr>
            <tr><td>服务积分：</td><td><asp:Label ID="LblServicePoint" runat="server" /></td><td>客户反馈：</td><td><asp:Literal ID="LtrFeedback" runat="server" /></td></tr>
            <tr><td>备注：</td><td colspan="3"><asp:Literal ID="LtrRemark" runat="server" /></td></tr>
            <tr><td>回访时间：</td><td><asp:Literal ID="LtrConfirmTime" runat="server" /></td><td>回访人：</td><td><asp:Literal ID="LtrConfirmCaller" runat="server" /></td></tr>
            <tr><td>客户评价：</td><td><asp:Literal ID="LtrConfirmScore" runat="server" /></td><td>回访反馈：</td><td><asp:Literal ID="LtrConfirmFeedback" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnItemId" runat="server" />
        <p><pec:ExtendedButton ID="BtnModifyService" runat="server" Text="修改服务记录" OnClick="BtnModifyService_Click" />
            <pec:ExtendedButton ID="BtnModify" runat="server" Text="修改回访记录" OnClick="BtnModify_Click" /></p>
    </form>
</body>
</html>
