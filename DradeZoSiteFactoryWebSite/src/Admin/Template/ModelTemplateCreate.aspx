<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.CreateModelTemplateManagess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成模型模板</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr>
                <td style="vertical-align:top;">
                    <p>模型：</p>
                    <asp:ListBox ID="LstModels" runat="server" SelectionMode="Multiple" Rows="10" />
                    <p><input type="button" value="全选" onclick="SelectAll()" /> <input type="button" value="取消" onclick="UnSelectAll()" /></p>
                </td>
                <td style="vertical-align:top;">
                    <p>公共模板（CommonTemplate）：</p>
                    <pe:ExtendedGridView ID="EgvFiles" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" DataKeyNames="name" EmptyDataText="没有公共模板">
                        <Columns>
                            <asp:TemplateField HeaderText="名称">
                                <ItemTemplate><%# Server.HtmlEncode((string)Eval("name")) %></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="大小">
                                <ItemTemplate><%# DradeZo.Framework.Common.FileSystemObject.ConvertSizeToShow((long)Eval("size")) %></ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </pe:ExtendedGridView>
                    <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
                </td>
            </tr>
        </table>
        <p><asp:Button ID="TBtnBacthCreate" runat="server" Text="由选定的公共模板生成选定模型的模板" OnClick="TBtnBacthCreate_Click" />
            <asp:Button ID="LBtnBacthCreate" runat="server" Text="刷新选定模型的内容页标签" OnClick="LBtnBacthCreate_Click" /></p>
    </form>
</body>
</html>
