<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.ContentView" %>
<%@ Register TagPrefix="uc" TagName="ContentCharge" Src="~/Controls/ContentCharge.ascx" %>
<%@ Register TagPrefix="uc" TagName="CommentManage" Src="~/Controls/CommentManage.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看内容</title>
    <script type="text/javascript">
        function ShowDownstageContent(url) { window.open(url); }
        var arrTrs0 = [<%= arrTrs0 %>], arrTrs1 = [<%= arrTrs1 %>];
        function ShowTabs(n) {
            for (var i = 0; i < arrTrs0.length; i++) document.getElementById(arrTrs0[i]).style.display = n == 0 ? "" : "none";
            for (var i = 0; i < arrTrs1.length; i++) document.getElementById(arrTrs1[i]).style.display = n == 1 ? "" : "none";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table width="100%">
            <tr>
                <td onclick="ShowTabs(0)">基本信息</td>
                <td onclick="ShowTabs(1)">其他信息</td>
                <td id="TabTitle5" runat="server">收费</td>
                <td id="TabTitle6" runat="server">签收</td>
            </tr>
        </table>
        <table class="border" width="100%">
            <asp:Repeater ID="RptContent" runat="server" OnItemDataBound="RptContent_ItemDataBound">
                <ItemTemplate>
                    <tr id="Tab" runat="server" class="tdbg">
                        <td class="tdbgleft"><%# Eval("FieldAlias") %>：</td>
                        <td><asp:Panel ID="PnlContent" runat="server"><pec:ExtendedLiteral ID="LitContentText" runat="server" /></asp:Panel></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <uc:ContentCharge ID="ContentCharge" runat="server" />
        <table class="border" width="100%">
            <tr class="tdbg"><td>签收方式：<asp:Label ID="LblSigninType" runat="server" /></td><td>优先级：<asp:Label ID="LblPriority" runat="server" /></td>
                <td>结束时间：<asp:Label ID="LblEndTime" runat="server" /></td><td>状态：<asp:Label ID="LblStatus" runat="server" /></td></tr>
            <asp:Repeater ID="RptSigninLog" runat="server">
                <ItemTemplate>
                    <tr class="tdbg"><td><%# Eval("UserName") %></td><td><%# (bool)Eval("IsSignin") ? "已签收" : "未签收" %></td><td><%# Eval("SigninTime") %></td><td><%# Eval("IP") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <uc:CommentManage ID="CommentManage" runat="server" />
        <div>
            上一条：<asp:HyperLink ID="LnkGetPrevInfo" runat="server" />
            下一条：<asp:HyperLink ID="LnkGetNextInfo" runat="server" />
        </div>
        <div>
            <pec:ExtendedNodeButton ID="EBtnModify" runat="server" Text="修改" OnClick="EBtnModify_Click" />
            <pec:ExtendedNodeButton ID="EBtnDelete" runat="server" Text="删除" OnClick="EBtnDelete_Click" OnClientClick="return confirm('确定要删除此内容吗？');" />
            <pec:ExtendedNodeButton ID="EBtnCheck" runat="server" Text="审核通过" OnClick="EBtnCheck_Click" />
            <asp:Button ID="ShowDownstageContent" runat="server" Text="前台预览" UseSubmitBehavior="false" />
            <pec:ExtendedNodeButton ID="EBtnClear" runat="server" Text="彻底删除" OnClientClick="return confirm('确定要彻底删除此内容吗？');" />
            <pec:ExtendedNodeButton ID="EbtnBack" runat="server" Text="还原" />
        </div>
    </form>
</body>
</html>
