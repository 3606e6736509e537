<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserExpLog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvUserExpLog" runat="server" DataSourceID="OdsUserExpLog" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" ShowFooter="true" DataKeyNames="LogId" EmptyDataText="没有积分记录"
            OnRowDataBound="EgvUserExpLog_RowDataBound" OnDataBound="EgvUserExpLog_DataBound">
            <Columns>
                <asp:BoundField HeaderText="会员名" DataField="UserName" />
                <asp:BoundField HeaderText="时间" DataField="LogTime" />
                <asp:BoundField HeaderText="IP" DataField="IP" />
                <asp:TemplateField HeaderText="收入">
                    <ItemTemplate><%# (int)Eval("IncomePayout") == 1 ? Eval("ExpNum") : "" %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="支出">
                    <ItemTemplate><%# (int)Eval("IncomePayout") == 2 ? Eval("ExpNum") : "" %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="摘要" DataField="Remark" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsUserExpLog" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.UserExpLog"
            SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="userName" QueryStringField="UserName" />
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="keyword" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
