<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter.QuestionAllot" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题类型分配</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <pe:ExtendedGridView ID="EgvQuestionAllot" runat="server" DataSourceID="OdsQuestionAllot" AutoGenerateColumns="false" EmptyDataText="还没有分配问题类型！">
                    <Columns>
                        <asp:BoundField DataField="AdminName" HeaderText="管理员" />
                        <asp:BoundField DataField="TypeName" HeaderText="问题类型" />
                    </Columns>
                </pe:ExtendedGridView>
                <asp:ObjectDataSource ID="OdsQuestionAllot" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.QuestionAllot" SelectMethod="GetList" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <table>
            <tr><td>管理员：</td><td>问题类型：</td></tr>
            <tr>
                <td><asp:UpdatePanel ID="UpnlAdminList" runat="server"><ContentTemplate>
                    <asp:ListBox ID="LstAdmin" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="AdminName" DataValueField="AdminId"
                        AutoPostBack="true" OnSelectedIndexChanged="LstAdmin_SelectedIndexChanged" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="LstAdmin" Display="Dynamic" ErrorMessage="请选择管理员！" />
                </ContentTemplate></asp:UpdatePanel></td>
                <td><asp:UpdatePanel ID="UpnlQuestionType" runat="server"><ContentTemplate>
                    <asp:ListBox ID="LstQuestionType" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="TypeName" DataValueField="TypeId" />
                </ContentTemplate></asp:UpdatePanel></td>
            </tr>
        </table>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:Button ID="BtnSave" runat="server" Text="分配" OnClick="BtnSave_Click" />
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
