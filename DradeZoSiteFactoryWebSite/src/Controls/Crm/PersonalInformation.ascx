<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Crm.PersonalInformation" %>
<table>
    <tr><td>出生日期：</td><td><asp:TextBox ID="TxtBirthday" runat="server" /></td>
        <td>性别：</td><td><asp:RadioButtonList ID="RadlSex" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="0" Selected="True">保密</asp:ListItem><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>婚姻状况：</td><td><asp:DropDownList ID="DropMarriage" runat="server">
            <asp:ListItem Value="0">保密</asp:ListItem><asp:ListItem Value="1">未婚</asp:ListItem><asp:ListItem Value="2">已婚</asp:ListItem><asp:ListItem Value="3">离异</asp:ListItem></asp:DropDownList></td>
        <td>证件号码：</td><td><asp:TextBox ID="TxtIdCard" runat="server" /></td></tr>
    <tr><td>籍贯：</td><td><asp:TextBox ID="TxtNativePlace" runat="server" /></td><td>民族：</td><td><asp:TextBox ID="TxtNation" runat="server" /></td></tr>
    <tr><td>学历：</td><td><asp:DropDownList ID="DropEducation" runat="server" /></td><td>毕业学校：</td><td><asp:TextBox ID="TxtGraduateFrom" runat="server" /></td></tr>
    <tr><td>收入情况：</td><td><asp:DropDownList ID="DropIncome" runat="server" /></td><td>家庭情况：</td><td><asp:TextBox ID="TxtFamily" runat="server" /></td></tr>
    <tr><td>生活爱好：</td><td><asp:TextBox ID="TxtInterestsOfLife" runat="server" /></td><td>文化爱好：</td><td><asp:TextBox ID="TxtInterestsOfCulture" runat="server" /></td></tr>
    <tr><td>娱乐休闲爱好：</td><td><asp:TextBox ID="TxtInterestsOfAmusement" runat="server" /></td><td>体育爱好：</td><td><asp:TextBox ID="TxtInterestsOfSport" runat="server" /></td></tr>
    <tr><td>其他爱好：</td><td colspan="3"><asp:TextBox ID="TxtInterestsOfOther" runat="server" Columns="60" /></td></tr>
</table>
