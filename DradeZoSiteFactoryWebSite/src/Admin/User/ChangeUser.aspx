<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.ChangeUser" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>用户账号切换</title>
    <script type="text/javascript">
        // 以输入的会员身份进入会员中心：由工作台设置页（Profile/WidSeting.aspx）的 ChangeUser 写入会员的登录凭证
        function changeUser() {
            var request = new XMLHttpRequest();
            var name = document.getElementById('<%= TxtUserName.ClientID %>').value;
            request.open('POST', '../Profile/WidSeting.aspx', false);
            request.send('<root><type>ChangeUser</type><username>' + name.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</username></root>');
            var status = request.responseXML.getElementsByTagName('status')[0].textContent;
            if (status == 'ok') {
                window.open('../../User/Index.aspx');
            } else {
                alert(request.responseXML.getElementsByTagName('body')[0].textContent);
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="用户账号切换">
                <ContentTemplate>
                    会员名：<asp:TextBox ID="TxtUserName" runat="server" />
                    <input type="button" value="以此会员身份进入会员中心" onclick="changeUser()" />
                    <asp:Button ID="Button1" runat="server" Text="以自己的会员身份进入会员中心" OnClick="Button1_Click" />
                    <div id="gouserurl" style="display:none"><a href="../../User/Index.aspx" target="_blank">进入会员中心</a></div>
                </ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
