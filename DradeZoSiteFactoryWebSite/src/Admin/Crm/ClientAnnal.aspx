<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientAnnal" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户联系记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <script type="text/javascript">
            function BindContacterList(result, context) { document.getElementById('DropContacterID').outerHTML = result; }
            function SelectClientChanged() { GetContacterList(document.getElementById('SelectClient_HdnDataKey').value, ''); }
        </script>
        <h3><pe:AlternateLiteral ID="LblTitle" runat="server" Text="添加联系记录" AlternateText="修改联系记录" /></h3>
        <p>客户：<pec:CrmSelectControl ID="SelectClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" UrlArgs="ReturnJs=SelectClientChanged" />
            <asp:Label ID="LabClientID" runat="server" Visible="false" />
            <pe:RequiredFieldValidator ID="ValrClientName" runat="server" ControlToValidate="SelectClient" Display="Dynamic" ErrorMessage="请选择客户！" /></p>
        <p>联系方式：<asp:DropDownList ID="DropRelationType" runat="server" />
            <asp:CustomValidator ID="ValxRelationType" runat="server" ControlToValidate="DropRelationType" Display="Dynamic" ErrorMessage="请选择联系方式！" /></p>
        <p>联系人：<asp:DropDownList ID="DropContacterID" runat="server" /></p>
        <p>联系时间：<pe:DatePicker ID="DpkRelationTime" runat="server" />
            <pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="DpkRelationTime" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Label ID="LblRelationTime" runat="server" ForeColor="Red" /></p>
        <p>联系内容：<br /><asp:TextBox ID="TxtAnnalContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
        <table><tr id="ddd" runat="server"><td>
            <p><input id="havaNext" runat="server" type="checkbox" /><label for="havaNext">预约下次联系</label>
                联系方式：<asp:DropDownList ID="DropBookingType" runat="server" />
                <asp:CheckBox ID="RemindByEmail" runat="server" Text="邮件提醒" /> <asp:CheckBox ID="RemindBySms" runat="server" Text="短信提醒" />
                <asp:CheckBox ID="RemindByTips" runat="server" Text="冒泡提示" Checked="true" /></p>
            <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <ContentTemplate>
                    <p>下次联系：<asp:DropDownList ID="DropNextTime" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropNextTime_SelectedIndexChanged">
                        <asp:ListItem Value="明天">明天</asp:ListItem><asp:ListItem Value="后天">后天</asp:ListItem><asp:ListItem Value="三天后">三天后</asp:ListItem>
                        <asp:ListItem Value="一周后">一周后</asp:ListItem><asp:ListItem Value="一个月后">一个月后</asp:ListItem><asp:ListItem Value="两个月后">两个月后</asp:ListItem>
                        <asp:ListItem Value="三个月后">三个月后</asp:ListItem><asp:ListItem Value="具体设置">具体设置</asp:ListItem></asp:DropDownList>
                        <asp:TextBox ID="TxtServiceTime" runat="server" Visible="false" />
                        <pe:RegexValidator ID="DateValidator2" runat="server" ControlToValidate="TxtServiceTime" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的时间！" /></p>
                </ContentTemplate>
            </asp:UpdatePanel>
            <p>提醒内容：<asp:TextBox ID="TxtRemindContent" runat="server" Columns="50" /></p>
        </td></tr></table>
        <p><pec:ExtendedButton ID="EBtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
            <pec:ExtendedButton ID="EBtnCancel" runat="server" Text="返回客户信息" CausesValidation="false" OnClick="BtnCancle_Click1" />
            <pec:ExtendedButton ID="EBtnClientAnnalManange" runat="server" Text="返回联系记录" CausesValidation="false" OnClick="BtnCancle_Click" /></p>
    </form>
</body>
</html>
