<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ReplyStatistic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题回复统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvReplyStat" runat="server" DataSourceID="OdsReplyStat" AutoGenerateColumns="false"
            ShowFooter="true" EmptyDataText="还没有回复！" OnRowDataBound="EgvReplyStat_RowDataBound" OnDataBound="EgvReplyStat_DataBound">
            <Columns>
                <asp:BoundField DataField="ReplyCreator" HeaderText="回复人" />
                <asp:BoundField DataField="QuestionCount" HeaderText="回复的问题数" />
                <asp:BoundField DataField="ReplyCount" HeaderText="回复数" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsReplyStat" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Reply" SelectMethod="GetReplyStatistic" />
    </form>
</body>
</html>
