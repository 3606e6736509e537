<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProducerAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加厂商</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3>添加厂商</h3>
        <p>厂商名称：<asp:TextBox ID="TxtProducerName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrProducerName" runat="server" ControlToValidate="TxtProducerName" Display="Dynamic" ErrorMessage="厂商名称不能为空！" EnableClientScript="false" /></p>
        <p>厂商简称：<asp:TextBox ID="TxtProducerShortName" runat="server" MaxLength="50" /></p>
        <p>创立日期：<pe:DatePicker ID="DpkBirthDay" runat="server" />
            <pe:RegexValidator ID="VdateBirthDay" runat="server" ControlToValidate="DpkBirthDay" Display="Dynamic" ValidateType="Date" ErrorMessage="日期格式不正确！" EnableClientScript="false" /></p>
        <p>地址：<asp:TextBox ID="TxtAddress" runat="server" MaxLength="255" /></p>
        <p>电话：<asp:TextBox ID="TxtPhone" runat="server" MaxLength="50" /></p>
        <p>传真：<asp:TextBox ID="TxtFax" runat="server" MaxLength="50" /></p>
        <p>邮编：<asp:TextBox ID="TxtPostcode" runat="server" MaxLength="50" />
            <pe:RegexValidator ID="VzipTxtPostcode" runat="server" ControlToValidate="TxtPostcode" Display="Dynamic" ValidateType="ZipCode" ErrorMessage="邮编格式不正确！" EnableClientScript="false" /></p>
        <p>主页：<asp:TextBox ID="TxtHomepage" runat="server" MaxLength="255" /></p>
        <p>电子邮件：<asp:TextBox ID="TxtEmail" runat="server" MaxLength="255" />
            <pe:RegexValidator ID="VmailEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ValidateType="Email" ErrorMessage="电子邮件格式不正确！" EnableClientScript="false" /></p>
        <p>厂商分类：<asp:RadioButtonList ID="RadlProducerType" runat="server" RepeatDirection="Horizontal" /></p>
        <p>厂商照片：<asp:Image ID="ImgProducerPhoto" runat="server" Visible="false" /><pec:FileUploadControl ID="ExtenFileUpload" runat="server" /></p>
        <p>厂商简介：<pe:PEeditor ID="EditorProducerIntro" runat="server" /></p>
        <asp:HiddenField ID="HdnUrl" runat="server" />
        <p><pec:ExtendedButton ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
