<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Configuration.UpLoadFilesConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传文件设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>允许上传文件</td><td><asp:RadioButtonList ID="RadlEnableUploadFiles" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="true" Text="是" /><asp:ListItem Value="false" Text="否" /></asp:RadioButtonList></td></tr>
            <tr><td>使用 Silverlight 上传</td><td><asp:RadioButtonList ID="RadioIsUseSilverlight" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="true" Text="是" /><asp:ListItem Value="false" Text="否" /></asp:RadioButtonList></td></tr>
            <tr><td>上传文件的大小上限（KB）</td><td><asp:TextBox ID="TxtUploadFileMaxSize" runat="server" />
                <asp:RangeValidator ID="ValgMaxFileSize" runat="server" ControlToValidate="TxtUploadFileMaxSize" Type="Integer" MinimumValue="1" MaximumValue="2147483647"
                    ErrorMessage="请输入正整数" Display="Dynamic" /></td></tr>
            <tr><td>上传目录</td><td><asp:TextBox ID="TxtUploadDir" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator12" runat="server" ControlToValidate="TxtUploadDir" ValidationExpression="^[_a-zA-Z0-9]+$"
                    ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>允许上传的文件类型</td><td><asp:TextBox ID="TxtUploadFileExts" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtUploadFileExts" ErrorMessage="请输入文件类型" Display="Dynamic" /></td></tr>
            <tr><td>上传目录的保存规则</td><td><pe:ComboBox ID="TxtUploadFilePathRule" runat="server">
                <asp:ListItem Value="{$RootDir}/{$Year}/{$Month}" Text="{$RootDir}/{$Year}/{$Month}" />
                <asp:ListItem Value="{$RootDir}/{$Year}{$Month}" Text="{$RootDir}/{$Year}{$Month}" />
                <asp:ListItem Value="{$RootDir}" Text="{$RootDir}" /></pe:ComboBox></td></tr>
            <tr><td>上传文件名的保存规则</td><td><pe:ComboBox ID="TxtFileNameRule" runat="server">
                <asp:ListItem Value="{$Year}{$Month}{$Day}{$Random}" Text="{$Year}{$Month}{$Day}{$Random}" />
                <asp:ListItem Value="{$Origin}" Text="{$Origin}" /></pe:ComboBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="TxtFileNameRule" ErrorMessage="请输入文件名的保存规则" Display="Dynamic" /></td></tr>
            <tr><td>广告文件</td><td>类型：<asp:TextBox ID="TxtAdzoneFileType" runat="server" /> 目录：<asp:TextBox ID="TxtAdzoneFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtAdzoneFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>作者文件</td><td>类型：<asp:TextBox ID="TxtAuthorFileType" runat="server" /> 目录：<asp:TextBox ID="TxtAuthorFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TxtAuthorFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>来源文件</td><td>类型：<asp:TextBox ID="TxtSourceFileType" runat="server" /> 目录：<asp:TextBox ID="TxtSourceFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="TxtSourceFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>会员文件</td><td>类型：<asp:TextBox ID="TxtUserFileType" runat="server" /> 目录：<asp:TextBox ID="TxtUserFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator7" runat="server" ControlToValidate="TxtUserFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowShop %>"><td>品牌文件</td><td>类型：<asp:TextBox ID="TxtTrademarkFileType" runat="server" /> 目录：<asp:TextBox ID="TxtTrademarkFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="TxtTrademarkFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowShop %>"><td>厂商文件</td><td>类型：<asp:TextBox ID="TxtProducerFileType" runat="server" /> 目录：<asp:TextBox ID="TxtProducerFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="TxtProducerFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowShop %>"><td>商城文件</td><td>类型：<asp:TextBox ID="TxtShopFileType" runat="server" /> 目录：<asp:TextBox ID="TxtShopFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="TxtShopFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowShop %>"><td>商品款式文件</td><td>类型：<asp:TextBox ID="TxtProductstyleFileType" runat="server" /> 目录：<asp:TextBox ID="TxtProductstyleFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator10" runat="server" ControlToValidate="TxtProductstyleFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowShop %>"><td>商品多图文件</td><td>类型：<asp:TextBox ID="TxtProductmultiplephotoFileType" runat="server" /> 目录：<asp:TextBox ID="TxtProductmultiplephotoFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator11" runat="server" ControlToValidate="TxtProductmultiplephotoFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowResume %>"><td>简历文件</td><td>类型：<asp:TextBox ID="TxtResumeFileType" runat="server" /> 目录：<asp:TextBox ID="TxtResumeFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator8" runat="server" ControlToValidate="TxtResumeFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowResume %>"><td>机构文件</td><td>类型：<asp:TextBox ID="TxtOrganizationFileType" runat="server" /> 目录：<asp:TextBox ID="TxtOrganizationFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator9" runat="server" ControlToValidate="TxtOrganizationFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>邮件附件文件</td><td>类型：<asp:TextBox ID="TxtEmailAttachFileType" runat="server" /> 目录：<asp:TextBox ID="TxtEmailAttachFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator14" runat="server" ControlToValidate="TxtEmailAttachFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>短消息附件文件</td><td>类型：<asp:TextBox ID="TxtMessageAttachFileType" runat="server" /> 目录：<asp:TextBox ID="TxtMessageAttachFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator13" runat="server" ControlToValidate="TxtMessageAttachFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr><td>博客文件</td><td>类型：<asp:TextBox ID="TxtBlogFileType" runat="server" /> 目录：<asp:TextBox ID="TxtBlogFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator15" runat="server" ControlToValidate="TxtBlogFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
            <tr style="<%= m_ShowGov %>"><td>政务部门文件</td><td>类型：<asp:TextBox ID="TxtGovFileType" runat="server" /> 目录：<asp:TextBox ID="TxtGovFilePath" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator16" runat="server" ControlToValidate="TxtGovFilePath" ValidationExpression="^[_a-zA-Z0-9]*$" ErrorMessage="目录名只能由字母、数字和下划线组成" Display="Dynamic" /></td></tr>
        </table>
        <asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" />
    </form>
</body>
</html>
