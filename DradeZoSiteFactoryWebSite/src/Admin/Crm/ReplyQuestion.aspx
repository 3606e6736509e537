<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ReplyQuestion" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>回复客户问题</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <script type="text/javascript">
            function AddFavorite() { <%= ClientScript.GetCallbackEventReference(this, "''", "function(result){alert('已关注此问题！');}", "null") %>; }
        </script>
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <table>
            <tr><td>提问人：</td><td><asp:HyperLink ID="LnkCreator" runat="server" /> <asp:HyperLink ID="LnkUserQuestion" runat="server" Text="他的问题" /></td>
                <td>状态：</td><td><asp:Label ID="LblStatus" runat="server" /></td></tr>
            <tr><td>产品版本：</td><td><asp:Label ID="LblProductVersion" runat="server" /></td>
                <td>数据库类型：</td><td><asp:Label ID="LblDBType" runat="server" /></td></tr>
            <tr><td>杀毒软件：</td><td><asp:Label ID="LblAntiVirus" runat="server" /></td>
                <td>防火墙：</td><td><asp:Label ID="LblFireWall" runat="server" /></td></tr>
            <tr><td>错误代码：</td><td><asp:Label ID="LblErrorCode" runat="server" /></td>
                <td>操作系统：</td><td><asp:Label ID="LblSystemType" runat="server" /></td></tr>
            <tr><td>提问时间：</td><td><asp:Label ID="LblCreateTime" runat="server" /></td>
                <td>问题类型：</td><td><asp:Label ID="LblQuestionType" runat="server" /></td></tr>
            <tr><td>出错网址：</td><td><pec:ExtendedLabel ID="LblUrl" runat="server" /></td>
                <td>提问IP：</td><td><asp:Label ID="Lbl_IP" runat="server" /></td></tr>
            <tr><td>错误提示：</td><td colspan="3"><pec:ExtendedLabel ID="LblProblemTips" runat="server" /></td></tr>
        </table>
        <p><asp:Image ID="ImgReply2" runat="server" AlternateText="待回复" />
            <asp:ImageButton ID="IbtnEditUserQuestion" runat="server" AlternateText="修改问题" CausesValidation="false" OnClick="IbtnEditUserProblem_Click" />
            <asp:ImageButton ID="btnDel" runat="server" AlternateText="删除问题" CausesValidation="false" OnClick="BtnDel_Click" OnClientClick="return confirm('确定要删除此问题吗？');" />
            <asp:LinkButton ID="LbtnAddFavorite" runat="server" Text="关注此问题" CausesValidation="false" OnClientClick="AddFavorite();return false;" /></p>
        <div><pec:ExtendedLabel ID="LblQuestionContent" runat="server" /></div>
        <p><asp:CheckBox ID="ChkIsSolved2" runat="server" Text="已解决" /> <asp:CheckBox ID="ChkIsPublic2" runat="server" Text="公开" />
            问题类型：<asp:DropDownList ID="DropQuestionType" runat="server" DataTextField="TypeName" DataValueField="TypeId" />
            难度：<asp:DropDownList ID="DropScore" runat="server" />
            <asp:Button ID="BtnSaveSetting" runat="server" Text="保存设置" CausesValidation="false" OnClick="BtnSaveSetting_Click" /></p>
        <asp:Repeater ID="RptReply" runat="server" DataSourceID="OdsReply" OnItemDataBound="RptReply_ItemDataBound" OnItemCommand="RptReply_ItemCommand">
            <ItemTemplate>
                <div>
                    <asp:Label ID="LtrReplyTitle" runat="server" />
                    <asp:Image ID="ImgReply" runat="server" AlternateText="回复" />
                    <asp:LinkButton ID="LbtnDelete" runat="server" Text="删除" CommandName="Delete" CommandArgument='<%# Eval("Id") %>' CausesValidation="false"
                        OnClientClick="return confirm('确定要删除此回复吗？');" />
                    <a href='ServiceCenter/EditReply.aspx?QuestionID=<%# Eval("QuestionId") %>&amp;ReplyId=<%# Eval("Id") %>'>修改</a>
                    <div><asp:Label ID="ReplyContentLabel" runat="server" /></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <asp:ObjectDataSource ID="OdsReply" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Reply" SelectMethod="GetReplyListByQuestionId">
            <SelectParameters>
                <asp:QueryStringParameter Name="questionId" QueryStringField="ID" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Panel ID="PnlReplyContent" runat="server">
            <p>回复内容：<asp:DropDownList ID="DropQueryReplyText" runat="server"
                onchange="if(this.value!='0'){document.getElementById('TxtQuestionContent').value=this.value;}" /></p>
            <pe:PEeditor ID="TxtQuestionContent" runat="server" />
            <pe:FckEditorValidator ID="FevReplyContent" runat="server" ControlToValidate="TxtQuestionContent" Display="Dynamic" ErrorMessage="回复内容不能为空！" />
            <p><asp:CheckBox ID="ChkIsSolved" runat="server" Text="问题已解决" /> <asp:CheckBox ID="ChkIsPublic" runat="server" Text="公开" />
                <asp:CheckBox ID="ChkNoScore" runat="server" Text="不扣站点币" /></p>
            <p><asp:Button ID="BtnReply" runat="server" Text="回复" OnClick="BtnReply_Click" />
                <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClientClick="history.back();return false;" /></p>
        </asp:Panel>
        <asp:Button ID="BtnCancle2" runat="server" Text="返回" CausesValidation="false" OnClientClick="history.back();return false;" />
        <asp:HiddenField ID="HdnQuestionCreator" runat="server" />
        <asp:HiddenField ID="HdnOldSolved" runat="server" />
    </form>
</body>
</html>
