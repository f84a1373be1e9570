using System;
using System.Collections.Generic;

namespace AutoAndroid
{
    partial class AutoAndroid
    {
        /// <summary>
        /// Resolved against the current working directory when the type initialises. Removing
        /// "adb.exe" leaves that directory with a trailing separator.
        /// </summary>
        private static string programmPath = Path.GetFullPath("adb.exe").Replace("adb.exe", "");
        internal static string programmName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) + ".exe";
        private static string adbpath = Path.GetFullPath("adb.exe");
        private static string scriptpath = Path.GetFullPath("scripts/");
        private static string resoursepath = Path.GetFullPath("res/");
        private static string temppath = Path.GetFullPath("Temp/");
        /// <summary>
        /// One log file per run, named from the start time. Spaces become underscores, and colons
        /// and slashes become dots, since colons are not allowed in Windows file names and a slash
        /// in the date would make a folder.
        /// </summary>
        private static string logpath = Path.GetFullPath("logs/log" + DateTime.Now.ToString().Replace(" ","_").Replace(":",".").Replace("/", ".") + ".txt");
        private static string resultpath = Path.GetFullPath("logs/results" + DateTime.Now.ToString().Replace(" ", "_").Replace(":", ".").Replace("/", ".") + ".txt");
        System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoAndroid));
            this.DeviceBox = new System.Windows.Forms.Panel();
            this.UpadateButton = new System.Windows.Forms.Button();
            this.SecondTab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.logoutBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.logFilterBox = new System.Windows.Forms.ComboBox();
            this.logFilterButton = new System.Windows.Forms.Button();
            this.ResultPage = new System.Windows.Forms.TabPage();
            this.ResultTab = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ResBox1 = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.ResBox2 = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ResBox3 = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.ResBox4 = new System.Windows.Forms.TextBox();
            this.InfoPage = new System.Windows.Forms.TabPage();
            this.InfoBox = new System.Windows.Forms.TextBox();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.ScriptPage = new System.Windows.Forms.TabPage();
            this.ScriptListBox = new System.Windows.Forms.ComboBox();
            this.StopScriptButton = new System.Windows.Forms.Button();
            this.StartScriptButton = new System.Windows.Forms.Button();
            this.AllDeviceScriptBox = new System.Windows.Forms.CheckBox();
            this.SettingsPage = new System.Windows.Forms.TabPage();
            this.SmartInputBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.LogUpdater = new System.Windows.Forms.Timer(this.components);
            this.DeviceUpdater = new System.Windows.Forms.Timer(this.components);
            this.DeviceBox.SuspendLayout();
            this.SecondTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ResultPage.SuspendLayout();
            this.ResultTab.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.InfoPage.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.ScriptPage.SuspendLayout();
            this.SettingsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // DeviceBox
            // 
            this.DeviceBox.Controls.Add(this.UpadateButton);
            this.DeviceBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.DeviceBox.Location = new System.Drawing.Point(0, 0);
            this.DeviceBox.Name = "DeviceBox";
            this.DeviceBox.Size = new System.Drawing.Size(305, 793);
            this.DeviceBox.TabIndex = 0;
            // 
            // UpadateButton
            // 
            this.UpadateButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UpadateButton.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.UpadateButton.Location = new System.Drawing.Point(0, 737);
            this.UpadateButton.Name = "UpadateButton";
            this.UpadateButton.Size = new System.Drawing.Size(305, 56);
            this.UpadateButton.TabIndex = 0;
            this.UpadateButton.Text = "Upadate";
            this.UpadateButton.UseVisualStyleBackColor = true;
            this.UpadateButton.Click += new System.EventHandler(this.DeviceUpdater_Tick);
            // 
            // SecondTab
            // 
            this.SecondTab.Controls.Add(this.tabPage1);
            this.SecondTab.Controls.Add(this.ResultPage);
            this.SecondTab.Controls.Add(this.InfoPage);
            this.SecondTab.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SecondTab.Location = new System.Drawing.Point(305, 521);
            this.SecondTab.Name = "SecondTab";
            this.SecondTab.SelectedIndex = 0;
            this.SecondTab.Size = new System.Drawing.Size(1076, 272);
            this.SecondTab.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.logoutBox);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1068, 244);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Log";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // logoutBox
            // 
            this.logoutBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logoutBox.Location = new System.Drawing.Point(3, 27);
            this.logoutBox.Multiline = true;
            this.logoutBox.Name = "logoutBox";
            this.logoutBox.ReadOnly = true;
            this.logoutBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logoutBox.Size = new System.Drawing.Size(1062, 214);
            this.logoutBox.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.logFilterBox);
            this.panel1.Controls.Add(this.logFilterButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1062, 24);
            this.panel1.TabIndex = 3;
            // 
            // logFilterBox
            // 
            this.logFilterBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logFilterBox.FormattingEnabled = true;
            this.logFilterBox.Location = new System.Drawing.Point(0, 0);
            this.logFilterBox.Name = "logFilterBox";
            this.logFilterBox.Size = new System.Drawing.Size(1031, 23);
            this.logFilterBox.TabIndex = 4;
            // 
            // logFilterButton
            // 
            this.logFilterButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.logFilterButton.Location = new System.Drawing.Point(1031, 0);
            this.logFilterButton.Name = "logFilterButton";
            this.logFilterButton.Size = new System.Drawing.Size(31, 24);
            this.logFilterButton.TabIndex = 3;
            this.logFilterButton.Text = "F";
            this.logFilterButton.UseVisualStyleBackColor = true;
            this.logFilterButton.Click += new System.EventHandler(this.logFilterButton_Click);
            // 
            // ResultPage
            // 
            this.ResultPage.Controls.Add(this.ResultTab);
            this.ResultPage.Location = new System.Drawing.Point(4, 24);
            this.ResultPage.Name = "ResultPage";
            this.ResultPage.Padding = new System.Windows.Forms.Padding(3);
            this.ResultPage.Size = new System.Drawing.Size(1068, 244);
            this.ResultPage.TabIndex = 2;
            this.ResultPage.Text = "Result";
            this.ResultPage.UseVisualStyleBackColor = true;
            // 
            // ResultTab
            // 
            this.ResultTab.Controls.Add(this.tabPage2);
            this.ResultTab.Controls.Add(this.tabPage3);
            this.ResultTab.Controls.Add(this.tabPage4);
            this.ResultTab.Controls.Add(this.tabPage5);
            this.ResultTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultTab.Location = new System.Drawing.Point(3, 3);
            this.ResultTab.Multiline = true;
            this.ResultTab.Name = "ResultTab";
            this.ResultTab.SelectedIndex = 0;
            this.ResultTab.Size = new System.Drawing.Size(1062, 238);
            this.ResultTab.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.ResBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1054, 210);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "1";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ResBox1
            // 
            this.ResBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResBox1.Location = new System.Drawing.Point(3, 3);
            this.ResBox1.Multiline = true;
            this.ResBox1.Name = "ResBox1";
            this.ResBox1.ReadOnly = true;
            this.ResBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResBox1.Size = new System.Drawing.Size(1048, 204);
            this.ResBox1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ResBox2);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1054, 210);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "2";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ResBox2
            // 
            this.ResBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResBox2.Location = new System.Drawing.Point(3, 3);
            this.ResBox2.Multiline = true;
            this.ResBox2.Name = "ResBox2";
            this.ResBox2.ReadOnly = true;
            this.ResBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResBox2.Size = new System.Drawing.Size(1048, 204);
            this.ResBox2.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.ResBox3);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(1054, 210);
            this.tabPage4.TabIndex = 2;
            this.tabPage4.Text = "3";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ResBox3
            // 
            this.ResBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResBox3.Location = new System.Drawing.Point(0, 0);
            this.ResBox3.Multiline = true;
            this.ResBox3.Name = "ResBox3";
            this.ResBox3.ReadOnly = true;
            this.ResBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResBox3.Size = new System.Drawing.Size(1054, 210);
            this.ResBox3.TabIndex = 1;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.ResBox4);
            this.tabPage5.Location = new System.Drawing.Point(4, 24);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(1054, 210);
            this.tabPage5.TabIndex = 3;
            this.tabPage5.Text = "4";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // ResBox4
            // 
            this.ResBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResBox4.Location = new System.Drawing.Point(0, 0);
            this.ResBox4.Multiline = true;
            this.ResBox4.Name = "ResBox4";
            this.ResBox4.ReadOnly = true;
            this.ResBox4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ResBox4.Size = new System.Drawing.Size(1054, 210);
            this.ResBox4.TabIndex = 1;
            // 
            // InfoPage
            // 
            this.InfoPage.Controls.Add(this.InfoBox);
            this.InfoPage.Location = new System.Drawing.Point(4, 24);
            this.InfoPage.Name = "InfoPage";
            this.InfoPage.Padding = new System.Windows.Forms.Padding(3);
            this.InfoPage.Size = new System.Drawing.Size(1068, 244);
            this.InfoPage.TabIndex = 1;
            this.InfoPage.Text = "Info";
            this.InfoPage.UseVisualStyleBackColor = true;
            // 
            // InfoBox
            // 
            this.InfoBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoBox.Location = new System.Drawing.Point(3, 3);
            this.InfoBox.Multiline = true;
            this.InfoBox.Name = "InfoBox";
            this.InfoBox.ReadOnly = true;
            this.InfoBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.InfoBox.Size = new System.Drawing.Size(1062, 238);
            this.InfoBox.TabIndex = 0;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.ScriptPage);
            this.tabControl2.Controls.Add(this.SettingsPage);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(305, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(1076, 521);
            this.tabControl2.TabIndex = 2;
            // 
            // ScriptPage
            // 
            this.ScriptPage.Controls.Add(this.ScriptListBox);
            this.ScriptPage.Controls.Add(this.StopScriptButton);
            this.ScriptPage.Controls.Add(this.StartScriptButton);
            this.ScriptPage.Controls.Add(this.AllDeviceScriptBox);
            this.ScriptPage.Location = new System.Drawing.Point(4, 24);
            this.ScriptPage.Name = "ScriptPage";
            this.ScriptPage.Padding = new System.Windows.Forms.Padding(3);
            this.ScriptPage.Size = new System.Drawing.Size(1068, 493);
            this.ScriptPage.TabIndex = 0;
            this.ScriptPage.Text = "Script";
            this.ScriptPage.UseVisualStyleBackColor = true;
            // 
            // ScriptListBox
            // 
            this.ScriptListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScriptListBox.FormattingEnabled = true;
            this.ScriptListBox.Location = new System.Drawing.Point(6, 6);
            this.ScriptListBox.Name = "ScriptListBox";
            this.ScriptListBox.Size = new System.Drawing.Size(240, 23);
            this.ScriptListBox.TabIndex = 0;
            this.ScriptListBox.SelectedIndexChanged += new System.EventHandler(this.ScriptListBox_SelectedIndexChanged);
            // 
            // StopScriptButton
            // 
            this.StopScriptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StopScriptButton.Enabled = false;
            this.StopScriptButton.Location = new System.Drawing.Point(985, 464);
            this.StopScriptButton.Name = "StopScriptButton";
            this.StopScriptButton.Size = new System.Drawing.Size(75, 23);
            this.StopScriptButton.TabIndex = 2;
            this.StopScriptButton.Text = "Stop\r\n";
            this.StopScriptButton.UseVisualStyleBackColor = true;
            this.StopScriptButton.Click += new System.EventHandler(this.StopScriptButton_Click);
            // 
            // StartScriptButton
            // 
            this.StartScriptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StartScriptButton.Location = new System.Drawing.Point(904, 464);
            this.StartScriptButton.Name = "StartScriptButton";
            this.StartScriptButton.Size = new System.Drawing.Size(75, 23);
            this.StartScriptButton.TabIndex = 1;
            this.StartScriptButton.Text = "Start";
            this.StartScriptButton.UseVisualStyleBackColor = true;
            this.StartScriptButton.Click += new System.EventHandler(this.StartScriptButton_Click);
            // 
            // AllDeviceScriptBox
            // 
            this.AllDeviceScriptBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AllDeviceScriptBox.Location = new System.Drawing.Point(821, 468);
            this.AllDeviceScriptBox.Name = "AllDeviceScriptBox";
            this.AllDeviceScriptBox.Size = new System.Drawing.Size(82, 19);
            this.AllDeviceScriptBox.TabIndex = 0;
            this.AllDeviceScriptBox.Text = "All devices";
            this.AllDeviceScriptBox.UseVisualStyleBackColor = true;
            // 
            // SettingsPage
            // 
            this.SettingsPage.Controls.Add(this.SmartInputBox);
            this.SettingsPage.Controls.Add(this.label1);
            this.SettingsPage.Location = new System.Drawing.Point(4, 24);
            this.SettingsPage.Name = "SettingsPage";
            this.SettingsPage.Padding = new System.Windows.Forms.Padding(3);
            this.SettingsPage.Size = new System.Drawing.Size(1068, 493);
            this.SettingsPage.TabIndex = 1;
            this.SettingsPage.Text = "Settings";
            this.SettingsPage.UseVisualStyleBackColor = true;
            // 
            // SmartInputBox
            // 
            this.SmartInputBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SmartInputBox.FormattingEnabled = true;
            this.SmartInputBox.Items.AddRange(new object[] {
            "true",
            "false"});
            this.SmartInputBox.Location = new System.Drawing.Point(81, 35);
            this.SmartInputBox.Name = "SmartInputBox";
            this.SmartInputBox.Size = new System.Drawing.Size(121, 23);
            this.SmartInputBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Smart Input";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // LogUpdater
            // 
            this.LogUpdater.Interval = 1000;
            this.LogUpdater.Tick += new System.EventHandler(this.LogUpdater_Tick);
            // 
            // DeviceUpdater
            // 
            this.DeviceUpdater.Interval = 30000;
            this.DeviceUpdater.Tick += new System.EventHandler(this.DeviceUpdater_Tick);
            // 
            // AutoAndroid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1381, 793);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.SecondTab);
            this.Controls.Add(this.DeviceBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AutoAndroid";
            this.Text = "AutoAndroid";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoAndroid_FormClosed);
            this.Load += new System.EventHandler(this.AutoAndroid_Load);
            this.DeviceBox.ResumeLayout(false);
            this.SecondTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResultPage.ResumeLayout(false);
            this.ResultTab.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.InfoPage.ResumeLayout(false);
            this.InfoPage.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.ScriptPage.ResumeLayout(false);
            this.SettingsPage.ResumeLayout(false);
            this.SettingsPage.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel DeviceBox;
        private System.Windows.Forms.TabControl SecondTab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage InfoPage;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage ScriptPage;
        private System.Windows.Forms.TabPage SettingsPage;
        private System.Windows.Forms.CheckBox AllDeviceScriptBox;
        private System.Windows.Forms.Button StartScriptButton;
        private System.Windows.Forms.Button StopScriptButton;
        private System.Windows.Forms.TextBox InfoBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer LogUpdater;
        private System.Windows.Forms.ComboBox ScriptListBox;
        private System.Windows.Forms.TextBox logoutBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox logFilterBox;
        private System.Windows.Forms.Button logFilterButton;
        private System.Windows.Forms.TabPage ResultPage;
        private System.Windows.Forms.TabControl ResultTab;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox ResBox1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox ResBox2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox ResBox3;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox ResBox4;
        private System.Windows.Forms.ComboBox SmartInputBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer DeviceUpdater;
        private System.Windows.Forms.Button UpadateButton;
    }
}
