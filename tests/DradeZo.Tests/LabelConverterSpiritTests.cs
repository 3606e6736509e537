/*
 * Exercises the WinForms FormMain of the label converter without showing it. Its private fields
 * are read and set, and its private methods invoked, through reflection. XvfbDisplay starts an X
 * display when none is set. Each test writes a template folder holding one labelled file and one
 * without labels, points the form at it and at a profile (the shipped config/config.xml or a
 * temporary one), then runs DoWork or Backup. It checks the rewritten file, the log or the backup
 * copy before deleting what it created.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LabelConverterSpirit.WinForm;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>Starts Xvfb for the WinForms tests when no display is set, and stops it after them.</summary>
    public sealed class XvfbDisplay : IDisposable
    {
        /// <summary>
        /// Null when DISPLAY was already set, which lets Dispose leave an existing display alone.
        /// </summary>
        private readonly Process _xvfb;

        public XvfbDisplay()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            // With -displayfd 1, Xvfb picks a free display number and writes it to its standard
            // output; that line is read back to set DISPLAY for this process.
            var start = new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1024x768x24 -nolisten tcp")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _xvfb = Process.Start(start);
            Environment.SetEnvironmentVariable("DISPLAY", ":" + _xvfb.StandardOutput.ReadLine().Trim());
        }

        public void Dispose()
        {
            if (_xvfb == null) return;
            _xvfb.Kill();
            _xvfb.WaitForExit();
        }
    }

    /// <summary>LabelConverterSpirit's FormMain, driven through its own conversion, backup and completion code.</summary>
    public class LabelConverterSpiritTests : IClassFixture<XvfbDisplay>
    {
        /// <summary>
        /// Holds an InstallDir tag, a label the shipped profile renames and reparams, one it leaves
        /// alone whose url holds '=' and '&amp;amp;', and a field tag that must stay untouched.
        /// </summary>
        private const string Template =
            "<a href=\"{PE.SiteConfig.InstallDir /}x\">\n" +
            "{PE.Label id=\"ArticleList\" classid=\"3\" titlelen=\"20\" showdate=\"true\" dateformat=\"yyyy-MM-dd\" /}\n" +
            "{PE.Label id=\"SiteNav\" url=\"/list.aspx?id=1&amp;page=2\" cache=\"1\" /}\n" +
            "{PE.Field id=\"ArticleList\" fieldname=\"Title\" classid=\"3\" /}\n";

        private static readonly BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Get<T>(FormMain form, string field)
        {
            return (T)typeof(FormMain).GetField(field, Flags).GetValue(form);
        }

        /// <summary>
        /// Unwraps TargetInvocationException so a failing private method reports its own exception;
        /// rethrowing it this way replaces its stack trace.
        /// </summary>
        private static object Call(FormMain form, string method, params object[] args)
        {
            try
            {
                return typeof(FormMain).GetMethod(method, Flags).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Runs the action while a timer on this thread closes each message box with the caption; tells whether one came.</summary>
        private static bool ClosingBoxes(string caption, Action action)
        {
            // The WinForms Timer ticks on this thread's message loop, so boxes are closed only
            // while action pumps messages, as a modal box does; each tick closes the first open
            // form whose caption matches.
            var seen = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                if (box == null) return;
                seen = true;
                box.Close();
            };
            timer.Start();
            action();
            timer.Stop();
            return seen;
        }

        /// <summary>A form set to a new folder holding index.html (and a file with no labels), and to the given profile.</summary>
        private static FormMain NewForm(string profile, out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "lcs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "index.html"), Template);
            File.WriteAllText(Path.Combine(dir, "sub", "plain.html"), "<p>no labels</p>");
            var form = new FormMain();
            Get<TextBox>(form, "txtDirectory").Text = dir;
            Get<TextBox>(form, "txtProfile").Text = profile;
            // A unique log name per form keeps runs from writing into one another's log.
            typeof(FormMain).GetField("_outputLogName", Flags).SetValue(form, "log_test_" + Guid.NewGuid().ToString("N"));
            return form;
        }

        private static string Run(FormMain form, bool isPreview)
        {
            // DoWork runs synchronously on this thread with four true flags, the preview flag and
            // a progress-reporting BackgroundWorker; afterwards _outputLogPath gives the log's
            // location.
            Call(form, "DoWork", true, true, true, true, isPreview, new BackgroundWorker { WorkerReportsProgress = true });
            return Get<string>(form, "_outputLogPath");
        }

        private static string TempProfile(string xml)
        {
            var profile = Path.Combine(Path.GetTempPath(), "lcs-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(profile, xml);
            return profile;
        }

        private static string ShippedProfile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "config.xml"); }
        }

        [Fact]
        public void ConvertRewritesLabelsByTheShippedProfileAndLogsTheChanges()
        {
            string dir;
            var form = NewForm(ShippedProfile, out dir);
            var log = Run(form, false);

            // Content rule; label renamed with its own params (plain, add) and the common ones (plain, swap, add),
            // then ordered; add skipped where its third is present; a value holding '=' kept; fields untouched.
            Assert.Equal(
                "<a href=\"{PE.SiteConfig.ApplicationPath/}x\">\n" +
                "{PE.Label id=\"ContentList\" nodeid=\"3\" pagesize=\"10\" titlelength=\"20\" dateformat=\"yyyy-MM-dd\" cache=\"0\" /}\n" +
                "{PE.Label id=\"SiteNav\" url=\"/list.aspx?id=1&amp;page=2\" cache=\"1\" /}\n" +
                "{PE.Field id=\"ArticleList\" fieldname=\"Title\" classid=\"3\" /}\n",
                File.ReadAllText(Path.Combine(dir, "index.html")));
            // Only processed files are logged, so plain.html, which has no labels, never appears.
            var text = File.ReadAllText(log);
            Assert.Contains("处理文件：index.html", text);
            Assert.Contains("处理之后：{PE.Label id=\"ContentList\"", text);
            Assert.DoesNotContain("plain.html", text);
            File.Delete(log);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PreviewLogsTheChangesAndLeavesTheTemplates()
        {
            string dir;
            var form = NewForm(ShippedProfile, out dir);
            var log = Run(form, true);

            // In preview the template stays byte for byte as written, while the log still shows
            // the converted label.
            Assert.Equal(Template, File.ReadAllText(Path.Combine(dir, "index.html")));
            Assert.Contains("处理之后：{PE.Label id=\"ContentList\"", File.ReadAllText(log));
            File.Delete(log);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BackupCopiesTheTemplateFolder()
        {
            string dir;
            var form = NewForm(ShippedProfile, out dir);

            // Backup returns true and records the copy's folder in _backupPath; the copy keeps the
            // sub folder.
            Assert.True((bool)Call(form, "Backup"));
            var backup = Get<string>(form, "_backupPath");
            Assert.Equal(Template, File.ReadAllText(Path.Combine(backup, "index.html")));
            Assert.True(File.Exists(Path.Combine(backup, "sub", "plain.html")));
            Directory.Delete(backup, true);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LabelSwapPutsTheThirdMatchInPlaceOfLhs()
        {
            string dir;
            // The label is renamed from SiteNav to Nav. The swap replaces what lhs matches, the
            // url attribute through cache, with what third matches, cache="1", leaving id="Nav"
            // cache="1".
            var profile = TempProfile(
                "<config><labels><label lhs='\"SiteNav\"' rhs='\"Nav\"'>" +
                "<param lhs='\\surl=\"[^\"]*\"\\s+cache=\"\\d\"' third='cache=\"\\d\"' rhs='' action='swap' />" +
                "</label></labels></config>");
            var form = NewForm(profile, out dir);
            Run(form, false);

            Assert.Contains("{PE.Label id=\"Nav\" cache=\"1\" /}", File.ReadAllText(Path.Combine(dir, "index.html")));
            File.Delete(Get<string>(form, "_outputLogPath"));
            File.Delete(profile);
            Directory.Delete(dir, true);
        }
    }
}
