<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Common.GuestWrite" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmContent" runat="server" />
        <h3><asp:Localize ID="Localize1" runat="server" Text="发表" /></h3>
        <table class="border" width="100%">
            <pec:ExtendedRepeater ID="ContentForm" runat="server" OnItemDataBound="ContentForm_OnItemDataBound">
                <ItemTemplate>
                    <tr class="tdbg">
                        <td class="tdbgleft"><%# Eval("FieldAlias") %>：</td>
                        <td><pec:FieldControl ID="Field" runat="server" FieldName='<%# Eval("FieldName") %>' FieldAlias='<%# Eval("FieldAlias") %>'
                            FieldLevel='<%# Eval("FieldLevel") %>' Settings='<%# Eval("Settings") %>' EnableNull='<%# Eval("EnableNull") %>'
                            Description='<%# Eval("Description") %>' Value='<%# Eval("DefaultValue") %>' ControlType='<%# Eval("FieldType") %>' /> <%# Eval("Tips") %></td>
                    </tr>
                </ItemTemplate>
            </pec:ExtendedRepeater>
        </table>
        <asp:Localize ID="Localize2" runat="server" />
        <asp:Button ID="EBtnSubmit" runat="server" Text="提交" OnClick="EBtnSubmit_Click" />
        <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" />
    </form>
</body>
</html>
