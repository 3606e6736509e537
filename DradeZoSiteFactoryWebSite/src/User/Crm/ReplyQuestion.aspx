<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Crm.ReplyQuestion" %>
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
        <h3><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize1 %>" /><pec:ExtendedLabel ID="LblTitle" runat="server" /></h3>
        <table>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize2 %>" /></td><td><asp:HyperLink ID="LnkCreator" runat="server" /></td>
                <td><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize3 %>" /></td><td><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize4 %>" /><asp:Label ID="LblStatus" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize5" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize5 %>" /></td><td><asp:Label ID="LblProductVersion" runat="server" /></td>
                <td><asp:Localize ID="Localize6" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize6 %>" /></td><td><asp:Label ID="LblDBType" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize7" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize7 %>" /></td><td><asp:Label ID="LblAntiVirus" runat="server" /></td>
                <td><asp:Localize ID="Localize8" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize8 %>" /></td><td><asp:Label ID="LblFireWall" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize9" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize9 %>" /></td><td><asp:Label ID="LblErrorCode" runat="server" /></td>
                <td><asp:Localize ID="Localize10" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize10 %>" /></td><td><asp:Label ID="LblSystemType" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize11" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize11 %>" /></td><td><asp:Label ID="LblCreateTime" runat="server" /></td>
                <td><asp:Localize ID="Localize12" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize12 %>" /></td><td><asp:Label ID="LblQuestionType" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize13" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize13 %>" /></td><td><pec:ExtendedLabel ID="LblUrl" runat="server" /></td>
                <td><asp:Localize ID="Localize14" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize14 %>" /></td><td><asp:Label ID="Lbl_IP" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize15" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize15 %>" /></td><td colspan="3"><pec:ExtendedLabel ID="LblProblemTips" runat="server" /></td></tr>
        </table>
        <p><asp:Localize ID="Localize16" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize16 %>" /><asp:Image ID="ImgReply2" runat="server" AlternateText="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_ImgReply2 %>" />
            <asp:ImageButton ID="IbtnEditUserQuestion" runat="server" AlternateText="Modify" CausesValidation="false" OnClick="IbtnEditUserProblem_Click" /></p>
        <div><pec:ExtendedLabel ID="LblQuestionContent" runat="server" /></div>
        <p><asp:Button ID="BtnSolved" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_BtnSolved %>" CausesValidation="false" OnClick="BtnSolved_Click" /></p>
        <asp:Repeater ID="RptReply" runat="server" DataSourceID="OdsReply" OnItemDataBound="RptReply_ItemDataBound">
            <ItemTemplate>
                <div>
                    <asp:Label ID="LtrReplyTitle" runat="server" />
                    <asp:Image ID="ImgReply" runat="server" AlternateText="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_ImgReply %>" />
                    <div><asp:Label ID="ReplyContentLabel" runat="server" /></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <asp:ObjectDataSource ID="OdsReply" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Reply" SelectMethod="GetReplyListByQuestionId">
            <SelectParameters>
                <asp:QueryStringParameter Name="questionId" QueryStringField="ID" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:XmlDataSource ID="XmlDataSource1" runat="server" DataFile="~/Config/Question.Config" XPath="Config/QueryReplyText/Item" />
        <asp:Panel ID="PnlReplyContent" runat="server">
            <p><asp:Localize ID="Localize18" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_Localize18 %>" /></p>
            <pe:PEeditor ID="TxtQuestionContent" runat="server" />
            <pe:FckEditorValidator ID="FevReplyContent" runat="server" ControlToValidate="TxtQuestionContent" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_FevReplyContent %>" />
            <p><asp:Button ID="BtnReply" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_BtnReply %>" OnClick="BtnReply_Click" />
                <asp:Button ID="BtnReturn" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_BtnReturn %>" CausesValidation="false" PostBackUrl="MyQuestions.aspx" /></p>
        </asp:Panel>
        <asp:Button ID="BtnCancle2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_ReplyQuestion_BtnCancle2 %>" CausesValidation="false" PostBackUrl="MyQuestions.aspx" />
        <asp:HiddenField ID="HdnQuestionCreator" runat="server" />
    </form>
</body>
</html>
