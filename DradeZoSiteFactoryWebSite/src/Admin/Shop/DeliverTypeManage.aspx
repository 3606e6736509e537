<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverTypeManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>送货方式管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="ExtendedGridView1" runat="server" DataSourceID="OdsDeliverType" DataKeyNames="TypeId" AutoGenerateColumns="false"
            EmptyDataText="没有送货方式！" OnRowCommand="ExtendedGridView1_RowCommand" OnRowDataBound="ExtendedGridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="TypeId" HeaderText="ID" />
                <asp:BoundField DataField="TypeName" HeaderText="送货方式名称" />
                <asp:BoundField DataField="Intro" HeaderText="说明" />
                <asp:TemplateField HeaderText="运费计算方式"><ItemTemplate><%# GetChargeType((int)Eval("ChargeType")) %></ItemTemplate></asp:TemplateField>
                <asp:CheckBoxField DataField="IsDefault" HeaderText="默认" />
                <asp:CheckBoxField DataField="IsDisabled" HeaderText="禁用" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "DeliverTypeUI.aspx?Action=Modify&TypeId=" + Eval("TypeId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDefault" runat="server" CommandName="Default" CommandArgument='<%# Eval("TypeId") %>'>设为默认</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDisable" runat="server" CommandName="Disable" CommandArgument='<%# Eval("TypeId") %>'><%# (bool)Eval("IsDisabled") ? "启用" : "禁用" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("TypeId") %>'>删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="排序">
                    <ItemTemplate>
                        <asp:DropDownList ID="DropOrderId" runat="server" AutoPostBack="true" SelectedValue='<%# Eval("OrderId") %>' OnSelectedIndexChanged="DdlOrderId_SelectedIndexChanged"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem></asp:DropDownList>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsDeliverType" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.DeliverType" SelectMethod="GetList" DeleteMethod="Delete">
            <DeleteParameters><asp:Parameter Name="typeId" Type="Int32" /></DeleteParameters>
        </asp:ObjectDataSource>
        <p><a href="DeliverTypeUI.aspx?Action=Add">添加送货方式</a></p>
    </form>
</body>
</html>
