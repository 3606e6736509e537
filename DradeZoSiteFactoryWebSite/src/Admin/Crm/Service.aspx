<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户服务记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeProperties" runat="server" />
        <script type="text/javascript">
            function BindContacterList(result, context) { document.getElementById('DropContacterID').outerHTML = result; }
            function SelectClientChanged() { GetContacterList(document.getElementById('SelectClient_HdnDataKey').value, ''); }
        </script>
        <h3><asp:Literal ID="LtrTitle" runat="server" /></h3>
        <p>服务主题：<asp:TextBox ID="TxtServiceTitle" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="ValrTitle" runat="server" ControlToValidate="TxtServiceTitle" Display="Dynamic" ErrorMessage="服务主题不能为空！" /></p>
        <p>客户：<pec:CrmSelectControl ID="SelectClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" UrlArgs="ReturnJs=SelectClientChanged" />
            <pe:RequiredFieldValidator ID="ValrClientName" runat="server" ControlToValidate="SelectClient" Display="Dynamic" ErrorMessage="请选择客户！" /></p>
        <p>联系人：<asp:DropDownList ID="DropContacterID" runat="server" /></p>
        <p>服务人员：<pec:CrmSelectControl ID="SelectProcessor" runat="server" /></p>
        <p>服务类型：<asp:DropDownList ID="DropServiceType" runat="server" /> 服务方式：<asp:DropDownList ID="DropServiceMode" runat="server" /></p>
        <p>服务时间：<asp:TextBox ID="TxtServiceTime" runat="server" />
            <pe:DateValidator ID="DateValidator1" runat="server" ControlToValidate="TxtServiceTime" Display="Dynamic" ErrorMessage="请输入正确的时间！" /></p>
        <p>花费时间：<asp:DropDownList ID="DropTakeTime" runat="server" /></p>
        <p>服务积分：<asp:TextBox ID="TxtPoint" runat="server" Text="0" />
            <asp:RangeValidator ID="RangPoint" runat="server" ControlToValidate="TxtPoint" Type="Integer" MinimumValue="0" MaximumValue="10000" Display="Dynamic" ErrorMessage="服务积分为0～10000的整数！" />
            <asp:Label ID="LblClientPoint" runat="server" /></p>
        <p>服务内容：<br /><asp:TextBox ID="TxtServiceContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
        <p>服务结果：<asp:DropDownList ID="DropServiceResult" runat="server" /></p>
        <p>客户反馈：<br /><asp:TextBox ID="TxtFeedback" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
        <p>备注：<br /><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
        <asp:HiddenField ID="HdnAction" runat="server" />
        <asp:HiddenField ID="HdnItemId" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
