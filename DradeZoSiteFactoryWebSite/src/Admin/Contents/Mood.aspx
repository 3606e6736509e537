<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.Mood" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>心情指数方案</title>
    <script type="text/javascript">
        function ChangeTxtItemIcon(list, textId) { if (list.value != "chooseAnIcon") document.getElementById(textId).value = list.value; }
        function ChangeImgItemIcon(source, imgId) { var v = source.value; if (v != "chooseAnIcon") document.getElementById(imgId).src = "<%= ResolveUrl("~/Images/MoodIcon/") %>" + v; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加心情指数方案" /></h3>
        <table class="border" width="100%">
            <tr class="tdbg">
                <td class="tdbgleft">方案名称：</td>
                <td><asp:TextBox ID="TxtMoodSchemeName" runat="server" />
                    <pe:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="TxtMoodSchemeName" ErrorMessage="方案名称不能为空" /></td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft">选项：</td>
                <td>
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <pe:ExtendedGridView ID="GdvOption" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="还没有选项">
                                <Columns>
                                    <asp:TemplateField HeaderText="选项">
                                        <ItemTemplate><%# Eval("Option") %></ItemTemplate>
                                        <EditItemTemplate><asp:TextBox ID="TxtOptionEdit" runat="server" /></EditItemTemplate>
                                    </asp:TemplateField>
                                    <asp:TemplateField HeaderText="图标">
                                        <ItemTemplate><asp:Image ID="ImgIcon" runat="server" ImageUrl='<%# "~/Images/MoodIcon/" + Eval("Icon") %>' /> <%# Eval("Icon") %></ItemTemplate>
                                        <EditItemTemplate>
                                            <asp:TextBox ID="TxtIconEdit" runat="server" />
                                            <asp:DropDownList ID="DrpIconEdit" runat="server" />
                                            <asp:Image ID="ImgItemIconEdit" runat="server" />
                                        </EditItemTemplate>
                                    </asp:TemplateField>
                                    <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" CausesValidation="false" />
                                </Columns>
                            </pe:ExtendedGridView>
                            选项：<asp:TextBox ID="TxtOption" runat="server" />
                            图标：<asp:TextBox ID="TxtIcon" runat="server" />
                            <asp:DropDownList ID="DrpIcon" runat="server" />
                            <asp:Image ID="ImgItemIcon" runat="server" />
                            <pe:OneClickButton ID="BtnAddMoodScheme" runat="server" Text="增加选项" CausesValidation="false" OnClick="BtnAddOptionClick" />
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft">选项：</td>
                <td><asp:CheckBox ID="ChkMoodStatus" runat="server" Text="启用" Checked="true" />
                    <asp:CheckBox ID="ChkIsOnlyMember" runat="server" Text="只允许会员投票" /></td>
            </tr>
        </table>
        <asp:Button ID="BtnSave" runat="server" Text="添加" />
        <asp:Button ID="BtnCancelAdd" runat="server" Text="返回" CausesValidation="false" />
    </form>
</body>
</html>
