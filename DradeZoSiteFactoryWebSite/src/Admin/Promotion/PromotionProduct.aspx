<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionProduct" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>推广商品</title>
    <script type="text/javascript">
        function SavePromotion(id, dropId, txtId) {
            location.href = 'PromotionProduct.aspx?Action=Save&ID=' + id + '&CommissionType=' + document.getElementById(dropId).value
                + '&Rate=' + encodeURIComponent(document.getElementById(txtId).value);
        }
        function AddProducts(arg) { __doPostBack('AddProductButton', arg); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <pe:ExtendedGridView ID="EgvPromotion" runat="server" DataSourceID="OdsPromotion" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" AutoGenerateCheckBoxColumn="true" CheckBoxColumnIndex="0" EmptyDataText="没有推广商品" OnRowDataBound="EgvPromotion_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="商品">
                    <ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /><pec:LinkImage ID="LinkImageModel" runat="server" /><pec:ExtendedLabel ID="LblNodeName" runat="server" /><asp:HyperLink ID="LnkProductName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="零售价"><ItemTemplate><asp:Label ID="LblProductPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金类型">
                    <ItemTemplate><asp:DropDownList ID="DropCommissionType" runat="server"><asp:ListItem Value="0">佣金百分比</asp:ListItem><asp:ListItem Value="1">固定佣金</asp:ListItem></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="佣金"><ItemTemplate><asp:TextBox ID="TxtRate" runat="server" Columns="6" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><pec:ExtendedLiteral ID="LitSave" runat="server" />
                        <a href='PromotionProduct.aspx?Action=Delete&amp;ID=<%# Eval("ID") %>' onclick="return confirm('确定要删除此推广商品吗？');">删除</a></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        </ContentTemplate></asp:UpdatePanel>
        <asp:ObjectDataSource ID="OdsPromotion" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.Promotion"
            SelectMethod="GetPromotionInfoList" SelectCountMethod="GetTotalOfPromotion" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWord" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><uc:FloatingDialog ID="FdAddProduct" runat="server" Name="添加推广商品" Title="添加推广商品" ShowType="1" Width="700" Height="450" LoadUrl="../Shop/ProductPicker.aspx?ReturnJsFunction=AddProducts" />
            <asp:Button ID="EBtnBatchDelete" runat="server" Text="删除选定的推广商品" OnClick="EBtnBatchDelete_Click" OnClientClick="return confirm('确定要删除选中的推广商品吗？');" />
            <asp:Button ID="EBtnBatchSave" runat="server" Text="保存选定的佣金设置" OnClick="EBtnBatchSave_Click" /></p>
    </form>
</body>
</html>
