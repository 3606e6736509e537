<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductModel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品模型</title>
    <script type="text/javascript">
        function ChangeImgItemIcon(icon) { document.getElementById('ImgItemIcon').src = '<%= ResolveUrl("~/Images/ModelIcon/") %>' + icon; }
        function ChangeTxtItemIcon(icon) { document.getElementById('TxtItemIcon').value = icon; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加商品模型" AlternateText="修改商品模型" /></h3>
        <table>
            <tr id="trModelTemmpalteId" runat="server"><td>模型模板：</td><td><asp:DropDownList ID="DropModelTemplate" runat="server" /></td></tr>
            <tr><td>模型名称：</td><td><asp:TextBox ID="TxtModelName" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrModelName" runat="server" ControlToValidate="TxtModelName" Display="Dynamic" ErrorMessage="模型名称不能为空！" /></td></tr>
            <tr><td><pe:AlternateLiteral ID="TableNameText" runat="server" Text="创建的数据表名：" AlternateText="数据表名：" /></td>
                <td><asp:Label ID="LblTablePrefix" runat="server" Text="PE_U_" /><asp:TextBox ID="TxtTableName" runat="server" MaxLength="40" />
                <pe:RequiredFieldValidator ID="ValrTableName" runat="server" ControlToValidate="TxtTableName" Display="Dynamic" ErrorMessage="数据表名不能为空！" />
                <asp:RegularExpressionValidator ID="ValeTableName" runat="server" ControlToValidate="TxtTableName" Display="Dynamic" ValidationExpression="^[A-Za-z_][A-Za-z0-9_]*$" ErrorMessage="数据表名只能由字母、数字和下划线组成！" /></td></tr>
            <tr><td>项目名称：</td><td><asp:TextBox ID="TxtItemName" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrItemName" runat="server" ControlToValidate="TxtItemName" Display="Dynamic" ErrorMessage="项目名称不能为空！" /></td></tr>
            <tr><td>项目单位：</td><td><asp:TextBox ID="TxtItemUnit" runat="server" MaxLength="20" />
                <pe:RequiredFieldValidator ID="ValrItemUnit" runat="server" ControlToValidate="TxtItemUnit" Display="Dynamic" ErrorMessage="项目单位不能为空！" /></td></tr>
            <tr><td>项目图标：</td><td><asp:TextBox ID="TxtItemIcon" runat="server" /> <asp:Image ID="ImgItemIcon" runat="server" ImageUrl="~/Images/ModelIcon/Default.gif" />
                <asp:DropDownList ID="DrpItemIcon" runat="server" /></td></tr>
            <tr><td>模型描述：</td><td><asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
            <tr><td>默认内容页模板：</td><td><pec:TemplateSelectControl ID="FileCTemplate" runat="server" /></td></tr>
            <tr><td>打印模板：</td><td><pec:TemplateSelectControl ID="TscPrintTemplate" runat="server" /></td></tr>
            <tr><td>搜索结果页模板：</td><td><pec:TemplateSelectControl ID="TscSearchTemplate" runat="server" /></td></tr>
            <tr><td>高级搜索表单模板：</td><td><pec:TemplateSelectControl ID="TscAdvanceSearchFormTemplate" runat="server" /></td></tr>
            <tr><td>高级搜索结果页模板：</td><td><pec:TemplateSelectControl ID="TscAdvanceSearchTemplate" runat="server" /></td></tr>
            <tr><td>评论管理模板：</td><td><pec:TemplateSelectControl ID="TscCommentManageTemplate" runat="server" /></td></tr>
            <tr><td>商品性质：</td><td><asp:CheckBoxList ID="ChklCharacter" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="1" Selected="True">实物</asp:ListItem><asp:ListItem Value="2">服务</asp:ListItem><asp:ListItem Value="4">下载</asp:ListItem>
                <asp:ListItem Value="8">点卡</asp:ListItem></asp:CheckBoxList></td></tr>
            <tr><td>添加页：</td><td><asp:TextBox ID="TxtAddInfoFilePath" runat="server" Text="Product.aspx" />
                <pe:RequiredFieldValidator ID="ValrAddInfoFilePath" runat="server" ControlToValidate="TxtAddInfoFilePath" Display="Dynamic" ErrorMessage="添加页不能为空！" /></td></tr>
            <tr><td>管理页：</td><td><asp:TextBox ID="TxtManageInfoFilePath" runat="server" Text="ProductManage.aspx" />
                <pe:RequiredFieldValidator ID="ValrManageInfoFilePath" runat="server" ControlToValidate="TxtManageInfoFilePath" Display="Dynamic" ErrorMessage="管理页不能为空！" /></td></tr>
            <tr><td>预览页：</td><td><asp:TextBox ID="TxtPreviewInfoFilePath" runat="server" Text="ProductView.aspx" />
                <pe:RequiredFieldValidator ID="ValrPreviewInfoFilePath" runat="server" ControlToValidate="TxtPreviewInfoFilePath" Display="Dynamic" ErrorMessage="预览页不能为空！" /></td></tr>
            <tr><td>批量修改页：</td><td><asp:TextBox ID="TxtBatchInfoFilePath" runat="server" Text="ProductBatchModify.aspx" />
                <pe:RequiredFieldValidator ID="ValrBatchInfoFilePath" runat="server" ControlToValidate="TxtBatchInfoFilePath" Display="Dynamic" ErrorMessage="批量修改页不能为空！" /></td></tr>
            <tr><td>统计点击数：</td><td><asp:RadioButtonList ID="RadioIsCountHits" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="True" Selected="True">是</asp:ListItem><asp:ListItem Value="False">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>禁用：</td><td><asp:RadioButtonList ID="RadioDisabled" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="True">是</asp:ListItem><asp:ListItem Value="False" Selected="True">否</asp:ListItem></asp:RadioButtonList></td></tr>
        </table>
        <asp:HiddenField ID="HdnModelId" runat="server" /><asp:HiddenField ID="HdnModelName" runat="server" /><asp:HiddenField ID="HdnTableName" runat="server" />
        <p><pec:ExtendedButton ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" /></p>
    </form>
</body>
</html>
