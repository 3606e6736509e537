<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Crm.Question" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ServiceCenterInfomation" Src="~/Controls/ServiceCenterInfomation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <uc:ServiceCenterInfomation ID="ServiceCenterInfomation1" runat="server" />
        <h3><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize1 %>" /></h3>
        <p><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize2 %>" /><asp:DropDownList ID="DropProductVersion" runat="server" />
            <pe:RequiredFieldValidator ID="ValrProductVersion" runat="server" ControlToValidate="DropProductVersion" InitialValue="0" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValrProductVersion %>" /></p>
        <p><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize3 %>" /><asp:DropDownList ID="DropDBType" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDb" runat="server" ControlToValidate="DropDBType" InitialValue="0" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValrDb %>" /></p>
        <p><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize4 %>" /><asp:DropDownList ID="DropSystemType" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DropSystemType" InitialValue="0" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_RequiredFieldValidator2 %>" /></p>
        <p><asp:Localize ID="Localize6" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize6 %>" /><asp:TextBox ID="TxtAntiVirus" runat="server" /></p>
        <p><asp:Localize ID="Localize8" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize8 %>" /><asp:TextBox ID="TxtFireWall" runat="server" /></p>
        <p><asp:Localize ID="Localize9" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize9 %>" /><asp:TextBox ID="TxtErrorCode" runat="server" /></p>
        <p><asp:Localize ID="Localize10" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize10 %>" /><asp:DropDownList ID="DropQuestionType" runat="server" DataTextField="TypeName" DataValueField="TypeId" OnDataBound="DropDownList_DataBound" />
            <pe:RequiredFieldValidator ID="ValrQuestionType" runat="server" ControlToValidate="DropQuestionType" InitialValue="0" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValrQuestionType %>" /></p>
        <p><asp:Localize ID="Localize11" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize11 %>" /><asp:TextBox ID="TxtErrorText" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
        <p><asp:Localize ID="Localize12" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize12 %>" /><asp:TextBox ID="TxtUrl" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="ValrUrl" runat="server" ControlToValidate="TxtUrl" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValrUrl %>" />
            <asp:RegularExpressionValidator ID="ValeUrl1" runat="server" ControlToValidate="TxtUrl" Display="Dynamic" ValidationExpression="^https?://.+$" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValeUrl2 %>" /></p>
        <p><asp:Localize ID="Localize13" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize13 %>" /><asp:TextBox ID="TxtQuestionTitle" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtQuestionTitle" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_RequiredFieldValidator1 %>" /></p>
        <p><asp:Localize ID="Localize14" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize14 %>" /><asp:DropDownList ID="DropQuestionDiff" runat="server" />
            <pe:RequiredFieldValidator ID="ValrQuestionDiff" runat="server" ControlToValidate="DropQuestionDiff" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_ValrQuestionDiff %>" /></p>
        <p><asp:Localize ID="Localize15" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize15 %>" /></p>
        <p><asp:Localize ID="Localize16" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_Localize16 %>" /><pe:PEeditor ID="TxtQuestionContent" runat="server" />
            <pe:FckEditorValidator ID="FckEditorValidator1" runat="server" ControlToValidate="TxtQuestionContent" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Question_FckEditorValidator1 %>" /></p>
        <p><asp:CheckBox ID="ChkIsPublic" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_ChkIsPublic %>" ToolTip="<%$ Resources:DynamicPageResources, User_Crm_Question_ChkIsPublic_ToolTip %>" /></p>
        <p><asp:Button ID="ButSubmit" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_ButSubmit %>" OnClick="ButSubmit_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Question_BtnCancel %>" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
