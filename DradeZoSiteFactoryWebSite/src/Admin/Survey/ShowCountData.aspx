<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Survey.ShowCountData4" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问卷调查答卷</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        问卷：<%= HttpUtility.HtmlEncode(Server.UrlDecode(m_SurveyName)) %>
        <pe:ExtendedGridView ID="EgvSurvey" runat="server" DataSourceID="OdsSurveryRecord" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" EmptyDataText="还没有答卷" OnRowDataBound="EgvSurvey_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="答卷ID" DataField="RecordID" />
                <asp:BoundField HeaderText="用户名" DataField="UserName" />
                <asp:BoundField HeaderText="提交时间" DataField="SubmitTime" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSurveryRecord" runat="server" TypeName="DradeZo.SiteFactory.Bll.Survey.SurveyRecord" SelectMethod="GetRecordList">
            <SelectParameters>
                <asp:QueryStringParameter Name="surveyId" QueryStringField="SurveyID" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
