<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.CustomForm.ManageGuide" Title="自定义表单" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">自定义表单</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a id="EahModelAdd" runat="server" href="~/Admin/Work/setcustomform.aspx" target="main_right">添加自定义表单</a></li>
        <li><a id="EahModelManage" runat="server" href="~/Admin/Work/CustomFormManage.aspx" target="main_right">自定义表单管理</a></li>
    </ul>
    <ul>
        <asp:Repeater ID="RptModelList" runat="server">
            <ItemTemplate><li><a href='<%# ResolveUrl("~/Admin/Work/setcustomform.aspx?Action=Modify&ModelID=" + Eval("ModelId")) %>' target="main_right"><%# Eval("ModelName") %></a></li></ItemTemplate>
        </asp:Repeater>
    </ul>
</asp:Content>
