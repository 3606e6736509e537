<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkView" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看工作</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <pec:ExtendedRepeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound">
                <ItemTemplate>
                    <tr><td><%# Eval("FieldAlias") %>：</td><td><pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' /></td></tr>
                </ItemTemplate>
            </pec:ExtendedRepeater>
        </table>
    </form>
</body>
</html>
