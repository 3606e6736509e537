<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.Bll.Upgrade.Default" %>
<%@ Import Namespace="System.Collections" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="System.Web.Configuration" %>
<%@ Import Namespace="DradeZo.SiteFactory.Bll.Upgrade" %>
<script runat="server">
    // The install wizard: licence, checks of the files and folders, the database, then the site's settings and
    // the administrator. Its jobs are Installer's. GetProductName sends an installed site (web.config's
    // Version at the product's version) to the home page.
    protected string ProductName;
    readonly Installer m_Installer = new Installer();

    protected void Page_Load(object sender, EventArgs e)
    {
        ProductName = GetProductName();
        if (!IsPostBack)
        {
            TxtLicense.Text = m_Installer.License;
        }
    }

    // Mono's WebConfigurationManager keeps each configuration it has opened: after a save the site would go on
    // reading the settings it read before, and the next save would leave out the sections saved before. Dropped
    // after each save, the next read and save start from the file, as they do after IIS restarts the application.
    static void DropOpenedConfigurations()
    {
        FieldInfo opened = typeof(WebConfigurationManager).GetField("configurations", BindingFlags.Static | BindingFlags.NonPublic);
        if (opened != null)
        {
            ((IDictionary)opened.GetValue(null)).Clear();
        }
    }

    protected void WzdInstall_ActiveStepChanged(object sender, EventArgs e)
    {
        if (WzdInstall.ActiveStep == StepFileCheck)
        {
            m_Installer.InstallFileCheck(TblInstallFileCheck, BtnFileCheckNext);
        }
    }

    protected void BtnDataBaseNext_Click(object sender, EventArgs e)
    {
        m_Installer.SqlVersion = DropSqlVersion.SelectedValue;
        m_Installer.ConnectionString = TxtConnectionString.Text;
        if (!m_Installer.CreateDataBase())
        {
            LblDataBaseMessage.Text = "创建数据库失败，请检查数据库连接串和数据库版本！";
            return;
        }
        m_Installer.SaveConnectionString();
        DropOpenedConfigurations();
        WzdInstall.ActiveStepIndex = WzdInstall.WizardSteps.IndexOf(StepSiteConfig);
    }

    protected void WzdInstall_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {
        m_Installer.ConnectionString = WebConfigurationManager.ConnectionStrings["Connection String"].ConnectionString;
        m_Installer.SiteTitle = TxtSiteTitle.Text;
        m_Installer.SiteUrl = TxtSiteUrl.Text;
        m_Installer.ManageDir = TxtManageDir.Text;
        m_Installer.SiteManageCode = TxtSiteManageCode.Text;
        m_Installer.AdminName = TxtAdminName.Text;
        m_Installer.AdminPassword = TxtAdminPassword.Text;
        m_Installer.SetConfig();
        m_Installer.ChangeAdminPassword();
        m_Installer.SaveVersion();
        DropOpenedConfigurations();
        m_Installer.InstallFinish();
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>安装向导</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>安装<%= ProductName %></h1>
        <asp:Wizard ID="WzdInstall" runat="server" DisplaySideBar="false" OnActiveStepChanged="WzdInstall_ActiveStepChanged" OnFinishButtonClick="WzdInstall_FinishButtonClick">
            <StartNavigationTemplate></StartNavigationTemplate>
            <StepNavigationTemplate></StepNavigationTemplate>
            <FinishNavigationTemplate></FinishNavigationTemplate>
            <WizardSteps>
                <asp:WizardStep ID="StepLicense" runat="server" StepType="Start" Title="许可协议">
                    <p><asp:TextBox ID="TxtLicense" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="20" Columns="100" /></p>
                    <p><asp:Button ID="BtnLicenseNext" runat="server" Text="同意" CommandName="MoveNext" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="StepFileCheck" runat="server" StepType="Step" Title="环境检查">
                    <asp:Table ID="TblInstallFileCheck" runat="server" />
                    <p><asp:Button ID="BtnFileCheckNext" runat="server" Text="下一步" CommandName="MoveNext" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="StepDataBase" runat="server" StepType="Step" Title="数据库">
                    <p>数据库：<asp:DropDownList ID="DropSqlVersion" runat="server">
                        <asp:ListItem Value="2005" Text="SQL Server 2005" />
                        <asp:ListItem Value="2000" Text="SQL Server 2000" />
                    </asp:DropDownList></p>
                    <p>数据库连接串：<asp:TextBox ID="TxtConnectionString" runat="server" Columns="100" /></p>
                    <p><asp:Label ID="LblDataBaseMessage" runat="server" ForeColor="Red" /></p>
                    <p><asp:Button ID="BtnDataBaseNext" runat="server" Text="创建数据库" OnClick="BtnDataBaseNext_Click" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="StepSiteConfig" runat="server" StepType="Finish" Title="网站设置">
                    <p>网站标题：<asp:TextBox ID="TxtSiteTitle" runat="server" /></p>
                    <p>网站地址：<asp:TextBox ID="TxtSiteUrl" runat="server" /></p>
                    <p>后台管理目录：<asp:TextBox ID="TxtManageDir" runat="server" Text="Admin" /></p>
                    <p>后台管理认证码：<asp:TextBox ID="TxtSiteManageCode" runat="server" /></p>
                    <p>管理员名：<asp:TextBox ID="TxtAdminName" runat="server" Text="admin" /></p>
                    <p>管理员密码：<asp:TextBox ID="TxtAdminPassword" runat="server" TextMode="Password" /></p>
                    <p><asp:Button ID="BtnInstall" runat="server" Text="完成安装" CommandName="MoveComplete" /></p>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
