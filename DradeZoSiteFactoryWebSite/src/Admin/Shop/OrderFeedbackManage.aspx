<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderFeedbackManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单反馈管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul class="tabs">
            <pec:ExtendedLiteral ID="LitAllFeedBack" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有反馈</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitUnFeedBack" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnFeedBack" runat="server" CommandArgument="1" OnClick="ShowBookmarks">未回复</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitFeedBack" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkFeedBack" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已回复</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvFeedback" runat="server" DataSourceID="OdsFeedback" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有订单反馈！" OnRowDataBound="EgvFeedback_RowDataBound" OnRowCommand="EgvFeedback_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="订单编号"><ItemTemplate><asp:HyperLink ID="LnkOrderNum" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="反馈时间" />
                <asp:TemplateField HeaderText="会员名"><ItemTemplate><asp:HyperLink ID="LnkUserName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="客户名称"><ItemTemplate><pec:ExtendedLabel ID="LblClientName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="反馈内容"><ItemTemplate><pec:ExtendedLabel ID="LblContent" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="已回复" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LbtnReply" runat="server" CommandName="ReplyContent">回复</asp:LinkButton>
                        <asp:LinkButton ID="LbtnModify" runat="server" CommandName="Modify" Visible="false">修改</asp:LinkButton>
                        <asp:LinkButton ID="LbtnShow" runat="server" CommandName="Show">查看</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelFeedback" runat="server" CommandName="Del" OnClientClick="return confirm('确定要删除此反馈信息吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsFeedback" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.OrderFeedback" SelectMethod="GetList" SelectCountMethod="GetTotalOfOrderFeedback"
            EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
