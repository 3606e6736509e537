<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.QuestionStatistic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户问题统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvQuestionStat" runat="server" DataSourceID="OdsQuestionStat" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" EmptyDataText="还没有客户提问！">
            <Columns>
                <asp:BoundField DataField="QuestionCreator" HeaderText="提问人" />
                <asp:BoundField DataField="QuestionCount" HeaderText="问题数" />
                <asp:BoundField DataField="IsReply" HeaderText="已回复" />
                <asp:BoundField DataField="IsSolved" HeaderText="已解决" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsQuestionStat" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Question" SelectMethod="GetQuestionStatistic" />
    </form>
</body>
</html>
