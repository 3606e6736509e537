<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProducerManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>厂商管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvProducer" runat="server" DataSourceID="OdsProducer" DataKeyNames="ProducerId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有厂商！" OnRowCommand="EgvProducer_RowCommand" OnRowDataBound="EgvProducer_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ProducerId" HeaderText="ID" />
                <asp:HyperLinkField DataTextField="ProducerName" HeaderText="厂商名称" DataNavigateUrlFields="ProducerId" DataNavigateUrlFormatString="ProducerModify.aspx?ProducerId={0}" />
                <asp:BoundField DataField="ProducerShortName" HeaderText="简称" />
                <asp:CheckBoxField DataField="Passed" HeaderText="已审核" />
                <asp:TemplateField HeaderText="属性"><ItemTemplate><asp:Label ID="LblProducerAttribute" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "ProducerModify.aspx?ProducerId=" + Eval("ProducerId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("ProducerId") %>' OnClientClick="return confirm('确定要删除此厂商吗？');">删除</asp:LinkButton>
                        <asp:LinkButton ID="LbtnPassed" runat="server" CommandName='<%# (bool)Eval("Passed") ? "CancelPassed" : "Passed" %>' CommandArgument='<%# Eval("ProducerId") %>'><%# (bool)Eval("Passed") ? "取消审核" : "审核" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnOnTop" runat="server" CommandName='<%# (bool)Eval("OnTop") ? "CancelOnTop" : "OnTop" %>' CommandArgument='<%# Eval("ProducerId") %>'><%# (bool)Eval("OnTop") ? "取消固顶" : "固顶" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnElite" runat="server" CommandName='<%# (bool)Eval("IsElite") ? "CancelElite" : "Elite" %>' CommandArgument='<%# Eval("ProducerId") %>'><%# (bool)Eval("IsElite") ? "取消推荐" : "推荐" %></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsProducer" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Producer" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfProducer" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="ProducerName" Type="String" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="producerType" QueryStringField="ProducerType" DefaultValue="" Type="String" />
                <asp:Parameter Name="onlyPassed" DefaultValue="false" Type="Boolean" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的厂商" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的厂商吗？');" />
            <a href="ProducerAdd.aspx">添加厂商</a></p>
    </form>
</body>
</html>
