<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter.OverTimeReplyStatistic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户问题超时回复统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:HiddenField ID="HdnSearchType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnKeyword" runat="server" Value="60" />
        <p>提问或继续提问后超过 60 分钟才回复为超时。</p>
        <pe:ExtendedGridView ID="Egv" runat="server" DataSourceID="OdsOvertimeReplyStat" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" EmptyDataText="没有超时回复的问题！">
            <Columns>
                <asp:HyperLinkField DataTextField="QuestionTitle" HeaderText="问题标题" DataNavigateUrlFields="QuestionID" DataNavigateUrlFormatString="../ReplyQuestion.aspx?ID={0}" />
                <asp:BoundField DataField="QuestionCreator" HeaderText="提问人" />
                <asp:BoundField DataField="QuestionCreateTime" HeaderText="提问时间" />
                <asp:BoundField DataField="OvertimeCount" HeaderText="超时次数" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsOvertimeReplyStat" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Question" SelectMethod="GetOverTimeReplyStatistic">
            <SelectParameters>
                <asp:ControlParameter Name="minute" ControlID="HdnKeyword" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
