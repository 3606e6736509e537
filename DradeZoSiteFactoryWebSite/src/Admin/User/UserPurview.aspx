<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserPurview" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>详细权限设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr id="PnlPublicInfo" runat="server" visible="false"><td>
                <asp:CheckBox ID="ChkSetEditor" runat="server" /><pec:ExtendedLabel ID="LblSetEditor" runat="server" Text="允许使用内容编辑器" /><br />
                <asp:Label ID="LblMaxPublicInfoOneDay" runat="server" Text="每天最多发布" /><asp:TextBox ID="TxtMaxPublicInfoOneDay" runat="server" /><pec:ExtendedLabel ID="LblMaxPublicInfoOneDay2" runat="server" Text="条内容" />
                <asp:RangeValidator ID="VallgMaxPublicInfoOneDay" runat="server" ControlToValidate="TxtMaxPublicInfoOneDay" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:Label ID="LblGetExp" runat="server" Text="发布内容得到积分" /><asp:TextBox ID="TxtGetExp" runat="server" /><pec:ExtendedLabel ID="LblGetExp2" runat="server" Text="分" />
                <asp:RangeValidator ID="ValgGetExp" runat="server" ControlToValidate="TxtGetExp" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:Label ID="LblGetPoint" runat="server" Text="发布内容得到点券" /><asp:TextBox ID="TxtGetPoint" runat="server" /><pec:ExtendedLabel ID="LblGetPoint2" runat="server" Text="点" />
                <asp:RangeValidator ID="ValgGetPoint" runat="server" ControlToValidate="TxtGetPoint" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:CheckBox ID="ChkIsXssFilter" runat="server" /><pec:ExtendedLabel ID="LblIsXssFilter" runat="server" Text="过滤内容中的跨站脚本" />
            </td></tr>
            <tr id="PnlComment" runat="server" visible="false"><td>
                <asp:CheckBox ID="ChkEnableComment" runat="server" Text="允许发表评论" />
                <asp:CheckBox ID="ChkCommentNeedCheck" runat="server" Text="发表的评论需要审核" />
            </td></tr>
            <asp:PlaceHolder ID="PnlMessage" runat="server" Visible="false"><tr><td>
                一条短消息最多发送给<asp:TextBox ID="TxtMessageMaxSendToUsers" runat="server" />个会员
                <asp:RangeValidator ID="ValgTxtMaxSendToUsers" runat="server" ControlToValidate="TxtMessageMaxSendToUsers" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:CheckBox ID="ChkIsMessageAllowPostAttach" runat="server" Text="允许带附件" />，附件大小<asp:TextBox ID="TxtMessageAttachSize" runat="server" />KB
            </td></tr></asp:PlaceHolder>
            <asp:PlaceHolder ID="PnlEmail" runat="server" Visible="false"><tr><td>
                一封邮件最多发送给<asp:TextBox ID="TxtEmailMaxSendToUsers" runat="server" />个会员
                <asp:RangeValidator ID="ValgTxtEmailMaxSendToUsers" runat="server" ControlToValidate="TxtEmailMaxSendToUsers" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:CheckBox ID="ChkEmailAllowPostAttach" runat="server" Text="允许带附件" />，附件大小<asp:TextBox ID="TxtEmailAttachSize" runat="server" />KB
            </td></tr></asp:PlaceHolder>
            <tr id="PnlFavorite" runat="server" visible="false"><td>
                收藏夹最多收藏<asp:TextBox ID="TxtMaxSaveInfos" runat="server" />条内容
                <asp:RangeValidator ID="ValgTxtMaxSaveInfos" runat="server" ControlToValidate="TxtMaxSaveInfos" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" />
            </td></tr>
            <tr id="PnlShop" runat="server" visible="false"><td>
                <asp:CheckBox ID="ChkSetEnableSale" runat="server" Text="允许开店" />
            </td></tr>
            <tr id="PnlCharge" runat="server" visible="false"><td>
                <asp:RadioButton ID="RadChargeByPoint" runat="server" GroupName="Charge" />按<pec:ShowPointName ID="ShowPointName" runat="server" />收费<pec:ShowPointName ID="ShowPointName1" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName4" runat="server" Visible="false" />
                <asp:RadioButton ID="RadChargeByValidDate" runat="server" GroupName="Charge" />有效期内不收费<pec:ShowPointName ID="ShowPointName2" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName5" runat="server" Visible="false" />
                <asp:RadioButton ID="RadChargeByPointOrValidDate" runat="server" GroupName="Charge" />两者都满足时收费<pec:ShowPointName ID="ShowPointName3" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName6" runat="server" Visible="false" />
                <asp:RadioButton ID="RadChargeByPointAndValidDate" runat="server" GroupName="Charge" />有效期内也收费<pec:ShowPointName ID="ShowPointName7" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName8" runat="server" Visible="false" />
            </td></tr>
            <tr id="PnlMinusPoint" runat="server" visible="false"><td>
                <pec:ShowPointName ID="ShowPointName9" runat="server" />
                <asp:RadioButton ID="RadNotMinusPointNotWriteToLog" runat="server" GroupName="MinusPoint" />不扣不记录<pec:ShowPointName ID="ShowPointName10" runat="server" Visible="false" />
                <asp:RadioButton ID="RadWriteToLog" runat="server" GroupName="MinusPoint" />只记录<pec:ShowPointName ID="ShowPointName11" runat="server" Visible="false" />
                <asp:RadioButton ID="RadMinusPoint" runat="server" GroupName="MinusPoint" />扣除并记录<pec:ShowPointName ID="ShowPointName12" runat="server" Visible="false" /><br />
                最多阅读<asp:TextBox ID="TxtTotalViewInfoNumber" runat="server" />条，每天最多<asp:TextBox ID="TxtViewInfoNumberOneDay" runat="server" />条
            </td></tr>
            <tr id="PnlUpload" runat="server" visible="false"><td>
                <asp:CheckBox ID="ChkEnableUpload" runat="server" Text="允许上传文件" />，最大<asp:TextBox ID="TxtFileUploadSize" runat="server" />KB
            </td></tr>
            <tr id="PnlHeadUpload" runat="server" visible="false"><td>
                <asp:CheckBox ID="ChkHeadEnableUpload" runat="server" Text="允许上传头像" />，需要<asp:TextBox ID="TxtUploadCondition" runat="server" /><asp:Label ID="LblPointName" runat="server" />
            </td></tr>
        </table>
        <asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" />
    </form>
</body>
</html>
