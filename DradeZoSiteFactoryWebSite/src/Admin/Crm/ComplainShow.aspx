<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ComplainShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>投诉记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>投诉时间：</td><td id="TdDateAndTime" runat="server"></td><td>主题：</td><td id="TdTitle" runat="server"></td></tr>
            <tr><td>客户：</td><td><asp:HyperLink ID="LnkClientName" runat="server" /></td><td>联系人：</td><td><asp:HyperLink ID="LnkContacterName" runat="server" /></td></tr>
            <tr><td>投诉类型：</td><td id="TdComplainType" runat="server"></td><td>投诉方式：</td><td id="TdComplainMode" runat="server"></td></tr>
            <tr><td>紧急程度：</td><td id="TdMagnitudeOfExigence" runat="server"></td><td>被投诉人：</td><td id="TdDefendant" runat="server"></td></tr>
            <tr><td>首问接待人：</td><td id="TdFirstReceiver" runat="server"></td><td>当前责任人：</td><td id="TdCurrentOwner" runat="server"></td></tr>
            <tr><td>投诉内容：</td><td id="TdContent" runat="server" colspan="3"></td></tr>
            <tr><td>备注：</td><td id="TdRemark" runat="server" colspan="3"></td></tr>
            <tr><td>处理结束时间：</td><td id="TdEndTime" runat="server"></td><td>处理人：</td><td id="TdProcessor" runat="server"></td></tr>
            <tr><td>处理过程：</td><td id="TdProcess" runat="server"></td><td>处理结果：</td><td id="TdResult" runat="server"></td></tr>
            <tr><td>客户反馈：</td><td id="TdFeedback" runat="server" colspan="3"></td></tr>
            <tr><td>回访时间：</td><td id="TdConfirmTime" runat="server"></td><td>回访人：</td><td id="TdConfirmCaller" runat="server"></td></tr>
            <tr><td>客户评定服务星级：</td><td id="TdConfirmScore" runat="server"></td><td>回访反馈：</td><td id="TdConfirmFeedback" runat="server"></td></tr>
        </table>
        <p><asp:Button ID="BtnModify" runat="server" Text="修改投诉记录" CausesValidation="false" OnClick="BtnModify_Click" />
            <pec:ExtendedButton ID="BtnDoProcess" runat="server" Text="添加处理记录" CausesValidation="false" OnClientClick="document.getElementById('process').style.display='';return false;" />
            <pec:ExtendedButton ID="BtnFeedback" runat="server" Text="添加回访记录" CausesValidation="false" OnClientClick="document.getElementById('feedback').style.display='';return false;" /></p>
        <div id="process" style="display:none">
            <p>处理结束时间：<pe:DatePicker ID="DpkEnd" runat="server" /> <asp:TextBox ID="TxtEndTime" runat="server" />
                <asp:RegularExpressionValidator ID="ValeEndTime" runat="server" ControlToValidate="TxtEndTime" ValidationGroup="Process" Display="Dynamic"
                    ValidationExpression="^\d{1,2}:\d{1,2}(:\d{1,2})?$" ErrorMessage="时间格式为“时:分:秒”！" />
                <pe:RequiredFieldValidator ID="ValrEndTime" runat="server" ControlToValidate="TxtEndTime" ValidationGroup="Process" Display="Dynamic" ErrorMessage="处理结束时间不能为空！" /></p>
            <p>处理人：<asp:TextBox ID="TxtProcessor" runat="server" /></p>
            <p>处理过程：<br /><asp:TextBox ID="TxtProcess" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
            <p>处理结果：<br /><asp:TextBox ID="TxtResult" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
            <p>客户反馈：<br /><asp:TextBox ID="TxtFeedback" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
            <p><pec:ExtendedButton ID="BtnSaveProcess" runat="server" Text="保存处理记录" ValidationGroup="Process" OnClick="BtnSaveProcess_Click" /></p>
        </div>
        <div id="feedback" style="display:none">
            <p>回访时间：<pe:DatePicker ID="DpkFeedBack" runat="server" /> <asp:TextBox ID="TxtFreeBackTime" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtFreeBackTime" ValidationGroup="Feedback" Display="Dynamic"
                    ValidationExpression="^\d{1,2}:\d{1,2}(:\d{1,2})?$" ErrorMessage="时间格式为“时:分:秒”！" />
                <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtFreeBackTime" ValidationGroup="Feedback" Display="Dynamic" ErrorMessage="回访时间不能为空！" /></p>
            <p>回访人：<asp:TextBox ID="TxtConfirmCaller" runat="server" /></p>
            <p>客户评定服务星级：<asp:DropDownList ID="DropConfirmScore" runat="server" /></p>
            <p>回访反馈：<br /><asp:TextBox ID="TxtFeedBack2" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
            <p><pec:ExtendedButton ID="BtnSaveFeedBack" runat="server" Text="保存回访记录" ValidationGroup="Feedback" OnClick="BtnSaveFeedBack_Click" /></p>
        </div>
        <asp:HiddenField ID="HdnItemId" runat="server" />
        <asp:HiddenField ID="HdnStatus" runat="server" />
    </form>
</body>
</html>
