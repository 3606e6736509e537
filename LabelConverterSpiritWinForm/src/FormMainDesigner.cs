/*
 * Lays out the main form's controls, sets the progress bar's 0..1000 range that the worker reports
 * against, and wires the button clicks and the closing prompt to their handlers.
 */
namespace LabelConverterSpirit.WinForm
{
    partial class FormMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only when disposing is true; the base call
            // below runs in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.bgwDoWork = new System.ComponentModel.BackgroundWorker();
            this.prgDoWork = new System.Windows.Forms.ProgressBar();
            this.ssrAction = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectProfile = new System.Windows.Forms.Button();
            this.btnSelectDirectory = new System.Windows.Forms.Button();
            this.txtProfile = new System.Windows.Forms.TextBox();
            this.txtDirectory = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkTidyParam = new System.Windows.Forms.CheckBox();
            this.chkContent = new System.Windows.Forms.CheckBox();
            this.chkCommonParams = new System.Windows.Forms.CheckBox();
            this.chkLabel = new System.Windows.Forms.CheckBox();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnConvert = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkShowBackup = new System.Windows.Forms.CheckBox();
            this.chkShowLog = new System.Windows.Forms.CheckBox();
            this.chkValidData = new System.Windows.Forms.CheckBox();
            this.fbdTemplate = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdProfile = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCaption = new System.Windows.Forms.Label();
            this.ssrAction.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // prgDoWork
            // 
            this.prgDoWork.Location = new System.Drawing.Point(22, 22);
            this.prgDoWork.Maximum = 1000;
            this.prgDoWork.Name = "prgDoWork";
            this.prgDoWork.Size = new System.Drawing.Size(562, 20);
            this.prgDoWork.Step = 1;
            this.prgDoWork.TabIndex = 1;
            // 
            // ssrAction
            // 
            this.ssrAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.statusLbl,
            this.toolStripStatusLabel2});
            this.ssrAction.Location = new System.Drawing.Point(0, 376);
            this.ssrAction.Name = "ssrAction";
            this.ssrAction.Size = new System.Drawing.Size(631, 22);
            this.ssrAction.TabIndex = 2;
            this.ssrAction.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Image = global::LabelConverterSpirit.WinForm.Properties.Resources._49;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(59, 17);
            this.toolStripStatusLabel1.Text = "状态：";
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = false;
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(432, 17);
            this.statusLbl.Text = "无动作";
            this.statusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(127, 17);
            this.toolStripStatusLabel2.Text = "动易模板标签转换精灵";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectProfile);
            this.groupBox1.Controls.Add(this.btnSelectDirectory);
            this.groupBox1.Controls.Add(this.txtProfile);
            this.groupBox1.Controls.Add(this.txtDirectory);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(606, 79);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "目录配置";
            // 
            // btnSelectProfile
            // 
            this.btnSelectProfile.Image = global::LabelConverterSpirit.WinForm.Properties.Resources.folder1;
            this.btnSelectProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectProfile.Location = new System.Drawing.Point(497, 44);
            this.btnSelectProfile.Name = "btnSelectProfile";
            this.btnSelectProfile.Size = new System.Drawing.Size(90, 24);
            this.btnSelectProfile.TabIndex = 3;
            this.btnSelectProfile.Text = "选择配置";
            this.btnSelectProfile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectProfile.UseVisualStyleBackColor = true;
            this.btnSelectProfile.Click += new System.EventHandler(this.btnSelectProfile_Click);
            // 
            // btnSelectDirectory
            // 
            this.btnSelectDirectory.Image = global::LabelConverterSpirit.WinForm.Properties.Resources.folder;
            this.btnSelectDirectory.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectDirectory.Location = new System.Drawing.Point(497, 18);
            this.btnSelectDirectory.Name = "btnSelectDirectory";
            this.btnSelectDirectory.Size = new System.Drawing.Size(90, 24);
            this.btnSelectDirectory.TabIndex = 2;
            this.btnSelectDirectory.Text = "选择目录";
            this.btnSelectDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectDirectory.UseVisualStyleBackColor = true;
            this.btnSelectDirectory.Click += new System.EventHandler(this.btnSelectDirectory_Click);
            // 
            // txtProfile
            // 
            this.txtProfile.Location = new System.Drawing.Point(22, 45);
            this.txtProfile.Name = "txtProfile";
            this.txtProfile.Size = new System.Drawing.Size(456, 23);
            this.txtProfile.TabIndex = 1;
            // 
            // txtDirectory
            // 
            this.txtDirectory.Location = new System.Drawing.Point(22, 19);
            this.txtDirectory.Name = "txtDirectory";
            this.txtDirectory.Size = new System.Drawing.Size(456, 23);
            this.txtDirectory.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.prgDoWork);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(12, 219);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(606, 57);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "转换进度";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkTidyParam);
            this.groupBox4.Controls.Add(this.chkContent);
            this.groupBox4.Controls.Add(this.chkCommonParams);
            this.groupBox4.Controls.Add(this.chkLabel);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(12, 161);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(606, 52);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "转换选项";
            // 
            // chkTidyParam
            // 
            this.chkTidyParam.AutoSize = true;
            this.chkTidyParam.Checked = true;
            this.chkTidyParam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTidyParam.Location = new System.Drawing.Point(488, 22);
            this.chkTidyParam.Name = "chkTidyParam";
            this.chkTidyParam.Size = new System.Drawing.Size(99, 21);
            this.chkTidyParam.TabIndex = 3;
            this.chkTidyParam.Text = "标签参数整理";
            this.chkTidyParam.UseVisualStyleBackColor = true;
            // 
            // chkContent
            // 
            this.chkContent.AutoSize = true;
            this.chkContent.Checked = true;
            this.chkContent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContent.Location = new System.Drawing.Point(327, 22);
            this.chkContent.Name = "chkContent";
            this.chkContent.Size = new System.Drawing.Size(147, 21);
            this.chkContent.TabIndex = 2;
            this.chkContent.Text = "转换配置中的公共内容";
            this.chkContent.UseVisualStyleBackColor = true;
            // 
            // chkCommonParams
            // 
            this.chkCommonParams.AutoSize = true;
            this.chkCommonParams.Checked = true;
            this.chkCommonParams.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCommonParams.Location = new System.Drawing.Point(180, 22);
            this.chkCommonParams.Name = "chkCommonParams";
            this.chkCommonParams.Size = new System.Drawing.Size(135, 21);
            this.chkCommonParams.TabIndex = 1;
            this.chkCommonParams.Text = "转换配置中公共参数";
            this.chkCommonParams.UseVisualStyleBackColor = true;
            // 
            // chkLabel
            // 
            this.chkLabel.AutoSize = true;
            this.chkLabel.Checked = true;
            this.chkLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLabel.Location = new System.Drawing.Point(22, 22);
            this.chkLabel.Name = "chkLabel";
            this.chkLabel.Size = new System.Drawing.Size(147, 21);
            this.chkLabel.TabIndex = 0;
            this.chkLabel.Text = "转换模板中调用的标签";
            this.chkLabel.UseVisualStyleBackColor = true;
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Checked = true;
            this.chkBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackup.Location = new System.Drawing.Point(22, 23);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(87, 21);
            this.chkBackup.TabIndex = 3;
            this.chkBackup.Text = "转换前备份";
            this.chkBackup.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnExit);
            this.groupBox5.Controls.Add(this.btnPreview);
            this.groupBox5.Controls.Add(this.btnConvert);
            this.groupBox5.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox5.Location = new System.Drawing.Point(280, 282);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(338, 80);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "转换操作";
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Image = global::LabelConverterSpirit.WinForm.Properties.Resources.cross;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(230, 23);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(86, 45);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "退出";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPreview.Image = global::LabelConverterSpirit.WinForm.Properties.Resources.arrow_refresh;
            this.btnPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPreview.Location = new System.Drawing.Point(126, 23);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(86, 45);
            this.btnPreview.TabIndex = 8;
            this.btnPreview.Text = "预览";
            this.btnPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConvert.Image = global::LabelConverterSpirit.WinForm.Properties.Resources.accept;
            this.btnConvert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConvert.Location = new System.Drawing.Point(22, 23);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(86, 45);
            this.btnConvert.TabIndex = 9;
            this.btnConvert.Text = "转换";
            this.btnConvert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkShowBackup);
            this.groupBox3.Controls.Add(this.chkShowLog);
            this.groupBox3.Controls.Add(this.chkValidData);
            this.groupBox3.Controls.Add(this.chkBackup);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(12, 282);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(249, 80);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "其他选项";
            // 
            // chkShowBackup
            // 
            this.chkShowBackup.AutoSize = true;
            this.chkShowBackup.Checked = true;
            this.chkShowBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowBackup.Location = new System.Drawing.Point(132, 47);
            this.chkShowBackup.Name = "chkShowBackup";
            this.chkShowBackup.Size = new System.Drawing.Size(99, 21);
            this.chkShowBackup.TabIndex = 6;
            this.chkShowBackup.Text = "显示备份目录";
            this.chkShowBackup.UseVisualStyleBackColor = true;
            // 
            // chkShowLog
            // 
            this.chkShowLog.AutoSize = true;
            this.chkShowLog.Checked = true;
            this.chkShowLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowLog.Location = new System.Drawing.Point(132, 23);
            this.chkShowLog.Name = "chkShowLog";
            this.chkShowLog.Size = new System.Drawing.Size(99, 21);
            this.chkShowLog.TabIndex = 5;
            this.chkShowLog.Text = "显示转换日志";
            this.chkShowLog.UseVisualStyleBackColor = true;
            // 
            // chkValidData
            // 
            this.chkValidData.AutoSize = true;
            this.chkValidData.Checked = true;
            this.chkValidData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkValidData.Location = new System.Drawing.Point(22, 47);
            this.chkValidData.Name = "chkValidData";
            this.chkValidData.Size = new System.Drawing.Size(87, 21);
            this.chkValidData.TabIndex = 4;
            this.chkValidData.Text = "转换前效验";
            this.chkValidData.UseVisualStyleBackColor = true;
            // 
            // fbdTemplate
            // 
            this.fbdTemplate.Description = "选择模板方案所在目录";
            this.fbdTemplate.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.fbdTemplate.Tag = "模板目录";
            // 
            // ofdProfile
            // 
            this.ofdProfile.FileName = "Config.xml";
            this.ofdProfile.Filter = "转换配置文件|*.xml;*.config";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = global::LabelConverterSpirit.WinForm.Properties.Resources.topPanel_BackgroundImage;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Controls.Add(this.lblCaption);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.panel1.Size = new System.Drawing.Size(631, 68);
            this.panel1.TabIndex = 6;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption.Font = new System.Drawing.Font("Microsoft YaHei", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCaption.Location = new System.Drawing.Point(20, 21);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCaption.Size = new System.Drawing.Size(172, 27);
            this.lblCaption.TabIndex = 1;
            this.lblCaption.Text = "模板标签转换精灵";
            this.lblCaption.UseMnemonic = false;
            // 
            // FormMain
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(631, 398);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ssrAction);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(647, 436);
            this.MinimumSize = new System.Drawing.Size(647, 436);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "动易模板标签转换精灵V1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.ssrAction.ResumeLayout(false);
            this.ssrAction.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
