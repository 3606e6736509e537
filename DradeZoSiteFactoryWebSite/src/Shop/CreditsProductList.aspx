<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.CreditsProductList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分商城</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="creditProducts"></div>
        <script type="text/javascript">
            // The list comes from CreditsProductAjaxHandler.aspx (action loadCreditProductList), a page at a time.
            var request = new XMLHttpRequest();
            request.open("POST", "CreditsProductAjaxHandler.aspx", true);
            request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            request.onload = function () {
                var items = request.responseXML.getElementsByTagName("CreditProduct"), html = "";
                for (var i = 0; i < items.length; i++) {
                    var id = items[i].getElementsByTagName("ProductID")[0].textContent;
                    html += "<p><a href=\"CreditsProductItem.aspx?id=" + id + "\">" + items[i].getElementsByTagName("ProductName")[0].textContent + "</a> "
                        + items[i].getElementsByTagName("NeedCredits")[0].textContent + "</p>";
                }
                document.getElementById("creditProducts").innerHTML = html;
            };
            request.send("action=loadCreditProductList&currentPage=0&pageSize=20");
        </script>
    </form>
</body>
</html>
