<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.UserIndividuation" %>
<table>
    <tr id="PnlComment" runat="server"><td>评论：</td><td>
        <asp:CheckBox ID="ChkEnableComment" runat="server" Text="允许发表评论" />
        <asp:CheckBox ID="ChkCommentNeedCheck" runat="server" Text="发表的评论需要审核" />
        <asp:CheckBox ID="ChkIsAllSupervisionComment" runat="server" Text="允许查看所有监督评论" Visible="false" />
    </td></tr>
    <tr id="PnlUpload" runat="server"><td>上传：</td><td>
        <asp:CheckBox ID="ChkEnableUpload" runat="server" Text="允许上传文件" />，最大<asp:TextBox ID="TxtFileUploadSize" runat="server" Columns="6" />KB
        <asp:RangeValidator ID="VallgFileUploadSize" runat="server" ControlToValidate="TxtFileUploadSize" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请输入整数" Display="Dynamic" />
    </td></tr>
    <tr id="PnlHeadUpload" runat="server"><td>头像：</td><td>
        <asp:CheckBox ID="ChkHeadEnableUpload" runat="server" Text="允许上传头像" />，需要<asp:TextBox ID="TxtUploadCondition" runat="server" Columns="6" /><asp:Label ID="LblPointName" runat="server" />
        <asp:RangeValidator ID="ValHeadEnableUpload" runat="server" ControlToValidate="TxtUploadCondition" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请输入整数" Display="Dynamic" />
    </td></tr>
    <tr id="PnlShop" runat="server"><td>商城：</td><td>
        购物享受<asp:TextBox ID="TxtDiscount" runat="server" Columns="6" />折
        <asp:RangeValidator ID="ValTxtDiscount" runat="server" ControlToValidate="TxtDiscount" Type="Double" MinimumValue="0" MaximumValue="10" ErrorMessage="请输入0到10之间的数" Display="Dynamic" />，
        允许透支<asp:TextBox ID="TxtOverdraft" runat="server" Columns="6" />元
        <asp:RangeValidator ID="ValTxtOverdraft" runat="server" ControlToValidate="TxtOverdraft" Type="Double" MinimumValue="0" MaximumValue="99999999" ErrorMessage="请输入金额" Display="Dynamic" />
    </td></tr>
    <tr id="PnlCharge" runat="server"><td>计费方式：</td><td>
        <asp:RadioButton ID="RadChargeByPoint" runat="server" GroupName="Charge" />按<pec:ShowPointName ID="ShowPointName" runat="server" />收费<pec:ShowPointName ID="ShowPointName1" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName4" runat="server" Visible="false" />
        <asp:RadioButton ID="RadChargeByValidDate" runat="server" GroupName="Charge" />有效期内不收费<pec:ShowPointName ID="ShowPointName2" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName5" runat="server" Visible="false" />
        <asp:RadioButton ID="RadChargeByPointOrValidDate" runat="server" GroupName="Charge" />两者都满足时收费<pec:ShowPointName ID="ShowPointName3" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName6" runat="server" Visible="false" />
        <asp:RadioButton ID="RadChargeByPointAndValidDate" runat="server" GroupName="Charge" />有效期内也收费<pec:ShowPointName ID="ShowPointName7" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName8" runat="server" Visible="false" />
    </td></tr>
    <tr id="PnlMinusPoint" runat="server"><td>扣除<pec:ShowPointName ID="ShowPointName9" runat="server" />：</td><td>
        <asp:RadioButton ID="RadNotMinusPointNotWriteToLog" runat="server" GroupName="MinusPoint" />不扣不记录<pec:ShowPointName ID="ShowPointName10" runat="server" Visible="false" />
        <asp:RadioButton ID="RadWriteToLog" runat="server" GroupName="MinusPoint" />只记录<pec:ShowPointName ID="ShowPointName11" runat="server" Visible="false" />
        <asp:RadioButton ID="RadMinusPoint" runat="server" GroupName="MinusPoint" />扣除并记录<pec:ShowPointName ID="ShowPointName12" runat="server" Visible="false" />
    </td></tr>
    <tr><td>阅读：</td><td>
        最多阅读<asp:TextBox ID="TxtTotalViewInfoNumber" runat="server" Columns="6" />条
        <asp:RangeValidator ID="ValTotalViewInfoNumber" runat="server" ControlToValidate="TxtTotalViewInfoNumber" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请输入整数" Display="Dynamic" />，
        每天最多<asp:TextBox ID="TxtViewInfoNumberOneDay" runat="server" Columns="6" />条
        <asp:RangeValidator ID="ValViewInfoNumberOneDay" runat="server" ControlToValidate="TxtViewInfoNumberOneDay" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请输入整数" Display="Dynamic" />
    </td></tr>
</table>
