/*
 * Serves five test pages through an XSP4 web root, copying them from embedded resources, and
 * checks the HTML they render. PostBack sends a page's form back with named fields changed, and
 * each page echoes the resulting values in square brackets. The messager test instead fetches the
 * control's script from the page's WebResource.axd link. It then runs that script under node, with
 * small objects standing in for the page's elements and validators.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The extended controls (FieldControl among them, with the site's field controls), InteractiveMessager,
    /// FloatDivDialog and CrmSelectControl, rendered and posted back
    /// by XSP4 on pages of a web root that shares the site's bin/, web.config, Config/ and Controls/.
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
            // Home shows its preset path and a picker link that carries its text box's client ID.
            Assert.Contains("value=\"Default/Index.html\"", html);
            Assert.Contains("/Admin/Accessories/ShowTemplates.aspx?OpenerText=Home_TxtTemplate", html);
            // The ReadOnly instance renders its text box read-only and leaves out its select
            // button.
            Assert.Contains("value=\"Default/List.html\" size=\"50\" readonly=\"ReadOnly\" name=\"ReadOnly$TxtTemplate\"", html);
            Assert.DoesNotContain("ReadOnly_BtnSelect", html);

            string posted = m_Site.PostBack("Template.aspx", html, "Home$TxtTemplate", "Shop/Item.html");
            // The page echoes both values: the path posted into Home and the unchanged read-only
            // one.
            Assert.Contains("[Shop/Item.html|Default/List.html]", posted);
        }

        [Fact]
        public void ControlsThatCheckAnOperateCode_AreReadOnlyDisabledOrHiddenForOneWithoutIt()
        {
            string html = m_Site.Get("Template.aspx");
            // Each of these controls is checked for one without the operate code: Checked renders
            // read-only without its button, Disabled is disabled, and the H.aspx target is not
            // rendered. Plain carries no such restriction.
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
            // The dialog URL keeps its own query and gains the back control's ID and the dialog's
            // ID.
            Assert.Contains("value=\"Inner.aspx?a=1&BackControlId=Box&floatingDialog=floatingDialogFdd\"", html);
            Assert.Contains("width: 413px; height: 300px;", html);
            Assert.Contains("jQuery(\"#floatingDialogFdd\").floatForm({controlTag:\"#Fdd__LitID\"});", html);
            Assert.Contains("<li class=\"title\">Pay</li>", html);
            // A disabled instance renders a disabled button, and no floatForm call is bound to it.
            Assert.Contains("id='Off__LitID'  class='' value='Off' disabled='disabled'", html);
            Assert.DoesNotContain("floatForm({controlTag:\"#Off__LitID\"})", html);
        }

        [Fact]
        public void CrmSelectControl_OpensThePickerWithItsFieldIds_AndKeepsThePickedValue()
        {
            string html = m_Site.Get("Tabs.aspx");
            // The picker URL carries the IDs of the text box and the hidden key field, plus the
            // default value, with & encoded as &amp; in the markup.
            Assert.Contains("ClientList.aspx?a=1&amp;OpenerText=Client_TxtText&amp;OpenerKey=Client_HdnDataKey&amp;DefaultValue=x", html);

            string posted = m_Site.PostBack("Tabs.aspx", html, "Client$TxtText", "Client B", "Client$HdnDataKey", "9");
            // The echo shows the posted text and key as [text|key].
            Assert.Contains("[Client B|9]", posted);
        }

        [Fact]
        public void FieldControl_LoadsTheFieldsControl_FilledFromTheContentOrTheDefault_AndGivesBackThePostedValue()
        {
            string html = m_Site.Get("Fields.aspx");
            // The first repeater item's boolean field is checked, and the color field shows the
            // content's value.
            Assert.Contains("name=\"RepModel$ctl00$Field$DradeZo2007$ChkBoolean\" checked=\"checked\"", html);
            Assert.Contains("value=\"#112233\"", html);

            // With action=add the fields take their defaults: nothing checked and #000000.
            string added = m_Site.Get("Fields.aspx?action=add");
            Assert.DoesNotContain("checked=", added);
            Assert.Contains("value=\"#000000\"", added);

            // Posts a new color for the second item together with the save button. The echo lists
            // each field's value as read back.
            string posted = m_Site.PostBack("Fields.aspx", html, "RepModel$ctl01$Field$DradeZo2007$PickColor", "#ABCDEF", "BtnSave", "Save");
            Assert.Contains("[Enabled=False][Tint=#ABCDEF]", posted);
        }

        [Fact]
        public void InteractiveMessager_OnBlur_ShowsItsOkMessage_HidesForAFailedValidator_AndKeepsItsHintForAnEmptyOptionalInput()
        {
            string html = m_Site.Get("Messager.aspx");
            Assert.Contains("<span id=\"MsgEmail\" controltomessage=\"TxtEmail\" message=\"Hint\" okmessage=\"OK\" validempty=\"true\">Hint</span>", html);
            // The script tag's src is HTML-encoded, so it is decoded before the script is fetched.
            string script = m_Site.Get(WebUtility.HtmlDecode(Regex.Match(html, "<script src=\"/(WebResource.axd[^\"]+)\"").Groups[1].Value));

            // The messager's script with the page's two elements and a validator of the input.
            string run = script + @"
function element(attributes) { return { value: '', style: {}, getAttribute: function (name) { return attributes[name]; } }; }
var input = { id: 'TxtEmail', value: '' };
var Page_Validators = [{ controltovalidate: 'TxtEmail', evaluationfunction: function () { return input.value.indexOf('@') > 0; } }];
function blur(messager, value) {
    input.value = value;
    onControlFocus(input, messager);
    onControlBlur(input, messager);
    return messager.style.display === 'none' ? '-' : messager.innerHTML;
}
var required = element({ message: 'Hint', okmessage: 'OK', validempty: 'true', controltomessage: 'TxtEmail' });
var optional = element({ message: 'Hint', okmessage: 'OK', validempty: 'false', controltomessage: 'TxtEmail' });
console.log([blur(required, 'a@b.cn'), blur(required, 'ab'), blur(required, ''), blur(optional, '')].join('|'));";
            // A valid address shows okmessage, and an invalid one hides the span. An empty value
            // is hidden where validempty is true, and keeps the Hint where it is false.
            Assert.Equal("OK|-|-|Hint", Node(run));
        }

        /// <summary>
        /// Writes the script to a temp file, runs node on it and returns its trimmed standard
        /// output. The finally block deletes the file even if node fails.
        /// </summary>
        private static string Node(string script)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, script);
            try
            {
                using (Process node = Process.Start(new ProcessStartInfo("node", file) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    string output = node.StandardOutput.ReadToEnd().Trim();
                    node.WaitForExit();
                    return output;
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>XSP4 on a free port, serving a temporary web root with the pages below.</summary>
        public sealed class Site : XspWebRoot
        {
            public Site()
            {
                // The temporary root shares these entries of the site, so the pages run with its
                // controls and settings.
                Link(string.Empty, "bin", "Config", "web.config", "Controls");
                foreach (string page in new[] { "Template", "Dialog", "Tabs", "Fields", "Messager" })
                {
                    // Each page is embedded as "WebControls.<name>.aspx" and copied to the root
                    // under its own name.
                    using (Stream s = typeof(Site).Assembly.GetManifestResourceStream("WebControls." + page + ".aspx"))
                    using (var file = File.Create(Path.Combine(Root, page + ".aspx")))
                    {
                        s.CopyTo(file);
                    }
                }
                // The server is started only after every page has been written.
                Start();
            }
        }
    }
}
