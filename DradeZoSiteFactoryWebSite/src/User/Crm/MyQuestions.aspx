<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Crm.MyQuestions" %>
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
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p><asp:LinkButton ID="LBtnAll" runat="server" CommandArgument="0" Text="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_LBtnAll %>" CausesValidation="false" OnClick="LBtnCommon_Click" />
            <asp:LinkButton ID="LBtnIsReply" runat="server" CommandArgument="1" Text="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_LBtnIsReply %>" CausesValidation="false" OnClick="LBtnCommon_Click" />
            <asp:LinkButton ID="LBtnIsSolved" runat="server" CommandArgument="2" Text="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_LBtnIsSolved %>" CausesValidation="false" OnClick="LBtnCommon_Click" />
            <pec:ExtendedLabel ID="LblAdminReplyCount" runat="server" Visible="false" /></p>
        <asp:HiddenField ID="HdnSearchType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <pe:ExtendedGridView ID="EgvMyQuestions" runat="server" DataSourceID="OdsMyQuestions" DataKeyNames="Id" AutoGenerateColumns="false"
                    AllowPaging="true" PageSize="20" OnRowDataBound="EgvMyQuestions_RowDataBound">
                    <Columns>
                        <asp:HyperLinkField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_HyperLinkField1 %>" DataTextField="QuestionTitle" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="ReplyQuestion.aspx?ID={0}" />
                        <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_BoundField1 %>" DataField="TypeName" />
                        <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_TemplateField1 %>">
                            <ItemTemplate><%# Eval("QuestionCreateTime", "{0:yyyy-MM-dd HH:mm:ss}") %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_TemplateField2 %>">
                            <ItemTemplate><asp:Label ID="LblReply" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_TemplateField3 %>">
                            <ItemTemplate><%# (bool)Eval("IsSolved") ? "√" : "" %></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:ObjectDataSource ID="OdsMyQuestions" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Question" SelectMethod="GetListByUser"
            SelectCountMethod="GetTotalByUser" EnablePaging="true">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="TxtSearchContent" PropertyName="Text" />
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_Localize1 %>" /><asp:TextBox ID="TxtSearchContent" runat="server" />
            <pe:RequiredFieldValidator ID="ValrSearchContent" runat="server" ControlToValidate="TxtSearchContent" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_ValrSearchContent %>" />
            <asp:Button ID="BtnSubmit" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_MyQuestions_BtnSubmit %>" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
