<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.PublishPermissions" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发布权限设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>栏目的发布权限</h3>
        <pe:ExtendedGridView ID="EgvNodes" runat="server" DataSourceID="OdsEgvNodes" AutoGenerateColumns="false" DataKeyNames="NodeId" OnRowDataBound="EgvNodes_RowDataBound">
            <Columns>
                <asp:BoundField DataField="NodeId" HeaderText="ID" />
                <asp:TemplateField HeaderText="栏目"><ItemTemplate><pec:ExtendedLabel ID="LabNodeShowTree" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="发布信息"><ItemTemplate><asp:CheckBox ID="ChkNodeInput" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="无需审核"><ItemTemplate><asp:CheckBox ID="ChkNodeNoNeedCheck" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="管理自身信息"><ItemTemplate><asp:CheckBox ID="ChkNodeManageSelfInfo" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsEgvNodes" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.Nodes" SelectMethod="GetNodesListWithAll" />
        <asp:Literal ID="LtrShoweShopExplain" runat="server" Text="商品栏目的发布权限在商城中设置。" />
        <h3>专题的投稿权限</h3>
        <pe:ExtendedGridView ID="EgvSpecial" runat="server" DataSourceID="OdsSpecial" AutoGenerateColumns="false" OnRowDataBound="EgvSpecial_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="专题"><ItemTemplate><pec:ExtendedLabel ID="LabName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="投稿"><ItemTemplate><asp:CheckBox ID="ChkSpecialInput" runat="server" /><asp:HiddenField ID="HdnSpecialId" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSpecial" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.Special" SelectMethod="GetSpecialTree" />
        <table>
            <tr id="PnlPublicInfo" runat="server"><td>
                <asp:CheckBox ID="ChkSetEditor" runat="server" /><pec:ExtendedLabel ID="LblSetEditor" runat="server" Text="允许使用内容编辑器" /><br />
                <asp:Label ID="LblMaxPublicInfoOneDay" runat="server" Text="每天最多发布" /><asp:TextBox ID="TxtMaxPublicInfoOneDay" runat="server" Columns="6" /><pec:ExtendedLabel ID="LblMaxPublicInfoOneDay2" runat="server" Text="条内容" />
                <asp:RangeValidator ID="VallgMaxPublicInfoOneDay" runat="server" ControlToValidate="TxtMaxPublicInfoOneDay" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:Label ID="LblGetExp" runat="server" Text="发布内容得到积分" /><asp:TextBox ID="TxtGetExp" runat="server" Columns="6" /><pec:ExtendedLabel ID="LblGetExp2" runat="server" Text="分" />
                <asp:RangeValidator ID="ValgGetExp" runat="server" ControlToValidate="TxtGetExp" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:Label ID="LblGetPoint" runat="server" Text="发布内容得到点券" /><asp:TextBox ID="TxtGetPoint" runat="server" Columns="6" /><pec:ExtendedLabel ID="LblGetPoint2" runat="server" Text="点" />
                <asp:RangeValidator ID="ValgGetPoint" runat="server" ControlToValidate="TxtGetPoint" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="请输入整数" Display="Dynamic" /><br />
                <asp:CheckBox ID="ChkIsXssFilter" runat="server" /><pec:ExtendedLabel ID="LblIsXssFilter" runat="server" Text="过滤内容中的跨站脚本" />
            </td></tr>
        </table>
        <asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" />
    </form>
</body>
</html>
