<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CityList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择城市</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpnlProvince" runat="server">
            <ContentTemplate>
                <p>省份：<asp:DropDownList ID="DropProvince" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropProvince_SelectedIndexChanged" /></p>
                <asp:DataList ID="DlstCity" runat="server" RepeatColumns="5">
                    <ItemTemplate><a href="#" onclick="window.opener.document.getElementById('<%= inputControlId %>').value += '<%# Container.DataItem %>,'; return false;"><%# Container.DataItem %></a></ItemTemplate>
                </asp:DataList>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
