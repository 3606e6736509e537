<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.CreditsProductItem" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="HdnUserCredits" runat="server" />
        <p>数量：<input id="quantity" value="1" size="4" /> <input type="button" value="兑换" onclick="exchange()" /></p>
        <script type="text/javascript">
            // Adds the product to the cookie creditProducts ("id-quantity" pairs) that the checkout reads.
            function exchange() {
                var id = "<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["id"] ?? "") %>";
                var old = (document.cookie.match(/(?:^|;\s*)creditProducts=([^;]*)/) || [, ""])[1];
                document.cookie = "creditProducts=" + (old ? old + "," : "") + id + "-" + document.getElementById("quantity").value + "; path=/";
                location.href = "CreditsProductCheckOut.aspx";
            }
        </script>
    </form>
</body>
</html>
