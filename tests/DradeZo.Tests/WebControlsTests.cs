using System.IO;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The extended controls, FloatDivDialog and the toolkit stand-in, rendered and posted back
    /// by XSP4 on pages of a web root that shares the site's bin/, web.config and Config/.
    /// </summary>
    public class WebControlsTests : IClassFixture<WebControlsTests.Site>
    {
        private readonly Site m_Site;

        public WebControlsTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void TemplateSelectControl_KeepsThePostedPath_AndShowsItReadOnlyWhereItMayNotBeEdited()
        {
            string html = m_Site.Get("Template.aspx");
            Assert.Contains("value=\"Default/Index.html\"", html);
            Assert.Contains("/Admin/Accessories/ShowTemplates.aspx?OpenerText=Home_TxtTemplate", html);
            Assert.Contains("value=\"Default/List.html\" size=\"50\" readonly=\"ReadOnly\" name=\"ReadOnly$TxtTemplate\"", html);
            Assert.DoesNotContain("ReadOnly_BtnSelect", html);

            string posted = m_Site.PostBack("Template.aspx", html, "Home$TxtTemplate", "Shop/Item.html");
            Assert.Contains("[Shop/Item.html|Default/List.html]", posted);
        }

        [Fact]
        public void ControlsThatCheckAnOperateCode_AreReadOnlyDisabledOrHiddenForOneWithoutIt()
        {
            string html = m_Site.Get("Template.aspx");
            Assert.Contains("readonly=\"ReadOnly\" name=\"Checked$TxtTemplate\"", html);
            Assert.DoesNotContain("Checked_BtnSelect", html);
            Assert.Contains("name=\"Disabled\" value=\"D\" disabled=\"disabled\"", html);
            Assert.DoesNotContain("H.aspx", html);
            Assert.Contains("name=\"Plain\" value=\"P\" id=\"Plain\" />", html);
        }

        [Fact]
        public void FloatDivDialog_RendersItsOptions_AndADisabledOneOpensNothing()
        {
            string html = m_Site.Get("Dialog.aspx");
            Assert.Contains("value=\"Inner.aspx?a=1&BackControlId=Box&floatingDialog=floatingDialogFdd\"", html);
            Assert.Contains("width: 413px; height: 300px;", html);
            Assert.Contains("jQuery(\"#floatingDialogFdd\").floatForm({controlTag:\"#Fdd__LitID\"});", html);
            Assert.Contains("<li class=\"title\">Pay</li>", html);
            Assert.Contains("id='Off__LitID'  class='' value='Off' disabled='disabled'", html);
            Assert.DoesNotContain("floatForm({controlTag:\"#Off__LitID\"})", html);
        }

        [Fact]
        public void CrmSelectControl_OpensThePickerWithItsFieldIds_AndKeepsThePickedValue()
        {
            string html = m_Site.Get("Tabs.aspx");
            Assert.Contains("ClientList.aspx?a=1&amp;OpenerText=Client_TxtText&amp;OpenerKey=Client_HdnDataKey&amp;DefaultValue=x", html);

            string posted = m_Site.PostBack("Tabs.aspx", html, "Client$TxtText", "Client B", "Client$HdnDataKey", "9", "Tabs", "1");
            Assert.Contains("[Client B|9]", posted);
        }

        [Fact]
        public void TabContainer_ShowsThePostedTab_AndModalPopupShowsWhenTheServerAsks()
        {
            string html = m_Site.Get("Tabs.aspx");
            Assert.Contains("<div id=\"TabB\" class=\"ajax__tab_panel\" data-tab=\"1\" style=\"display:none;\">", html);
            Assert.Contains("AjaxControlToolkitModal.init('BtnPop','PnlPopup','','BtnCancel','bg',false);", html);

            string posted = m_Site.PostBack("Tabs.aspx", html, "Tabs", "1", "BtnShow", "Show");
            Assert.Contains("<div id=\"TabA\" class=\"ajax__tab_panel\" data-tab=\"0\" style=\"display:none;\">", posted);
            Assert.Contains("<div id=\"TabB\" class=\"ajax__tab_panel\" data-tab=\"1\">", posted);
            Assert.Contains("AjaxControlToolkitModal.init('BtnPop','PnlPopup','','BtnCancel','bg',true);", posted);
        }

        /// <summary>XSP4 on a free port, serving a temporary web root with the pages below.</summary>
        public sealed class Site : XspWebRoot
        {
            public Site()
            {
                Link(string.Empty, "bin", "Config", "web.config");
                foreach (string page in new[] { "Template", "Dialog", "Tabs" })
                {
                    using (Stream s = typeof(Site).Assembly.GetManifestResourceStream("WebControls." + page + ".aspx"))
                    using (var file = File.Create(Path.Combine(Root, page + ".aspx")))
                    {
                        s.CopyTo(file);
                    }
                }
                Start();
            }
        }
    }
}
