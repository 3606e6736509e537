<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销商品管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvPresent" runat="server" DataSourceID="ObjPresent" DataKeyNames="PresentId,PresentName" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有记录！" OnRowDataBound="EgvPresent_RowDataBound"
            OnRowCommand="EgvPresent_RowCommand">
            <Columns>
                <asp:BoundField DataField="PresentName" HeaderText="促销商品名称" />
                <asp:BoundField DataField="PresentNum" HeaderText="编号" />
                <asp:TemplateField HeaderText="价格"><ItemTemplate><asp:Label ID="LblPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Unit" HeaderText="单位" />
                <asp:BoundField DataField="Stocks" HeaderText="库存" />
                <asp:TemplateField HeaderText="服务期限"><ItemTemplate><asp:Label ID="LblServiceTerm" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="属性" Visible="false"><ItemTemplate><asp:Label ID="LblProperty" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LbtnModify" runat="server" CommandName="Modify" CommandArgument='<%# Eval("PresentId") %>'>修改</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("PresentId") %>' OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnPresentType" runat="server" />
        <asp:HiddenField ID="HdnTypeName" runat="server" />
        <asp:ObjectDataSource ID="ObjPresent" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Present" SelectMethod="GetList" SelectCountMethod="GetTotalOfPresent"
            EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="presentType" ControlID="HdnPresentType" PropertyName="Value" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Button ID="BtnDelete" runat="server" Text="删除选择的促销商品" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的记录吗？');" />
            <a href="Present.aspx?Action=Add&amp;Type=<%= HdnPresentType.Value %>">添加</a></p>
    </form>
</body>
</html>
