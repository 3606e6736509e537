<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientAnnalManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系记录管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvClientAnnal" runat="server" DataSourceID="odsClientAnnal" DataKeyNames="ClientAnnalID" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有联系记录！" OnRowDataBound="EgvClientAnnal_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="客户">
                    <ItemTemplate><pec:ExtendedAnchor ID="Client" runat="server" HRef='<%# "ClientShow.aspx?ClientID=" + Eval("ClientID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RelationTime" HeaderText="联系时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="RelationType" HeaderText="联系方式" />
                <asp:BoundField DataField="AnnalContent" HeaderText="联系内容" />
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='ClientAnnalShow.aspx?ClientAnnalID=<%# Eval("ClientAnnalID") %>'>查看</a>
                        <pec:ExtendedAnchor ID="ClientAnnalUpdate" runat="server" HRef='<%# "ClientAnnal.aspx?Action=Modify&id=" + Eval("ClientAnnalID") %>' Disabled="true">修改</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LBtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("ClientAnnalID") %>' OnClick="LBtnDelete_Click"
                            OnClientClick="return confirm('确定要删除此联系记录吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsClientAnnal" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.ClientAnnal" SelectMethod="GetList"
            SelectCountMethod="GetTotal" EnablePaging="true">
            <SelectParameters>
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="keyword" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的记录" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的联系记录吗？');" /></p>
    </form>
</body>
</html>
