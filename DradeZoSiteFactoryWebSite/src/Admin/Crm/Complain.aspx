<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ComplainUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户投诉记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <script type="text/javascript">
            function BindContacterList(result, context) { document.getElementById('DropContacterId').outerHTML = result; }
        </script>
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <p>投诉时间：<asp:TextBox ID="TxtDateAndTime" runat="server" />
            <pe:DateValidator ID="DateValidator1" runat="server" ControlToValidate="TxtDateAndTime" Display="Dynamic" ErrorMessage="请输入正确的时间！" /></p>
        <p>主题：<asp:TextBox ID="TxtTitle" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="ValrTitle" runat="server" ControlToValidate="TxtTitle" Display="Dynamic" ErrorMessage="主题不能为空！" /></p>
        <p>客户：<pec:CrmSelectControl ID="SelectClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" UrlArgs="ReturnJs=SelectClientChanged" />
            <asp:RequiredFieldValidator ID="ValrClientId" runat="server" ControlToValidate="SelectClient" Display="Dynamic" ErrorMessage="请选择客户！" />
            <script type="text/javascript">function SelectClientChanged() { GetContacterList(document.getElementById('SelectClient_HdnDataKey').value, ''); }</script></p>
        <p>联系人：<asp:DropDownList ID="DropContacterId" runat="server" /></p>
        <p>投诉类型：<asp:DropDownList ID="DropComplainType" runat="server" /> 投诉方式：<asp:DropDownList ID="DropComplainMode" runat="server" />
            紧急程度：<asp:DropDownList ID="DropMagnitudeOfExigence" runat="server" /></p>
        <p>被投诉人：<pec:CrmSelectControl ID="CrmSelectAgentName" runat="server" /></p>
        <p>投诉内容：<br /><asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
        <p>首问接待人：<pec:CrmSelectControl ID="SelectFirstReceiver" runat="server" />
            <pe:RequiredFieldValidator ID="ValrFirstReceiver" runat="server" ControlToValidate="SelectFirstReceiver" Display="Dynamic" ErrorMessage="首问接待人不能为空！" /></p>
        <p>当前责任人：<pec:CrmSelectControl ID="SelectAdminName" runat="server" /></p>
        <p>备注：<br /><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
        <asp:HiddenField ID="HdnAction" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
