<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.RemindItemManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预约提醒管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" OnClick="ShowBookmarks">全部提醒</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitUnFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnFinish" runat="server" OnClick="ShowBookmarks">未处理</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkFinish" runat="server" OnClick="ShowBookmarks">已处理</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvRemind" runat="server" DataSourceID="odsRmind" DataKeyNames="RemindId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有预约提醒！" OnRowDataBound="EgvService_RowDataBound">
            <Columns>
                <asp:BoundField DataField="RemindTime" HeaderText="提醒时间" />
                <asp:TemplateField HeaderText="客户">
                    <ItemTemplate><pec:ExtendedAnchor ID="CorrelativeClient" runat="server" HRef='<%# "ClientShow.aspx?ClientID=" + Eval("CorrelativeClient") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="RemindContent" HeaderText="提醒内容" DataNavigateUrlFields="RemindId" DataNavigateUrlFormatString="RemindItemShow.aspx?RemindId={0}" />
                <asp:TemplateField HeaderText="邮件/冒泡/短信">
                    <ItemTemplate>
                        <asp:Image ID="Image1" runat="server" AlternateText="√" /><asp:Image ID="Image2" runat="server" AlternateText="×" />
                        <asp:Image ID="Image3" runat="server" AlternateText="√" /><asp:Image ID="Image4" runat="server" AlternateText="×" />
                        <asp:Image ID="Image5" runat="server" AlternateText="√" /><asp:Image ID="Image6" runat="server" AlternateText="×" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Status" HeaderText="已处理" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedLinkButton ID="UpdateStatus" runat="server" Text="设为已处理" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnChangeStatus_Click" />
                        <pec:ExtendedAnchor ID="RemindItemUpdate" runat="server" HRef='<%# "RemindItem.aspx?Action=Modify&RemindId=" + Eval("RemindId") %>' Disabled="true">修改</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LBtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnDelete_Click"
                            OnClientClick="return confirm('确定要删除此提醒吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsRmind" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.RemindItem" SelectMethod="GetInfoList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndex" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maximumRows" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="keyword" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的提醒" OnClick="BtnDeleteList_Click" OnClientClick="return confirm('确定要删除选中的提醒吗？');" /></p>
    </form>
</body>
</html>
