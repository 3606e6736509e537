<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.ModelTemplateUI" %>
<%@ Register TagPrefix="uc" TagName="CodeSnippetPanel" Src="~/Controls/CodeSnippetPanel.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模型模板</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><pe:AlternateLiteral ID="AlternateLiteral1" runat="server" Text="添加模型模板" AlternateText="修改模型模板" /></h3>
        <p>文件名：<asp:Label ID="LblFileName" runat="server" /><asp:TextBox ID="TxtFileName" runat="server" />
            <pe:RequiredFieldValidator ID="ValrTxtFileName" runat="server" ControlToValidate="TxtFileName" Display="Dynamic" ErrorMessage="文件名不能为空！" />
            <asp:RegularExpressionValidator ID="ValeTxtFileName" runat="server" ControlToValidate="TxtFileName" Display="Dynamic" ErrorMessage="文件名须以 .html 结尾，不能含有 \/:*?&quot;&lt;&gt;|." />
            <asp:Label ID="savefilename" runat="server" ForeColor="Red" /></p>
        <table>
            <tr>
                <td style="vertical-align:top;width:240px;"><uc:CodeSnippetPanel ID="CodeSnippetPanel1" runat="server" /></td>
                <td style="vertical-align:top;"><asp:TextBox ID="TxtTemplate" runat="server" TextMode="MultiLine" Rows="30" Columns="100" /></td>
            </tr>
        </table>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate><asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" /></ContentTemplate>
            <Triggers><asp:PostBackTrigger ControlID="BtnSubmit" /></Triggers>
        </asp:UpdatePanel>
    </form>
</body>
</html>
