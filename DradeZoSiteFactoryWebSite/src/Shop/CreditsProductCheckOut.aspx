<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.CreditsProductCheckOut" %>
<%@ Register TagPrefix="uc" TagName="AddressPickerAjax" Src="~/Controls/Shop/AddressPickerAjax.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分商品结算</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgePayment" runat="server" />
        <h3>收货人信息</h3>
        <uc:AddressPickerAjax ID="AddressPicker1" runat="server" />
        <asp:UpdatePanel ID="UpnlOrderOption" runat="server"><ContentTemplate>
            <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound"><ItemTemplate>
                <div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' FieldAlias='<%# Eval("FieldAlias") %>' FieldName='<%# Eval("FieldName") %>' /></div>
            </ItemTemplate></asp:Repeater>
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HdnIDList" runat="server" />
        <asp:HiddenField ID="HdnQuantityList" runat="server" />
        <script type="text/javascript">
            // The credit products chosen on the item pages: cookie creditProducts, "id-quantity" pairs separated by commas.
            var chosen = (document.cookie.match(/(?:^|;\s*)creditProducts=([^;]*)/) || [, ""])[1].split(","), ids = [], quantities = [];
            for (var i = 0; i < chosen.length; i++) {
                var pair = decodeURIComponent(chosen[i]).split("-");
                if (pair.length == 2) { ids.push(pair[0]); quantities.push(pair[1]); }
            }
            document.getElementById("<%= HdnIDList.ClientID %>").value = ids.join(",");
            document.getElementById("<%= HdnQuantityList.ClientID %>").value = quantities.join(",");
        </script>
        <p><asp:Button ID="btnSubmitOrder" runat="server" Text="提交订单" OnClick="btnSubmitOrder_Click" /></p>
    </form>
</body>
</html>
