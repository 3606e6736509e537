<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterUI" %>
<%@ Register TagPrefix="uc" TagName="LiaisonInformation" Src="~/Controls/Crm/LiaisonInformation.ascx" %>
<%@ Register TagPrefix="uc" TagName="PersonalInformation" Src="~/Controls/Crm/PersonalInformation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系人</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <p id="tips" runat="server" visible="false">修改联系人的资料。</p>
        <p>所属客户：<pec:CrmSelectControl ID="ClientSelect" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" />
            <pe:RequiredFieldValidator ID="ValrClientId" runat="server" ControlToValidate="ClientSelect" Display="Dynamic" ErrorMessage="请选择对应的客户！" /></p>
        <p>上级联系人：<pec:CrmSelectControl ID="SelectContacter" runat="server" FileUrl="~/Admin/Crm/ContacterList.aspx" /></p>
        <p>真实姓名：<asp:TextBox ID="TxtTrueName" runat="server" /> 称谓：<asp:TextBox ID="TxtTitle" runat="server" /></p>
        <p>所属部门：<asp:TextBox ID="TxtDepartment" runat="server" /> 职务：<asp:TextBox ID="TxtPosition" runat="server" /> 负责业务：<asp:TextBox ID="TxtOperation" runat="server" /></p>
        <p>联系人类型：<asp:RadioButtonList ID="RadlUserType" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0">主联系人</asp:ListItem><asp:ListItem Value="2" Selected="True">其他联系人</asp:ListItem></asp:RadioButtonList></p>
        <uc:LiaisonInformation ID="LiaisonInformation1" runat="server" />
        <uc:PersonalInformation ID="PersonalInformation1" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存联系人" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
