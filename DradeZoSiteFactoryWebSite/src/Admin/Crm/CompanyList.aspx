<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.CompanyList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择单位</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>单位名称：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" /></p>
        <pe:ExtendedGridView ID="EgvCompanyList" runat="server" DataSourceID="OdsCompanyListt" DataKeyNames="ClientId" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="15" EmptyDataText="没有企业客户！">
            <Columns>
                <asp:BoundField DataField="ClientId" HeaderText="ID" />
                <asp:TemplateField HeaderText="单位名称">
                    <ItemTemplate><span style="cursor: pointer;" onclick="window.opener.document.getElementById('<%# HttpUtility.JavaScriptStringEncode(Request.QueryString["OpenerText"]) %>').value=this.innerText;window.close();"><%# HttpUtility.HtmlEncode(Eval("ClientName")) %></span></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ShortedForm" HeaderText="助记名称" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCompanyListt" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Client" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfClient" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="1" />
                <asp:ControlParameter Name="keyword" ControlID="TxtKeyWord" PropertyName="Text" />
                <asp:Parameter Name="type" Type="Int32" DefaultValue="1" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
