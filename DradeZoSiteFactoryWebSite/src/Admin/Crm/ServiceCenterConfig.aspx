<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenterConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户服务中心参数设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>客服电话：<asp:TextBox ID="TxtPhoneNum" runat="server" /></p>
        <p>产品版本（每行一项）：<br /><asp:TextBox ID="TxtProductVersion" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <p>数据库类型（每行一项）：<br /><asp:TextBox ID="TxtDBType" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <p>操作系统（每行一项）：<br /><asp:TextBox ID="TxtSystemType" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <p>问题难度（每行一项，格式为“显示文本|站点币”）：<br /><asp:TextBox ID="TxtDifficulty" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <p>快速回复（每行一项）：<br /><asp:TextBox ID="TxtQueryReplyText" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>允许提问的会员组：<asp:CheckBox ID="ChkAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="ChkAll_CheckedChanged" /></p>
                <asp:CheckBoxList ID="ChkListGroup" runat="server" DataTextField="GroupName" DataValueField="GroupId" RepeatDirection="Horizontal"
                    AutoPostBack="true" OnSelectedIndexChanged="ChkListGroup_SelectedIndexChanged" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存设置" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
