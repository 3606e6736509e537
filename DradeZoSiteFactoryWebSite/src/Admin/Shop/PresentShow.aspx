<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销商品</title>
    <script type="text/javascript">
        // 选中的商品交给选择商品的框架页（parent.ReturnValue）
        function ReturnValue(id, name) { if (parent != window && parent.ReturnValue) parent.ReturnValue(id, name); }
        function ShowADPreview(content) { var d = document.getElementById('dHTMLADPreview'); d.innerHTML = content; d.style.display = ''; }
        function hideTooltip(id) { document.getElementById(id).style.display = 'none'; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:DropDownList ID="DropSearchField" runat="server"><asp:ListItem Value="1">促销商品名称</asp:ListItem><asp:ListItem Value="0">所有商品名称</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="TxtKeyword" runat="server" /> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
        <div id="dHTMLADPreview" style="display:none;position:absolute"></div>
        <pe:ExtendedGridView ID="Egv" runat="server" DataSourceID="OdsPresentList" AutoGenerateColumns="false" EmptyDataText="没有促销商品！" OnRowDataBound="Egv_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="名称"><ItemTemplate><asp:Label ID="LblPresentName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PresentNum" HeaderText="编号" />
                <asp:BoundField DataField="Stocks" HeaderText="库存" />
                <asp:TemplateField HeaderText="零售价"><ItemTemplate><asp:Label ID="LblPresentPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="NeedCredits" HeaderText="换购积分" />
                <asp:BoundField DataField="BuyTimes" HeaderText="已兑换" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnSearch" runat="server" Value="1" />
        <asp:HiddenField ID="HdnKeyword" runat="server" />
        <asp:ObjectDataSource ID="OdsPresentList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Present" SelectMethod="GetPresentList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="maxNumberRows" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="searchType" ControlID="HdnSearch" PropertyName="Value" DefaultValue="1" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
