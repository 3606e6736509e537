<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.RemindItem" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预约提醒</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <script type="text/javascript">
            function BindContacterList(result, context) { document.getElementById('DropContacterID').outerHTML = result; }
            function SelectClientChanged() { GetContacterList(document.getElementById('SelectClient_HdnDataKey').value, ''); }
        </script>
        <h3><pe:AlternateLiteral ID="LblTitle" runat="server" Text="添加预约提醒" AlternateText="修改预约提醒" /></h3>
        <p>客户：<pec:CrmSelectControl ID="SelectClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" UrlArgs="ReturnJs=SelectClientChanged" />
            <asp:Label ID="LabClientID" runat="server" Visible="false" />
            <pe:RequiredFieldValidator ID="ValrClientName" runat="server" ControlToValidate="SelectClient" Display="Dynamic" ErrorMessage="请选择客户！" /></p>
        <p>联系人：<asp:DropDownList ID="DropContacterID" runat="server" /></p>
        <p>联系方式：<asp:DropDownList ID="DropBookingType" runat="server" /></p>
        <p>提醒方式：<asp:CheckBox ID="RemindByEmail" runat="server" Text="邮件提醒" /> <asp:CheckBox ID="RemindBySms" runat="server" Text="短信提醒" />
            <asp:CheckBox ID="RemindByTips" runat="server" Text="冒泡提示" Checked="true" /></p>
        <p>提醒时间：<asp:TextBox ID="TxtServiceTime" runat="server" />
            <pe:RegexValidator ID="DateValidator1" runat="server" ControlToValidate="TxtServiceTime" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的时间！" /></p>
        <p>提醒内容：<asp:TextBox ID="TxtRemindContent" runat="server" Columns="50" /></p>
        <p><pec:ExtendedButton ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" />
            <pec:ExtendedButton ID="EBtnCancel" runat="server" Text="返回客户信息" CausesValidation="false" OnClick="EBtnCancel_Click" />
            <pec:ExtendedButton ID="EBtnReturnManage" runat="server" Text="返回提醒管理" CausesValidation="false" OnClick="EBtnReturnManage_Click" /></p>
    </form>
</body>
</html>
