<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.Saleroom" %>
<%@ Register TagPrefix="asp" Namespace="System.Web.UI.DataVisualization.Charting" Assembly="System.Web.DataVisualization" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售额统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:Chart ID="Chart1" runat="server" Width="700" Height="400">
            <Titles><asp:Title Name="Title1" /></Titles>
            <Series><asp:Series Name="Series1" /></Series>
            <ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas>
            <Legends><asp:Legend Name="Default" /></Legends>
        </asp:Chart>
        <p>图表类型：<asp:DropDownList ID="LisChartType" runat="server" AutoPostBack="true">
                <asp:ListItem Value="Column">柱形图</asp:ListItem><asp:ListItem Value="Line">折线图</asp:ListItem><asp:ListItem Value="Pie">饼图</asp:ListItem><asp:ListItem Value="Pyramid">金字塔图</asp:ListItem></asp:DropDownList>
            背景色：<asp:DropDownList ID="dlstBackColor" runat="server" AutoPostBack="true"><asp:ListItem Value="">白色</asp:ListItem><asp:ListItem Value="#F0F0F0">浅灰</asp:ListItem></asp:DropDownList>
            背景渐变：<asp:DropDownList ID="dlstBackGradientStyle" runat="server" AutoPostBack="true"><asp:ListItem Value="None">无</asp:ListItem><asp:ListItem Value="TopBottom">上下</asp:ListItem></asp:DropDownList>
            背景图案：<asp:DropDownList ID="dlstChartHatchStyle" runat="server" AutoPostBack="true"><asp:ListItem Value="None">无</asp:ListItem><asp:ListItem Value="Cross">网格</asp:ListItem></asp:DropDownList></p>
        <p>坐标轴箭头：<asp:DropDownList ID="dlstXYType" runat="server" AutoPostBack="true"><asp:ListItem Value="None">无</asp:ListItem><asp:ListItem Value="Triangle">三角</asp:ListItem></asp:DropDownList>
            坐标轴颜色：<asp:DropDownList ID="dlstAxisColor" runat="server" AutoPostBack="true"><asp:ListItem Value="#000000">黑色</asp:ListItem><asp:ListItem Value="#808080">灰色</asp:ListItem></asp:DropDownList>
            数据颜色：<asp:DropDownList ID="dlstSeriesColor" runat="server" AutoPostBack="true"><asp:ListItem Value="#4682B4">蓝色</asp:ListItem><asp:ListItem Value="#CD5C5C">红色</asp:ListItem></asp:DropDownList>
            X轴间隔：<asp:DropDownList ID="dlstXInterval" runat="server" AutoPostBack="true"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem></asp:DropDownList>
            Y轴间隔：<asp:DropDownList ID="dlstYInterval" runat="server" AutoPostBack="true"><asp:ListItem Value="0">自动</asp:ListItem><asp:ListItem Value="100">100</asp:ListItem></asp:DropDownList></p>
        <p><asp:CheckBox ID="ChkShowLabel" runat="server" Text="显示数值" AutoPostBack="true" />
            <asp:CheckBox ID="ChkShowMaxMin" runat="server" Text="显示最大最小值" AutoPostBack="true" />
            <asp:CheckBox ID="ChkShowTotalAvg" runat="server" Text="显示合计与平均值" AutoPostBack="true" />
            <asp:CheckBox ID="ChkShowEntropy" runat="server" Text="平均值线" AutoPostBack="true" />
            <asp:CheckBox ID="Chk3D" runat="server" Text="三维" AutoPostBack="true" /></p>
    </form>
</body>
</html>
