/*
 * Rewrites PE.Label tags and surrounding text in every file under a chosen directory, following
 * rules from an XML profile, on a BackgroundWorker. A run loads the profile's content, common
 * parameter and order rules. For each file it then applies content rules, swaps {PE.Field} and
 * {PE.Label} tags for numbered placeholders, rewrites each label with id-specific rules, common
 * rules and attribute ordering, and restores the tags. Changed files get a log entry; outside
 * preview they are overwritten, optionally after a directory backup. Rule lists, placeholder lists
 * and paths are shared fields that DoWork clears per run and per file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using LabelConverterSpirit.WinForm.Properties;
using Environment = System.Environment;

namespace LabelConverterSpirit.WinForm
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Every profile-derived pattern and the id pattern use these options, so all rule matching
        /// ignores case.
        /// </summary>
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Compiled;

        /// <summary>
        /// Rules from params/param, applied to every label whatever its id; filled once per run.
        /// </summary>
        private readonly IList<SwapInfo> _commonParamRuleList = new List<SwapInfo>();

        /// <summary>
        /// Rules from contents/content, applied to each whole file text before any tag is swapped
        /// out.
        /// </summary>
        private readonly IList<SwapInfo> _contentInfo = new List<SwapInfo>();

        /// <summary>
        /// Attribute names from orders/param in document order; TidyParams puts matching attributes
        /// first in this order.
        /// </summary>
        private readonly IList<string> _paramOrderList = new List<string>();

        /// <summary>
        /// The profile, reloaded at the start of each run so edits to the file between runs take
        /// effect.
        /// </summary>
        private XmlDocument _xdoc = new XmlDocument();

        private BackgroundWorker bgwDoWork;

        private ProgressBar prgDoWork;

        private StatusStrip ssrAction;

        private ToolStripStatusLabel toolStripStatusLabel1;

        private ToolStripStatusLabel statusLbl;

        private GroupBox groupBox1;

        private Button btnSelectProfile;

        private Button btnSelectDirectory;

        private TextBox txtProfile;

        private TextBox txtDirectory;

        private GroupBox groupBox2;

        private Panel panel1;

        private GroupBox groupBox4;

        private Button btnPreview;

        private Button btnConvert;

        private Button btnExit;

        /// <summary>
        /// Rules for the label being processed, set by InitLabelRuleList from the labels/label
        /// element whose lhs equals the label's quoted id; reset for each file.
        /// </summary>
        private ConvertRuleInfo _labelRuleList = new ConvertRuleInfo();

        /// <summary>
        /// Per-file entries for {PE.Field} tags; Lhs holds the tag text and Rhs its placeholder, as
        /// the restore loops in DoWork use them.
        /// </summary>
        private readonly IList<PlaceholderInfo> _fields = new List<PlaceholderInfo>();

        /// <summary>
        /// Per-file entries for {PE.Label} tags; each Lhs is rewritten in place by the conversion
        /// steps and then substituted back for its Rhs placeholder.
        /// </summary>
        private readonly IList<PlaceholderInfo> _labels = new List<PlaceholderInfo>();

        /// <summary>
        /// Cleared when DoWork starts and set when the worker completes; both exit paths skip their
        /// confirmation only while it is set.
        /// </summary>
        private bool _finished;

        /// <summary>
        /// Built from the file time at each button click; names both the log file and the backup
        /// folder of that run.
        /// </summary>
        private string _outputLogName = string.Empty;

        /// <summary>
        /// Stays empty unless some file got a log entry, so the completed handler opens a log only
        /// when one was written.
        /// </summary>
        private string _outputLogPath = string.Empty;

        /// <summary>
        /// Cleared before each conversion and set only by Backup, so the completed handler never
        /// opens a folder from an earlier run.
        /// </summary>
        private string _backupPath = string.Empty;

        private CheckBox chkBackup;

        private CheckBox chkContent;

        private CheckBox chkCommonParams;

        /// <summary>
        /// Set by whichever button started the run; in preview DoWork writes the log but leaves the
        /// files untouched.
        /// </summary>
        private bool _isPreview;

        private CheckBox chkLabel;

        private ToolStripStatusLabel toolStripStatusLabel2;

        private Label lblCaption;

        private GroupBox groupBox5;

        private CheckBox chkTidyParam;

        private GroupBox groupBox3;

        private CheckBox chkShowBackup;

        private CheckBox chkShowLog;

        private CheckBox chkValidData;

        private FolderBrowserDialog fbdTemplate;

        private OpenFileDialog ofdProfile;

        public FormMain()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to txtProfile, which must already
            // exist.
            InitializeControlDeafultValue();

            // Required before ReportProgress may be called; BackgroundWorker throws
            // InvalidOperationException otherwise.
            bgwDoWork.WorkerReportsProgress = true;
            bgwDoWork.DoWork += BgwDoWorkDoWork;
            bgwDoWork.ProgressChanged += BgwDoWorkProgressChanged;
            bgwDoWork.RunWorkerCompleted += BgwDoWorkRunWorkerCompleted;
        }

        /// <summary>
        ///     进行转换工作
        /// </summary>
        private void DoWork(bool isCvtLabels, bool isCvtComPars, bool isCvtContents, bool isTidyParams,
            bool isPreview,
            BackgroundWorker bgw)
        {
            // Every shared list and the previous log path are cleared so a second run in the same
            // session starts from the profile alone and does not reopen an older log.
            _commonParamRuleList.Clear();
            _contentInfo.Clear();
            _finished = false;
            _labelRuleList = new ConvertRuleInfo();
            _paramOrderList.Clear();
            _xdoc = new XmlDocument();
            _labels.Clear();
            _fields.Clear();
            _outputLogPath = string.Empty;

            // The profile-wide rule lists are built once here and reused for all files;
            // label-specific rules are looked up per label later.
            _xdoc.Load(txtProfile.Text);
            InitContentRuleList();
            InitCommonParamList();
            InitParamOrderList();

            // Every file in the tree, whatever its extension, is read as text and may be
            // rewritten.
            var paths = Directory.GetFiles(txtDirectory.Text, "*.*", System.IO.SearchOption.AllDirectories);

            for (var i = 0; i < paths.Length; ++i)
            {
                // Progress uses a 0–1000 scale: with 4 files, i = 0..3 reports 0, 250, 500 and
                // 750; the completed handler sets the final 1000.
                var currentProgress = 1000*i/paths.Length;
                var fileName = Path.GetFileName(paths[i]);
                string content;

                using (var reader = new StreamReader(paths[i]))
                {
                    content = reader.ReadToEnd();
                }

                // Kept to detect a change by length alone, checked after the tags are restored.
                var sourceLength = content.Length;

                var processes = new StringBuilder();
                var logContent = new StringBuilder();

                bgw.ReportProgress(currentProgress, string.Format("检查文件>{0}", fileName));

                // Content rules run on the raw text, so they can also alter PE tags before those
                // are swapped out.
                if (isCvtContents) content = GetContent(content);

                // Fields are swapped first: the label pattern stops at any {PE, so a label
                // wrapping a field matches only once that field is a placeholder, and the field's
                // text stays out of reach of the label rules.
                content = SwapField(content);
                content = SwapLabel(content);

                for (var j = 0; j < _labels.Count; ++j)
                {
                    // The original tag text is kept for the comparison and the log below.
                    var name = _labels[j].Lhs;
                    // Loads this label's rules into _labelRuleList; for an id absent from the
                    // profile the previous rules remain, and ConvertLabels repeats the existence
                    // check before using them.
                    InitLabelRuleList(name);

                    // Common rules run before label-specific rules, and tidying runs last so it
                    // orders the attributes those rules produced.
                    if (isCvtComPars)
                    {
                        bgw.ReportProgress(currentProgress, "转换符合配置中的公共参数");
                        ConvertCommonParams(j);
                    }

                    if (isCvtLabels)
                    {
                        bgw.ReportProgress(currentProgress, "转换符合配置中的标签参数");
                        ConvertLabels(j);
                    }

                    if (isTidyParams)
                    {
                        bgw.ReportProgress(currentProgress, "对标签参数进行整理");
                        TidyParams(j);
                    }

                    // Compared ignoring case, so a change that only alters letter case is not
                    // recorded.
                    if (string.Compare(name, _labels[j].Lhs, true) != 0)
                    {
                        processes.AppendFormat("原始标签：{0}{1}", name, Environment.NewLine);
                        processes.AppendFormat("处理之后：{0}{1}", _labels[j].Lhs, Environment.NewLine);
                        processes.Append(Environment.NewLine);
                    }
                }

                // Labels are restored before fields because a restored label may still contain
                // field placeholders, which the next loop then resolves.
                foreach (var placeholder in _labels)
                {
                    content = content.Replace(placeholder.Rhs, placeholder.Lhs);
                }
                foreach (var placeholder in _fields)
                {
                    content = content.Replace(placeholder.Rhs, placeholder.Lhs);
                }

                // processes only passes 10 characters once a label change has been appended, so a
                // file is logged and written when its length changed or some label changed; a
                // content change of equal length with no label change is skipped.
                if (sourceLength != content.Length || processes.Length > 10)
                {
                    bgw.ReportProgress(currentProgress, string.Format("记录日志>{0}", fileName));
                    // Output Log
                    var rootDir = Path.Combine(Directory.GetCurrentDirectory(), "log");
                    if (!Directory.Exists(rootDir))
                        Directory.CreateDirectory(rootDir);

                    // All files of one run append to the same log file, named by _outputLogName.
                    _outputLogPath = Path.Combine(rootDir, _outputLogName + ".txt");

                    // Opened in append mode with the system default encoding, while the converted
                    // files are written as UTF-8 by WriteFile.
                    using (var writer = new StreamWriter(_outputLogPath, true, Encoding.Default))
                    {
                        logContent.Append(Environment.NewLine);
                        logContent.Append(Environment.NewLine);
                        logContent.AppendFormat("处理文件：{0}{1}", fileName, Environment.NewLine);
                        logContent.Append(processes);
                        writer.Write(logContent.ToString());
                    }

                    if (!isPreview)
                        WriteFile(paths[i], content);
                }

                logContent.Remove(0, logContent.Length);
                processes.Remove(0, processes.Length);

                // Per-file rules and placeholders are dropped so nothing from this file carries
                // into the next.
                _labelRuleList = new ConvertRuleInfo();
                _fields.Clear();
                _labels.Clear();
            }
        }

        private bool Backup()
        {
            // The backup folder sits under the working directory and shares the run's log name,
            // giving Backup/Backup_log_ followed by the file time.
            _backupPath = Path.Combine(Directory.GetCurrentDirectory()
                                       , string.Format("Backup//Backup_{0}", _outputLogName));

            if (!Directory.Exists(_backupPath))
                Directory.CreateDirectory(_backupPath);

            var computer = new Computer();
            try
            {
                // AllDialogs shows the shell's progress and conflict dialogs; cancelling one
                // throws, which the catch turns into false so the caller can ask whether to
                // continue.
                computer.FileSystem.CopyDirectory(txtDirectory.Text, _backupPath, UIOption.AllDialogs,
                                                  UICancelOption.ThrowException);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Overwrites the file with the content as UTF-8, which Encoding.UTF8 writes with a
        /// byte-order mark, creating the folder if needed; returns the content on success or null
        /// after showing the error.
        /// </summary>
        public static string WriteFile(string file, string fileContent)
        {
            var fileinfo = new FileInfo(file);

            if (!Directory.Exists(fileinfo.DirectoryName))
            {
                if (fileinfo.DirectoryName != null) Directory.CreateDirectory(fileinfo.DirectoryName);
            }

            // FileMode.Create truncates an existing file, so the old text is gone once this line
            // runs.
            var fs = new FileStream(file, FileMode.Create, FileAccess.Write);
            var sw = new StreamWriter(fs, Encoding.UTF8);

            try
            {
                sw.Write(fileContent);

                return fileContent;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "错误信息", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            }
            finally
            {
                // Both streams are flushed and closed on success and failure alike; the value
                // returned in try is held until this block ends.
                sw.Flush();
                fs.Flush();
                sw.Close();
                fs.Close();
            }

            return null;
        }

        /// <summary>
        ///     整理参数顺序
        /// </summary>
        /// <param name="j"></param>
        private void TidyParams(int j)
        {
            var sb = new StringBuilder();
            // Captures name="value" pairs preceded by whitespace; the value may not contain '"'.
            var regExp = new Regex("\\s([^=\"]*)=\"([^\"]*)\"");
            var list = new List<string>();

            // Matches come from the label's current text, after any rule conversions.
            var matches = regExp.Matches(_labels[j].Lhs);

            // The tag is rebuilt only from the captured pairs, so text outside name="value" pairs
            // is not carried over and the opening becomes {PE.Label.
            sb.Append("{PE.Label ");

            foreach (Match match in matches)
            {
                list.Add(match.Value.Trim());
            }

            // With order [a, id], {PE.Label id="A" b="2" a="1" /} yields a="1", then id="A", then
            // the leftover b="2": {PE.Label a="1" id="A" b="2" /}.
            foreach (var str in _paramOrderList)
            {
                foreach (Match match in matches)
                {
                    // Names are compared case-sensitively after trimming; a name listed twice in
                    // the order appends its attribute twice.
                    if (string.Compare(str, match.Groups[1].Value.Trim()) != 0) continue;

                    sb.Append(match.Value.Trim() + " ");
                    list.Remove(match.Value.Trim());
                }
            }

            // Attributes not named in the order list follow in their original order.
            foreach (var temp in list)
            {
                sb.Append(temp + " ");
            }

            sb.Append("/}");

            _labels[j].Lhs = sb.ToString();
        }

        /// <summary>
        ///     Convert Common Params
        /// </summary>
        /// <param name="j"></param>
        private void ConvertCommonParams(int j)
        {
            // Rules apply in profile order, each to the output of the one before; Rhs is a .NET
            // replacement pattern, so $1 and similar refer to groups of lhs.
            foreach (var info in _commonParamRuleList)
            {
                var act = info.Act;
                // GetAttributeValue returns empty rather than null for a missing action, so any
                // action other than add or swap reaches the plain replace after the switch.
                if (act != null)
                    switch (act)
                    {
                        // add: only when the label has no match for the space-prefixed third
                        // pattern is each lhs match replaced by the space-prefixed rhs; with no
                        // third attribute that pattern is a single space, which matches any label
                        // containing a space.
                        case "add":
                            if (!info.Oth.IsMatch(_labels[j].Lhs))
                            {
                                _labels[j].Lhs = info.Lhs.Replace(_labels[j].Lhs, info.Rhs);
                            }
                            // continue skips the plain replace below the switch.
                            continue;
                        // swap: lhs matches are first replaced by the first text the third pattern
                        // finds in the label, or by nothing if it finds none, then whatever still
                        // matches lhs is replaced by rhs.
                        case "swap":
                            if (info.Lhs.IsMatch(_labels[j].Lhs))
                            {
                                _labels[j].Lhs = info.Lhs.Replace(_labels[j].Lhs, info.Oth.Match(_labels[j].Lhs).Value);
                            }

                            _labels[j].Lhs = info.Lhs.Replace(_labels[j].Lhs, info.Rhs);
                            continue;
                    }

                _labels[j].Lhs = info.Lhs.Replace(_labels[j].Lhs, info.Rhs);
            }
        }

        /// <summary>
        ///     Convert Label
        /// </summary>
        /// <param name="j"></param>
        private void ConvertLabels(int j)
        {
            // The id group keeps its double quotes, such as "news" for id="news", and that quoted
            // text is what labels/label/@lhs must equal.
            var idRegExp = new Regex(@"{PE\.Label\s*id=(""[^""]*"")", Options);

            var id = idRegExp.Match(_labels[j].Lhs).Groups[1].Value;

            // Labels whose id has no rule element are left unchanged.
            if (!IsLabelExists(id)) return;

            // The label element's lhs is used as a regex and its rhs as the replacement with no
            // leading space, so lhs and rhs of "news" and "article", quotes included, turn
            // id="news" into id="article".
            _labels[j].Lhs = _labelRuleList.Name.Lhs.Replace(_labels[j].Lhs, _labelRuleList.Name.Rhs);
            foreach (var name in _labelRuleList.Params)
            {
                var act = name.Act;
                if (act != null)
                    switch (act)
                    {
                        // add here tests the param's own lhs, not third: if the label lacks it,
                        // the space-prefixed rhs is inserted right after the id attribute, found
                        // again after the rename above.
                        case "add":
                            if (!name.Lhs.IsMatch(_labels[j].Lhs))
                            {
                                var regex = new Regex(@"{PE\.Label\s*id=(""[^""]*"")", Options);
                                // The whole {PE.Label id="..." prefix is replaced by itself plus
                                // rhs, so {PE.Label id="article" becomes {PE.Label id="article"
                                // size="10" for rhs size="10".
                                _labels[j].Lhs = _labels[j].Lhs.Replace(regex.Match(_labels[j].Lhs).Value,
                                                                        regex.Match(_labels[j].Lhs).Value + name.Rhs);
                            }
                            continue;
                        // swap works as in ConvertCommonParams, with the third pattern taken from
                        // this param element.
                        case "swap":
                            if (name.Lhs.IsMatch(_labels[j].Lhs))
                            {
                                _labels[j].Lhs = name.Lhs.Replace(_labels[j].Lhs, name.Oth.Match(_labels[j].Lhs).Value);
                            }

                            _labels[j].Lhs = name.Lhs.Replace(_labels[j].Lhs, name.Rhs);
                            continue;
                    }

                _labels[j].Lhs = name.Lhs.Replace(_labels[j].Lhs, name.Rhs);
            }
        }

        /// <summary>
        ///     Swap Label
        /// </summary>
        /// <param name="content"></param>
        private string SwapLabel(string content)
        {
            // Lazily matches from {PE.Label to the first /}, refusing any character followed by
            // {PE or xsl:value-of, so one match never runs into another PE tag or an XSLT
            // value-of.
            var pattern =
                new Regex(@"{PE\.Label([\s\S](?!{PE)(?!xsl:value-of))*?\/}", Options);

            // The matcher keeps scanning the string it started on, so each match.Index is a
            // position in that text and numbers stay unique while content changes.
            for (var match = pattern.Match(content); match.Success; match = match.NextMatch())
            {
                // The trailing $$$ keeps $$$LABEL1$$$ from matching inside $$$LABEL12$$$ during
                // restore.
                _labels.Add(new PlaceholderInfo(match.Value, "$$$LABEL" + match.Index + "$$$"));

                // string.Replace swaps every identical copy at once, so identical tags share the
                // first placeholder; a later duplicate's placeholder never appears in content and
                // restoring it changes nothing.
                content = content.Replace(match.Value, "$$$LABEL" + match.Index + "$$$");
            }

            return content;
        }

        /// <summary>
        ///     Swap Field
        /// </summary>
        /// <param name="content"></param>
        private string SwapField(string content)
        {
            // Same scheme as SwapLabel with a FIELD prefix; a field tag may not contain {PE.
            var pattern = new Regex(@"{PE\.Field([\s\S](?!{PE))*?\/}", Options);

            for (var match = pattern.Match(content); match.Success; match = match.NextMatch())
            {
                _fields.Add(new PlaceholderInfo(match.Value, "$$$FIELD" + match.Index + "$$$"));

                content = content.Replace(match.Value, "$$$FIELD" + match.Index + "$$$");
            }

            return content;
        }

        /// <summary>
        ///     替换公共部分内容
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string GetContent(string content)
        {
            // Each content rule's lhs is a regex run over the whole file text, in profile order.
            foreach (var info in _contentInfo)
            {
                if (string.IsNullOrEmpty(info.Rhs))
                {
                    info.Rhs = string.Empty;
                }
                content = info.Lhs.Replace(content, info.Rhs);
            }

            return content;
        }

        private void InitParamOrderList()
        {
            if (_xdoc.DocumentElement != null)
            {
                // Paths are relative to the root element, whatever its name.
                var nodeList = _xdoc.DocumentElement.SelectNodes("orders/param");

                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        _paramOrderList.Add(GetAttributeValue(node, "name"));
                    }
                }
            }
        }

        /// <summary>
        ///     Initialize Common Param List
        /// </summary>
        private void InitCommonParamList()
        {
            if (_xdoc.DocumentElement != null)
            {
                var xmlNodeList = _xdoc.DocumentElement.SelectNodes("params/param");

                if (xmlNodeList != null)
                {
                    foreach (XmlNode item in xmlNodeList)
                    {
                        var info = new SwapInfo();
                        // A missing lhs gives an empty pattern, which matches at every position.
                        info.Lhs = new Regex(GetAttributeValue(item, "lhs"), Options);
                        // rhs and third get a leading space so inserted or matched attributes stay
                        // separated from the text before them.
                        info.Rhs = " " + GetAttributeValue(item, "rhs");
                        info.Act = GetAttributeValue(item, "action");
                        info.Oth = new Regex(" " + GetAttributeValue(item, "third"), Options);

                        _commonParamRuleList.Add(info);
                    }
                }
            }
        }

        private void InitLabelRuleList(string name)
        {
            var idRegExp = new Regex(@"{PE\.Label\s*id=(""[^""]*"")", Options);

            var id = idRegExp.Match(name).Groups[1].Value;

            // Returning here leaves _labelRuleList as it was, holding the previous label's rules
            // or the empty ones set for the file.
            if (!IsLabelExists(id)) return;

            if (_xdoc.DocumentElement == null) return;

            // ToXPathLiteral quotes the id for XPath; when several label elements share that lhs,
            // the first in document order is used.
            var item = _xdoc.DocumentElement.SelectSingleNode("labels/label[@lhs=" + ToXPathLiteral(id) + "]");

            var info = new SwapInfo();
            info.Lhs = new Regex(GetAttributeValue(item, "lhs"), Options);
            info.Rhs = GetAttributeValue(item, "rhs");

            var nodeList = item.SelectNodes("param");
            var list = new List<SwapInfo>();

            if (nodeList != null)
            {
                foreach (XmlNode node in nodeList)
                {
                    var param = new SwapInfo();
                    param.Lhs = new Regex(GetAttributeValue(node, "lhs"), Options);
                    param.Rhs = " " + GetAttributeValue(node, "rhs");
                    param.Act = GetAttributeValue(node, "action");
                    param.Oth = new Regex(" " + GetAttributeValue(node, "third"), Options);

                    list.Add(param);
                }
            }

            // Name and Params are replaced together so both describe the same label element.
            _labelRuleList.Params = list;
            _labelRuleList.Name = info;
        }

        /// <summary>
        ///     Initialize Content Rule List
        /// </summary>
        private void InitContentRuleList()
        {
            if (_xdoc.DocumentElement != null)
            {
                var xmlNodeList = _xdoc.DocumentElement.SelectNodes("contents/content");

                if (xmlNodeList != null)
                {
                    foreach (XmlNode item in xmlNodeList)
                    {
                        var info = new SwapInfo();
                        info.Lhs = new Regex(GetAttributeValue(item, "lhs"), Options);
                        // Unlike param rules, content rhs gets no leading space, and a missing rhs
                        // deletes each match.
                        info.Rhs = GetAttributeValue(item, "rhs");

                        _contentInfo.Add(info);
                    }
                }
            }
        }

        private bool IsLabelExists(string label)
        {
            if (_xdoc.DocumentElement != null)
            {
                var item = _xdoc.DocumentElement.SelectSingleNode("labels/label[@lhs=" + ToXPathLiteral(label) + "]");

                return item != null;
            }
            return false;
        }

        private static string ToXPathLiteral(string value)
        {
            // XPath 1.0 literals have no escape, so the value is wrapped in whichever quote it
            // lacks or split around apostrophes with concat: a'b"c becomes concat('a',"'",'b"c').
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        private static string GetAttributeValue(XmlNode node, string attribute)
        {
            // Missing nodes or attributes yield empty strings, so callers never receive null from
            // here.
            if (node == null || node.Attributes[attribute] == null)
            {
                return string.Empty;
            }
            return node.Attributes[attribute].Value;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            _isPreview = true;
            if (ValidControls())
            {
                // ToFileTime gives a number that differs between clicks, naming this run's log.
                _outputLogName = "log_" + DateTime.Now.ToFileTime();
                // Inputs are locked before the worker starts; RunWorkerAsync throws if a run is
                // still busy.
                ChangeControlState(false);
                bgwDoWork.RunWorkerAsync();
            }
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            _isPreview = false;
            if (!ValidControls())
                return;

            _outputLogName = "log_" + DateTime.Now.ToFileTime();
            _backupPath = string.Empty;
            // Backup runs synchronously on the UI thread and finishes before the worker touches
            // any file.
            if (chkBackup.Checked)
            {
                if (Backup())
                {
                    MessageBox.Show("备份成功！", "成功信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // A failed or cancelled backup stops the run unless the user chooses Yes.
                    if (
                        MessageBox.Show("备份失败！是否继续转换？", "失败信息", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) !=
                        DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            ChangeControlState(false);
            bgwDoWork.RunWorkerAsync();
        }

        private void ChangeControlState(bool b)
        {
            // false disables group boxes 1, 3 and 4 and both run buttons for the duration of a
            // run; true enables the same five controls.
            if (b == false)
            {
                groupBox1.Enabled = false;
                groupBox3.Enabled = false;
                groupBox4.Enabled = false;
                btnConvert.Enabled = false;
                btnPreview.Enabled = false;
            }
            else
            {
                groupBox1.Enabled = true;
                groupBox3.Enabled = true;
                groupBox4.Enabled = true;
                btnConvert.Enabled = true;
                btnPreview.Enabled = true;
            }
        }

        private void InitializeControlDeafultValue()
        {
            // The full path: Mono's MONO_IOMAP maps the backslash only in a full path.
            if (File.Exists(Path.Combine(Directory.GetCurrentDirectory(), @"config\config.xml")))
            {
                // The profile box is prefilled only when config\config.xml exists under the
                // working directory.
                txtProfile.Text = Path.Combine(Directory.GetCurrentDirectory(), @"config\config.xml");
            }
        }

        /// <summary>
        ///     效验控件中的值是否合法
        /// </summary>
        private bool ValidControls()
        {
            // Checks run in order and stop at the first failure, showing a single message.
            if (string.IsNullOrEmpty(txtProfile.Text))
            {
                ShowErrMsgBox("转换配置文件不能为空！", "转换配置文件为空");
                return false;
            }

            if (File.Exists(txtProfile.Text) == false)
            {
                ShowErrMsgBox("转换配置文件路径无效！", "转换配置文件无效");
                return false;
            }

            // IsProfileValid only tests that the file parses as XML; the rule elements themselves
            // are not checked.
            if (IsProfileValid(txtProfile.Text) == false)
            {
                ShowErrMsgBox("转换配置文件无效，不符合规范！", "配置文件错误");
                return false;
            }

            if (string.IsNullOrEmpty(txtDirectory.Text))
            {
                ShowErrMsgBox("模板目录不能为空！", "模板目录为空");
                return false;
            }

            if (Directory.Exists(txtDirectory.Text) == false)
            {
                ShowErrMsgBox("模板目录无效！", "模板目录无效");
                return false;
            }

            return true;
        }

        private static bool IsProfileValid(string path)
        {
            try
            {
                // Any exception while loading, from I/O or malformed XML, counts as invalid.
                var xdoc = new XmlDocument();
                xdoc.Load(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void ShowErrMsgBox(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void btnSelectDirectory_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked, so after Cancel the box receives whatever path the
            // dialog already held.
            fbdTemplate.ShowDialog();

            txtDirectory.Text = fbdTemplate.SelectedPath;
        }

        private void btnSelectProfile_Click(object sender, EventArgs e)
        {
            // As with the folder dialog, Cancel leaves FileName as it was and that value is copied
            // into the box.
            ofdProfile.ShowDialog();

            txtProfile.Text = ofdProfile.FileName;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Unhooked so Application.Exit does not raise the closing prompt a second time; hooked
            // again below if the user stays.
            FormClosing -= FormMain_FormClosing;

            // _finished is only true after a run has completed, so before any run the confirmation
            // is shown as well.
            if (_finished)
            {
                Application.Exit();
                return;
            }

            if (MessageBox.Show("还没有完成转换工作，确认退出吗？", "确认退出", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Application.Exit();
                return;
            }

            FormClosing += FormMain_FormClosing;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the main form ends the program; Application.Exit here would raise this event again.
            if (_finished)
            {
                return;
            }

            if (
                MessageBox.Show("还没有完成转换工作，确认退出吗？", "确认退出", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                // Answering No cancels the close.
                e.Cancel = true;
            }
        }

        private void BgwDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _finished = true;
            // Fills the bar to 1000, the top of the scale DoWork reports on.
            prgDoWork.Value = 1000;
            statusLbl.Text = "已完成转换工作";
            ChangeControlState(true);

            if (chkShowLog.Checked && !string.IsNullOrEmpty(_outputLogPath))
            {
                // Opens the log with its associated program; _outputLogPath is empty when no file
                // was logged.
                Process.Start(_outputLogPath);
            }

            // The backup folder opens only after a real conversion that made a backup.
            if (chkShowBackup.Checked && _isPreview == false && !string.IsNullOrEmpty(_backupPath))
            {
                Process.Start(_backupPath);
            }
        }

        private void BgwDoWorkProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every ReportProgress call in DoWork passes a status string; ProgressPercentage here
            // is on the 0–1000 scale and is clamped at 1000.
            statusLbl.Text = e.UserState.ToString();

            prgDoWork.Value = e.ProgressPercentage > 1000 ? 1000 : e.ProgressPercentage;
        }

        private void BgwDoWorkDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the check box states and _isPreview are read here and
            // passed into DoWork.
            DoWork(chkLabel.Checked, chkCommonParams.Checked, chkContent.Checked, chkTidyParam.Checked, _isPreview,
                   (BackgroundWorker) sender);
        }
    }
}
