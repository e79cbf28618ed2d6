namespace wgtTool
{
    partial class FrmMain
    {
        /// <summary>設計工具所需的變數。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>清除任何使用中的資源。</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpPort = new System.Windows.Forms.GroupBox();
            this.grpSet = new System.Windows.Forms.GroupBox();
            this.grpKey = new System.Windows.Forms.GroupBox();
            this.grpDev = new System.Windows.Forms.GroupBox();
            this.grpG = new System.Windows.Forms.GroupBox();
            this.grpAdj = new System.Windows.Forms.GroupBox();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.cmbBdr = new System.Windows.Forms.ComboBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.cmbSet = new System.Windows.Forms.ComboBox();
            this.txtSetVal = new System.Windows.Forms.TextBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnZero = new System.Windows.Forms.Button();
            this.btnGross = new System.Windows.Forms.Button();
            this.btnPwr = new System.Windows.Forms.Button();
            this.btnUnit = new System.Windows.Forms.Button();
            this.btnLock = new System.Windows.Forms.Button();
            this.btnUnlock = new System.Windows.Forms.Button();
            this.btnReqWgt = new System.Windows.Forms.Button();
            this.btnReadInfo = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnRepair = new System.Windows.Forms.Button();
            this.cmbCity = new System.Windows.Forms.ComboBox();
            this.txtGVal = new System.Windows.Forms.TextBox();
            this.btnUserG = new System.Windows.Forms.Button();
            this.btnCorrectG = new System.Windows.Forms.Button();
            this.txtAdjWgt = new System.Windows.Forms.TextBox();
            this.btnSelfAdj = new System.Windows.Forms.Button();
            this.lblWgt = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.tmrRead = new System.Windows.Forms.Timer(this.components);
            this.grpPort.SuspendLayout();
            this.grpSet.SuspendLayout();
            this.grpKey.SuspendLayout();
            this.grpDev.SuspendLayout();
            this.grpG.SuspendLayout();
            this.grpAdj.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPort
            // 
            this.grpPort.Controls.Add(this.cmbPort);
            this.grpPort.Controls.Add(this.cmbBdr);
            this.grpPort.Controls.Add(this.btnOpen);
            this.grpPort.Location = new System.Drawing.Point(12, 12);
            this.grpPort.Name = "grpPort";
            this.grpPort.Size = new System.Drawing.Size(330, 55);
            this.grpPort.Text = "Port";
            // 
            // grpSet
            // 
            this.grpSet.Controls.Add(this.cmbSet);
            this.grpSet.Controls.Add(this.txtSetVal);
            this.grpSet.Controls.Add(this.btnSet);
            this.grpSet.Location = new System.Drawing.Point(12, 73);
            this.grpSet.Name = "grpSet";
            this.grpSet.Size = new System.Drawing.Size(330, 55);
            this.grpSet.Text = "Module settings";
            // 
            // grpKey
            // 
            this.grpKey.Controls.Add(this.btnZero);
            this.grpKey.Controls.Add(this.btnGross);
            this.grpKey.Controls.Add(this.btnPwr);
            this.grpKey.Controls.Add(this.btnUnit);
            this.grpKey.Controls.Add(this.btnLock);
            this.grpKey.Controls.Add(this.btnUnlock);
            this.grpKey.Location = new System.Drawing.Point(12, 134);
            this.grpKey.Name = "grpKey";
            this.grpKey.Size = new System.Drawing.Size(330, 85);
            this.grpKey.Text = "Keys";
            // 
            // grpDev
            // 
            this.grpDev.Controls.Add(this.btnReqWgt);
            this.grpDev.Controls.Add(this.btnReadInfo);
            this.grpDev.Controls.Add(this.btnReset);
            this.grpDev.Controls.Add(this.btnRepair);
            this.grpDev.Location = new System.Drawing.Point(12, 225);
            this.grpDev.Name = "grpDev";
            this.grpDev.Size = new System.Drawing.Size(330, 55);
            this.grpDev.Text = "Device";
            // 
            // grpG
            // 
            this.grpG.Controls.Add(this.cmbCity);
            this.grpG.Controls.Add(this.txtGVal);
            this.grpG.Controls.Add(this.btnUserG);
            this.grpG.Controls.Add(this.btnCorrectG);
            this.grpG.Location = new System.Drawing.Point(12, 286);
            this.grpG.Name = "grpG";
            this.grpG.Size = new System.Drawing.Size(330, 85);
            this.grpG.Text = "Gravity (city, or local g)";
            // 
            // grpAdj
            // 
            this.grpAdj.Controls.Add(this.txtAdjWgt);
            this.grpAdj.Controls.Add(this.btnSelfAdj);
            this.grpAdj.Location = new System.Drawing.Point(12, 377);
            this.grpAdj.Name = "grpAdj";
            this.grpAdj.Size = new System.Drawing.Size(330, 55);
            this.grpAdj.Text = "Calibration (standard weight, g)";
            // 
            // cmbPort
            // 
            this.cmbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPort.Location = new System.Drawing.Point(10, 20);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(150, 21);
            // 
            // cmbBdr
            // 
            this.cmbBdr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBdr.Items.AddRange(new object[] {
                "9600",
                "4800",
                "2400",
                "1200",
                "115200"});
            this.cmbBdr.Location = new System.Drawing.Point(166, 20);
            this.cmbBdr.Name = "cmbBdr";
            this.cmbBdr.Size = new System.Drawing.Size(80, 21);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(252, 18);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(70, 25);
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // cmbSet
            // 
            this.cmbSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSet.Items.AddRange(new object[] {
                "Baud index",
                "Output type",
                "Output mode",
                "Output rate",
                "Run mode",
                "Study times",
                "Return-check change times",
                "Return-check resend times",
                "Wind level (D, M, H)"});
            this.cmbSet.Location = new System.Drawing.Point(10, 20);
            this.cmbSet.Name = "cmbSet";
            this.cmbSet.Size = new System.Drawing.Size(190, 21);
            // 
            // txtSetVal
            // 
            this.txtSetVal.Location = new System.Drawing.Point(206, 21);
            this.txtSetVal.Name = "txtSetVal";
            this.txtSetVal.Size = new System.Drawing.Size(50, 20);
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(262, 18);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(60, 25);
            this.btnSet.Text = "Set";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // btnZero
            // 
            this.btnZero.Location = new System.Drawing.Point(10, 18);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(100, 25);
            this.btnZero.Text = "Zero";
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // btnGross
            // 
            this.btnGross.Location = new System.Drawing.Point(116, 18);
            this.btnGross.Name = "btnGross";
            this.btnGross.Size = new System.Drawing.Size(100, 25);
            this.btnGross.Text = "Gross";
            this.btnGross.Click += new System.EventHandler(this.btnGross_Click);
            // 
            // btnPwr
            // 
            this.btnPwr.Location = new System.Drawing.Point(222, 18);
            this.btnPwr.Name = "btnPwr";
            this.btnPwr.Size = new System.Drawing.Size(100, 25);
            this.btnPwr.Text = "Power";
            this.btnPwr.Click += new System.EventHandler(this.btnPwr_Click);
            // 
            // btnUnit
            // 
            this.btnUnit.Location = new System.Drawing.Point(10, 49);
            this.btnUnit.Name = "btnUnit";
            this.btnUnit.Size = new System.Drawing.Size(100, 25);
            this.btnUnit.Text = "Unit";
            this.btnUnit.Click += new System.EventHandler(this.btnUnit_Click);
            // 
            // btnLock
            // 
            this.btnLock.Location = new System.Drawing.Point(116, 49);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(100, 25);
            this.btnLock.Text = "Lock K1";
            this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
            // 
            // btnUnlock
            // 
            this.btnUnlock.Location = new System.Drawing.Point(222, 49);
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.Size = new System.Drawing.Size(100, 25);
            this.btnUnlock.Text = "Unlock K1";
            this.btnUnlock.Click += new System.EventHandler(this.btnUnlock_Click);
            // 
            // btnReqWgt
            // 
            this.btnReqWgt.Location = new System.Drawing.Point(10, 18);
            this.btnReqWgt.Name = "btnReqWgt";
            this.btnReqWgt.Size = new System.Drawing.Size(100, 25);
            this.btnReqWgt.Text = "Request weight";
            this.btnReqWgt.Click += new System.EventHandler(this.btnReqWgt_Click);
            // 
            // btnReadInfo
            // 
            this.btnReadInfo.Location = new System.Drawing.Point(116, 18);
            this.btnReadInfo.Name = "btnReadInfo";
            this.btnReadInfo.Size = new System.Drawing.Size(70, 25);
            this.btnReadInfo.Text = "Read info";
            this.btnReadInfo.Click += new System.EventHandler(this.btnReadInfo_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(192, 18);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(60, 25);
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnRepair
            // 
            this.btnRepair.Location = new System.Drawing.Point(258, 18);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(64, 25);
            this.btnRepair.Text = "Repair";
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // cmbCity
            // 
            this.cmbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCity.Items.AddRange(new object[] {
                "Guangzhou",
                "Beijing",
                "Tianjin",
                "Shanghai",
                "Harbin",
                "Shenyang",
                "Changchun",
                "Baotou",
                "Yinchuan",
                "Taiyuan",
                "Urumqi",
                "Lhasa",
                "Xining",
                "Lanzhou",
                "Xi'an",
                "Shijiazhuang",
                "Jinan",
                "Zhengzhou",
                "Hefei",
                "Nanjing",
                "Wuhan",
                "Chongqing",
                "Chengdu",
                "Kunming",
                "Guiyang",
                "Changsha",
                "Nanchang",
                "Hangzhou",
                "Fuzhou",
                "Nanning",
                "Taipei",
                "Shenzhen",
                "Haikou"});
            this.cmbCity.Location = new System.Drawing.Point(10, 20);
            this.cmbCity.Name = "cmbCity";
            this.cmbCity.Size = new System.Drawing.Size(150, 21);
            // 
            // txtGVal
            // 
            this.txtGVal.Location = new System.Drawing.Point(166, 21);
            this.txtGVal.Name = "txtGVal";
            this.txtGVal.Size = new System.Drawing.Size(80, 20);
            // 
            // btnUserG
            // 
            this.btnUserG.Location = new System.Drawing.Point(10, 49);
            this.btnUserG.Name = "btnUserG";
            this.btnUserG.Size = new System.Drawing.Size(150, 25);
            this.btnUserG.Text = "User G";
            this.btnUserG.Click += new System.EventHandler(this.btnUserG_Click);
            // 
            // btnCorrectG
            // 
            this.btnCorrectG.Location = new System.Drawing.Point(166, 49);
            this.btnCorrectG.Name = "btnCorrectG";
            this.btnCorrectG.Size = new System.Drawing.Size(156, 25);
            this.btnCorrectG.Text = "Correct g";
            this.btnCorrectG.Click += new System.EventHandler(this.btnCorrectG_Click);
            // 
            // txtAdjWgt
            // 
            this.txtAdjWgt.Location = new System.Drawing.Point(10, 21);
            this.txtAdjWgt.Name = "txtAdjWgt";
            this.txtAdjWgt.Size = new System.Drawing.Size(100, 20);
            // 
            // btnSelfAdj
            // 
            this.btnSelfAdj.Location = new System.Drawing.Point(116, 18);
            this.btnSelfAdj.Name = "btnSelfAdj";
            this.btnSelfAdj.Size = new System.Drawing.Size(100, 25);
            this.btnSelfAdj.Text = "Calibrate";
            this.btnSelfAdj.Click += new System.EventHandler(this.btnSelfAdj_Click);
            // 
            // lblWgt
            // 
            this.lblWgt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWgt.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F);
            this.lblWgt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWgt.Location = new System.Drawing.Point(354, 12);
            this.lblWgt.Name = "lblWgt";
            this.lblWgt.Size = new System.Drawing.Size(334, 60);
            this.lblWgt.Text = "0.000";
            // 
            // txtLog
            // 
            this.txtLog.Multiline = true;
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Location = new System.Drawing.Point(354, 80);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(334, 352);
            // 
            // tmrRead
            // 
            this.tmrRead.Interval = 100;
            this.tmrRead.Tick += new System.EventHandler(this.tmrRead_Tick);
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(700, 444);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.lblWgt);
            this.Controls.Add(this.grpAdj);
            this.Controls.Add(this.grpG);
            this.Controls.Add(this.grpDev);
            this.Controls.Add(this.grpKey);
            this.Controls.Add(this.grpSet);
            this.Controls.Add(this.grpPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Text = "wgtTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.grpPort.ResumeLayout(false);
            this.grpSet.ResumeLayout(false);
            this.grpKey.ResumeLayout(false);
            this.grpDev.ResumeLayout(false);
            this.grpG.ResumeLayout(false);
            this.grpAdj.ResumeLayout(false);
            this.grpSet.PerformLayout();
            this.grpG.PerformLayout();
            this.grpAdj.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPort;
        private System.Windows.Forms.GroupBox grpSet;
        private System.Windows.Forms.GroupBox grpKey;
        private System.Windows.Forms.GroupBox grpDev;
        private System.Windows.Forms.GroupBox grpG;
        private System.Windows.Forms.GroupBox grpAdj;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.ComboBox cmbBdr;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.ComboBox cmbSet;
        private System.Windows.Forms.TextBox txtSetVal;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnZero;
        private System.Windows.Forms.Button btnGross;
        private System.Windows.Forms.Button btnPwr;
        private System.Windows.Forms.Button btnUnit;
        private System.Windows.Forms.Button btnLock;
        private System.Windows.Forms.Button btnUnlock;
        private System.Windows.Forms.Button btnReqWgt;
        private System.Windows.Forms.Button btnReadInfo;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnRepair;
        private System.Windows.Forms.ComboBox cmbCity;
        private System.Windows.Forms.TextBox txtGVal;
        private System.Windows.Forms.Button btnUserG;
        private System.Windows.Forms.Button btnCorrectG;
        private System.Windows.Forms.TextBox txtAdjWgt;
        private System.Windows.Forms.Button btnSelfAdj;
        private System.Windows.Forms.Label lblWgt;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Timer tmrRead;
    }
}
