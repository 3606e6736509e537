<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.ModelTemplateManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成模型模板管理</title>
    <script type="text/javascript">
        function RowDblclick(url) {
            window.location.href = url;
        }
        function FileRename(name) {
            document.getElementById('<%= HdnName.ClientID %>').value = name;
            document.getElementById('<%= TxtFileName.ClientID %>').value = name;
            document.getElementById('<%= BtnHiddenFileRename.ClientID %>').click();
            return false;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmTemplateManage" runat="server" />
        <asp:Literal ID="LitMessageText" runat="server" />
        <p>搜索：<select name="DropSearch"><option value="0">文件名</option><option value="1">文件内容</option></select>
            <input type="text" name="TxtSearch" /><input type="hidden" name="Action" value="TemplateSearch" />
            <input type="hidden" name="Dir" value="<%= Server.HtmlEncode(RequestString("Dir")) %>" />
            <input type="submit" value="搜索" formmethod="get" /></p>
        <pe:ExtendedGridView ID="EgvFiles" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" DataKeyNames="name"
            OnRowDataBound="EgvFiles_RowDataBound" OnRowCommand="EgvFiles_RowCommand" EmptyDataText="没有模型模板">
            <Columns>
                <asp:TemplateField HeaderText="名称">
                    <ItemTemplate><%# Server.HtmlEncode((string)Eval("name")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="类型">
                    <ItemTemplate><%# (int)Eval("type") == 1 ? "文件夹" : "文件" %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="大小">
                    <ItemTemplate><%# GetSize(Eval("size").ToString()) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href="#" onclick="return FileRename('<%# DradeZo.Framework.Common.DataSecurity.ConvertToJavaScript((string)Eval("name")) %>');">重命名</a>
                        <asp:LinkButton ID="LbtnCopy" runat="server" CommandName="CopyFiles" CommandArgument='<%# Eval("name") %>' CausesValidation="false">复制</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDel" runat="server" CommandName="DelFiles" CommandArgument='<%# Eval("name") %>' CausesValidation="false"
                            OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
        <asp:Panel ID="PanButton" runat="server">
            <pec:ExtendedButton ID="EBtnCreateTemplate" runat="server" Text="添加模型模板" OnClick="EBtnCreateTemplate_Click" CausesValidation="false" />
            <pec:ExtendedButton ID="EBtnBatchDel" runat="server" Text="删除选定的文件" OnClick="EBtnBatchDel_Click" CausesValidation="false" />
            <pec:ExtendedLiteral ID="LitParentDirButton" runat="server" />
        </asp:Panel>
        <asp:HiddenField ID="HdnType" runat="server" />
        <asp:HiddenField ID="HdnName" runat="server" />
        <asp:HiddenField ID="HdnTemplateManage" runat="server" />
        <asp:Panel ID="PnlFileRename" runat="server" style="display:none;background:#fff;padding:10px;">
            <p>新文件名：<asp:TextBox ID="TxtFileName" runat="server" ValidationGroup="Rename" />
                <pe:RequiredFieldValidator ID="ValrTxtFileName" runat="server" ControlToValidate="TxtFileName" Display="Dynamic" ErrorMessage="文件名不能为空！" ValidationGroup="Rename" />
                <asp:RegularExpressionValidator ID="ValeTxtFileName" runat="server" ControlToValidate="TxtFileName" Display="Dynamic" ErrorMessage="文件名须以 .html 结尾，不能含有 \/:*?&quot;&lt;&gt;|." ValidationGroup="Rename" /></p>
            <p><pec:ExtendedButton ID="EBtnFileReName" runat="server" Text="重命名" OnClick="EBtnModifyName_Click" ValidationGroup="Rename" />
                <input id="BtnCancelRename" type="button" value="取消" /></p>
        </asp:Panel>
        <asp:Button ID="BtnHiddenFileRename" runat="server" style="display:none" CausesValidation="false" />
        <ajaxToolkit:ModalPopupExtender ID="MpeFileRename" runat="server" TargetControlID="BtnHiddenFileRename" PopupControlID="PnlFileRename" CancelControlID="BtnCancelRename" />
        <asp:Panel ID="PnlCopyFile" runat="server" style="display:none;background:#fff;padding:10px;">
            <p><asp:Label ID="LblCopyFile" runat="server" /> 已存在，复制为：<asp:TextBox ID="TxtCopyFile" runat="server" ValidationGroup="Copy" />
                <pe:RequiredFieldValidator ID="ValrTxtCopyFile" runat="server" ControlToValidate="TxtCopyFile" Display="Dynamic" ErrorMessage="文件名不能为空！" ValidationGroup="Copy" />
                <asp:RegularExpressionValidator ID="ValeTxtCopyFile" runat="server" ControlToValidate="TxtCopyFile" Display="Dynamic" ErrorMessage="文件名须以 .html 结尾，不能含有 \/:*?&quot;&lt;&gt;|." ValidationGroup="Copy" /></p>
            <p><pec:ExtendedButton ID="EBtnCopyFile" runat="server" Text="复制" OnClick="EBtnCopyFile_Click" ValidationGroup="Copy" />
                <input id="BtnCancelCopy" type="button" value="取消" /></p>
        </asp:Panel>
        <asp:HiddenField ID="HdnCopyFile" runat="server" />
        <asp:Button ID="BtnHiddenCopyFile" runat="server" style="display:none" CausesValidation="false" />
        <ajaxToolkit:ModalPopupExtender ID="MpeCopyFile" runat="server" TargetControlID="BtnHiddenCopyFile" PopupControlID="PnlCopyFile" CancelControlID="BtnCancelCopy" />
    </form>
</body>
</html>
