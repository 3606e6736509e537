<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.TrademarkPicker" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:DropDownList ID="DropTrademark" runat="server" />
<asp:HiddenField ID="HdnCurrentTradeName" runat="server" />
<uc:FloatingDialog ID="FDAddTrademark" runat="server" Title="添加品牌" />
<script type="text/javascript">
    function GetCurrentValue(drop) { document.getElementById('<%= HdnCurrentTradeName.ClientID %>').value = drop.value; }
    function <%= GetProfix() %>_CallBackToServce(producerId) { <%= m_TrademarkCallBackJs %>; }
    function <%= GetProfix() %>ClientCallBack(result) {
        var names = eval(result), drop = document.getElementById('<%= DropTrademark.ClientID %>');
        drop.options.length = 0;
        for (var i = 0; i < names.length; i++) { drop.options[i] = new Option(names[i], names[i]); }
        document.getElementById('<%= HdnCurrentTradeName.ClientID %>').value = names.length > 0 ? names[0] : '';
    }
</script>
