<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPickerAjax" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<table>
    <tr><td><asp:Localize ID="Localize2" runat="server" Text="收货人：" /></td><td><asp:Label ID="lblConsigneeName" runat="server" /></td></tr>
    <tr><td><asp:Localize ID="Localize3" runat="server" Text="收货地址：" /></td><td><asp:Label ID="lblAddress" runat="server" /></td></tr>
    <tr><td><asp:Localize ID="Localize4" runat="server" Text="邮政编码：" /></td><td><asp:Label ID="lblZipCode" runat="server" /></td></tr>
    <tr><td><asp:Localize ID="Localize5" runat="server" Text="联系电话：" /></td><td><asp:Label ID="lblTel" runat="server" /></td></tr>
    <tr><td><asp:Localize ID="Localize6" runat="server" Text="电子邮箱：" /></td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
</table>
<% if (m_isUserLogin) { %>
<uc:FloatingDialog ID="FdAddress" runat="server" Title="选择收货地址" Name="从地址簿中选择" LoadUrl="~/Shop/AddressList.aspx" Width="600" Height="300" />
<div id="<%= controlClientID %>Edit">
    收货人：<input name="consigneeName" /> 国家：<input name="country" value="中华人民共和国" /> 省份：<input name="province" />
    城市：<input name="city" /> 区县：<input name="area" /><br />
    地址：<input name="consigneeAddress" size="40" /> 邮编：<input name="zipcode" /> 电话：<input name="phone" /> 手机：<input name="mobile" /> 邮箱：<input name="email" />
    <input type="button" value="保存收货人信息" onclick="<%= controlClientID %>SaveConsignee()" />
</div>
<script type="text/javascript">
    // The new consignee goes to the page (action EditConsigneeInfo), which keeps it as the member's default address.
    function <%= controlClientID %>SaveConsignee() {
        var names = ["consigneeName", "country", "province", "city", "area", "consigneeAddress", "zipcode", "phone", "mobile", "email"];
        var data = "action=EditConsigneeInfo";
        for (var i = 0; i < names.length; i++) {
            data += "&" + names[i] + "=" + encodeURIComponent(document.getElementById("<%= controlClientID %>Edit").querySelector("[name=" + names[i] + "]").value);
        }
        var request = new XMLHttpRequest();
        request.open("POST", <%= SaveInfoPostUrl %>, true);
        request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        request.onload = function () { location.href = location.href; };
        request.send(data);
    }
</script>
<% } %>
