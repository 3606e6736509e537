<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.Stock" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>出入库单</title>
    <script type="text/javascript">
        function CheckLength(box) { if (box.value.length > 200) { box.value = box.value.substring(0, 200); } }
        // The product picker hands over its choice ("id,name,property,isPresent" joined by "$"); the item panel adds it.
        function AddStockProducts(items) { __doPostBack('<%= UpdatePanel1.ClientID %>', items); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <table>
            <tr><td>单据编号：</td><td><asp:Label ID="LblStockNum" runat="server" /></td></tr>
            <tr><td>录入时间：</td><td><pe:DatePicker ID="DpkInputTime" runat="server" /></td></tr>
            <tr><td>录入者：</td><td><asp:TextBox ID="TxtInpter" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrUnit" runat="server" ControlToValidate="TxtInpter" Display="Dynamic" ErrorMessage="录入者不能为空！" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
        </table>
        <p><uc:FloatingDialog ID="FdAddProduct" runat="server" Name="添加商品" Title="添加商品" ShowType="1" Width="500" Height="400"
            LoadUrl="ProductPicker.aspx?ShowType=1&amp;ReturnJsFunction=AddStockProducts" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server" OnLoad="UpdatePanel1_Load">
            <ContentTemplate>
                <pe:ExtendedGridView ID="EgvStockItem" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有添加商品！"
                    OnRowDataBound="EgvStockItem_RowDataBound" OnRowDeleting="EgvStockItem_RowDeleting" OnDataBound="EgvStockItem_DataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="商品名称"><ItemTemplate><asp:Label ID="LblProductName" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="Unit" HeaderText="单位" />
                        <asp:TemplateField HeaderText="单价"><ItemTemplate><asp:TextBox ID="TxtPrice" runat="server" Columns="8" Text='<%# Eval("Price", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="库前库存"><ItemTemplate><asp:Label ID="LblStock" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="TxtAmount" runat="server" Columns="6" Text='<%# Eval("Amount") %>' />
                            <asp:RangeValidator ID="ValcAmount" runat="server" ControlToValidate="TxtAmount" Type="Integer" MinimumValue="1" MaximumValue="999999"
                                Display="Dynamic" ErrorMessage="请输入大于 0 的数量！" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="库后库存"><ItemTemplate><asp:Label ID="LblAfterStock" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Delete" CausesValidation="false">删除</asp:LinkButton></ItemTemplate></asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:Panel ID="panMsg" runat="server">
            <p>通知缺货登记的顾客：<asp:CheckBox ID="chkMessage" runat="server" Text="站内信" /> <asp:CheckBox ID="chkEmail" runat="server" Text="邮件" />
                <asp:CheckBox ID="chkMobile" runat="server" Text="手机短信" /></p>
        </asp:Panel>
        <asp:HiddenField ID="HdnStockType" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
