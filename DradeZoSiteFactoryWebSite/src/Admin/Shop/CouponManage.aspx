<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CouponManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>优惠券规则管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvCoupon" runat="server" DataSourceID="OdsCoupon" DataKeyNames="CouponId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有优惠券规则！" OnRowCommand="EgvCoupon_RowCommand" OnRowDataBound="EgvCoupon_RowDataBound">
            <Columns>
                <asp:BoundField DataField="CouponId" HeaderText="ID" />
                <asp:HyperLinkField DataTextField="CouponName" HeaderText="优惠券名称" DataNavigateUrlFields="CouponId" DataNavigateUrlFormatString="CouponView.aspx?CouponID={0}" />
                <asp:BoundField DataField="Money" HeaderText="面值" DataFormatString="{0:0.00}" />
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# (int)Eval("State") == 1 ? "启用" : "禁用" %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="发放结束日期"><ItemTemplate><asp:Label ID="LabEndDate" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "Coupon.aspx?Action=Modify&CouponID=" + Eval("CouponId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnState" runat="server" CommandName='<%# (int)Eval("State") == 1 ? "CancelPassed" : "Passed" %>' CommandArgument='<%# Eval("CouponId") %>'><%# (int)Eval("State") == 1 ? "禁用" : "启用" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("CouponId") %>' OnClientClick="return confirm('确定要删除此优惠券规则及其优惠券吗？');">删除</asp:LinkButton>
                        <a href='<%# "CouponList.aspx?CouponID=" + Eval("CouponId") %>'>优惠券</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCoupon" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Coupon" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfCoupon" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows" />
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的优惠券规则" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的优惠券规则及其优惠券吗？');" />
            <a href="Coupon.aspx?Action=Add">添加优惠券规则</a></p>
    </form>
</body>
</html>
