<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.SoftPreview" %>
<%@ Register TagPrefix="uc" TagName="ContentCharge" Src="~/Controls/ContentCharge.ascx" %>
<%@ Register TagPrefix="uc" TagName="ContentSigin" Src="~/Controls/ContentSigin.ascx" %>
<%@ Register TagPrefix="uc" TagName="CommentManage" Src="~/Controls/CommentManage.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看软件</title>
    <script type="text/javascript">
        function ShowDownstageContent(url) { window.open(url); }
        var arrTrs0 = [<%= arrTrs0 %>];
        function ShowTabs(n) {
            for (var i = 0; i < arrTrs0.length; i++) document.getElementById(arrTrs0[i]).style.display = n == 1 ? "" : "none";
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
            </tr>
        </table>
        <table class="border" width="100%">
            <tr class="tdbg"><td class="tdbgleft">软件名称：</td><td><asp:Literal ID="LitTitle" runat="server" /></td></tr>
            <tr class="tdbg"><td class="tdbgleft">软件大小：</td><td><asp:Literal ID="LitSoftSize" runat="server" /></td></tr>
            <tr class="tdbg"><td class="tdbgleft">软件简介：</td><td><pec:ExtendedLiteral ID="LitSoftIntro" runat="server" /></td></tr>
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
        <uc:ContentSigin ID="ContentSigin" runat="server" />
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
        </div>
    </form>
</body>
</html>
