<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TrademarkModify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改品牌</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3>修改品牌</h3>
        <p>品牌名称：<asp:TextBox ID="TxtTrademarkName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrTrademarkName" runat="server" ControlToValidate="TxtTrademarkName" Display="Dynamic" ErrorMessage="品牌名称不能为空！" EnableClientScript="false" /></p>
        <p>所属厂商：<asp:DropDownList ID="DropProducerId" runat="server" DataTextField="ProducerName" DataValueField="ProducerId" /></p>
        <p><asp:CheckBox ID="ChkIsElite" runat="server" Text="推荐品牌" /></p>
        <p>品牌分类：<asp:RadioButtonList ID="RadlTrademarkType" runat="server" RepeatDirection="Horizontal" /></p>
        <p>品牌图片：<asp:Image ID="ImgTrademarkPhoto" runat="server" /><pec:FileUploadControl ID="ExtenFileUpload" runat="server" /></p>
        <p>品牌简介：<pe:PEeditor ID="EditorTrademarkIntro" runat="server" /></p>
        <asp:HiddenField ID="HdnTrademarkId" runat="server" />
        <asp:HiddenField ID="HdnTrademarkName" runat="server" />
        <p><pec:ExtendedButton ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
            <input type="button" value="取消" onclick="location.href='TrademarkManage.aspx'" /></p>
    </form>
</body>
</html>
