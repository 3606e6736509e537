<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.RegisterCommission" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>注册佣金明细</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LtrAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有注册佣金</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnGather" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnGather" runat="server" CommandArgument="1" OnClick="ShowBookmarks">未结算</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrGathered" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkGathered" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已结算</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvRegister" runat="server" DataSourceID="OdsSearch" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" EmptyDataText="没有注册佣金" OnRowDataBound="EgvRegister_RowDataBound" OnDataBound="EgvRegister_DataBound">
            <Columns>
                <asp:BoundField HeaderText="推广人" DataField="UserName" />
                <asp:BoundField HeaderText="注册会员" DataField="RegisterUserName" />
                <asp:BoundField HeaderText="注册IP" DataField="RegisterIP" />
                <asp:BoundField HeaderText="注册时间" DataField="RegisterTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField HeaderText="佣金" DataField="Commission" DataFormatString="{0:N2}" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><pec:ExtendedLabel ID="ELblState" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnCommissionStatus" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsSearch" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage"
            SelectMethod="GetRegisterCommissionInfoList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="2147483647" />
                <asp:ControlParameter Name="commissionStatus" ControlID="HdnCommissionStatus" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWord" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
