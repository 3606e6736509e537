<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Crm.Knowledge" %>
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
        <p><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize1 %>" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize3 %>" /><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize4 %>" /><asp:DropDownList ID="DropQuestionType" runat="server" DataTextField="TypeName" DataValueField="TypeId"
                    AutoPostBack="true" OnSelectedIndexChanged="DropSearch_SelectedIndexChanged" /></p>
                <pe:ExtendedGridView ID="EgvKnowledge" runat="server" DataSourceID="OdsKnowledge" DataKeyNames="Id" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
                    <Columns>
                        <asp:HyperLinkField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_HyperLinkField1 %>" DataTextField="QuestionTitle" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="ReplyQuestion.aspx?ID={0}" />
                        <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_BoundField1 %>" DataField="TypeName" />
                    </Columns>
                </pe:ExtendedGridView>
                <asp:ObjectDataSource ID="OdsKnowledge" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Question" SelectMethod="GetKnowledgeList"
                    SelectCountMethod="GetTotalOfKnowledge" EnablePaging="true">
                    <SelectParameters>
                        <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="Int32" />
                        <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" />
                    </SelectParameters>
                </asp:ObjectDataSource>
                <asp:HiddenField ID="HdnSearchType" runat="server" Value="0" />
                <asp:HiddenField ID="HdnKeyword" runat="server" />
                <p><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize2 %>" /><asp:TextBox ID="TxtKeyword" runat="server" />
                    <asp:Button ID="BtnSearch" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_BtnSearch %>" OnClick="BtnSearch_Click" />
                    <pe:RequiredFieldValidator ID="ValrKeyword" runat="server" ControlToValidate="TxtKeyword" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_ValrKeyword %>" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <h4><asp:Label ID="LblRssTitle" runat="server" /></h4>
        <p><asp:Localize ID="Localize6" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize6 %>" /><asp:Localize ID="Localize7" runat="server" Text="<%$ Resources:DynamicPageResources, User_Crm_Knowledge_Localize7 %>" /></p>
        <asp:Repeater ID="Rptbbs" runat="server" OnItemDataBound="Rptbbs_OnItemDataBound">
            <ItemTemplate><div><asp:HyperLink ID="HlnkRssItem" runat="server" Target="_blank" /></div></ItemTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
