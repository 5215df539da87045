namespace GarteVia
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label0 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelCounter = new System.Windows.Forms.Label();
            this.textBox0 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBoxCounter = new System.Windows.Forms.TextBox();
            this.numericUpDownIO = new System.Windows.Forms.NumericUpDown();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonFF = new System.Windows.Forms.Button();
            this.buttonGroup = new System.Windows.Forms.Button();
            this.buttonEraseNum = new System.Windows.Forms.Button();
            this.buttonErase = new System.Windows.Forms.Button();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.textBoxErase = new System.Windows.Forms.TextBox();
            this.listBoxGroup = new System.Windows.Forms.ListBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.listView1 = new System.Windows.Forms.ListView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerMonitor = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.label0.AutoSize = true;
            this.label0.Location = new System.Drawing.Point(10, 25);
            this.label0.Name = "label0";
            this.label0.Text = "监控0";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 55);
            this.label1.Name = "label1";
            this.label1.Text = "监控1";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 85);
            this.label2.Name = "label2";
            this.label2.Text = "监控2";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 115);
            this.label3.Name = "label3";
            this.label3.Text = "监控3";
            this.labelCounter.AutoSize = true;
            this.labelCounter.Location = new System.Drawing.Point(10, 145);
            this.labelCounter.Name = "labelCounter";
            this.labelCounter.Text = "计数器 IO";
            this.textBox0.Location = new System.Drawing.Point(110, 22);
            this.textBox0.Name = "textBox0";
            this.textBox0.ReadOnly = true;
            this.textBox0.Size = new System.Drawing.Size(150, 21);
            this.textBox1.Location = new System.Drawing.Point(110, 52);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(150, 21);
            this.textBox2.Location = new System.Drawing.Point(110, 82);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(150, 21);
            this.textBox3.Location = new System.Drawing.Point(110, 112);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(150, 21);
            this.textBoxCounter.Location = new System.Drawing.Point(170, 142);
            this.textBoxCounter.Name = "textBoxCounter";
            this.textBoxCounter.ReadOnly = true;
            this.textBoxCounter.Size = new System.Drawing.Size(90, 21);
            this.numericUpDownIO.Location = new System.Drawing.Point(110, 142);
            this.numericUpDownIO.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownIO.Name = "numericUpDownIO";
            this.numericUpDownIO.Size = new System.Drawing.Size(50, 21);
            this.numericUpDownIO.ValueChanged += new System.EventHandler(this.numericUpDownIO_ValueChanged);
            this.buttonStart.Location = new System.Drawing.Point(300, 12);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(85, 27);
            this.buttonStart.Text = "启动";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            this.buttonStop.Location = new System.Drawing.Point(390, 12);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(85, 27);
            this.buttonStop.Text = "停止";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            this.buttonFF.Location = new System.Drawing.Point(480, 12);
            this.buttonFF.Name = "buttonFF";
            this.buttonFF.Size = new System.Drawing.Size(85, 27);
            this.buttonFF.Text = "FF 平滑";
            this.buttonFF.Click += new System.EventHandler(this.buttonFF_Click);
            this.buttonGroup.Location = new System.Drawing.Point(300, 45);
            this.buttonGroup.Name = "buttonGroup";
            this.buttonGroup.Size = new System.Drawing.Size(85, 27);
            this.buttonGroup.Text = "读参数组";
            this.buttonGroup.Click += new System.EventHandler(this.buttonGroup_Click);
            this.buttonEraseNum.Location = new System.Drawing.Point(390, 45);
            this.buttonEraseNum.Name = "buttonEraseNum";
            this.buttonEraseNum.Size = new System.Drawing.Size(85, 27);
            this.buttonEraseNum.Text = "擦除次数";
            this.buttonEraseNum.Click += new System.EventHandler(this.buttonEraseNum_Click);
            this.buttonErase.Location = new System.Drawing.Point(480, 45);
            this.buttonErase.Name = "buttonErase";
            this.buttonErase.Size = new System.Drawing.Size(85, 27);
            this.buttonErase.Text = "擦除";
            this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
            this.buttonUpgrade.Location = new System.Drawing.Point(300, 78);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(85, 27);
            this.buttonUpgrade.Text = "升级";
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            this.buttonSettings.Location = new System.Drawing.Point(390, 78);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(85, 27);
            this.buttonSettings.Text = "设置";
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            this.textBoxErase.Location = new System.Drawing.Point(480, 81);
            this.textBoxErase.Name = "textBoxErase";
            this.textBoxErase.ReadOnly = true;
            this.textBoxErase.Size = new System.Drawing.Size(85, 21);
            this.listBoxGroup.Location = new System.Drawing.Point(300, 115);
            this.listBoxGroup.Name = "listBoxGroup";
            this.listBoxGroup.Size = new System.Drawing.Size(265, 160);
            this.progressBar1.Location = new System.Drawing.Point(12, 285);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(553, 20);
            this.listView1.Location = new System.Drawing.Point(12, 315);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(553, 110);
            this.listView1.View = System.Windows.Forms.View.List;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timerMonitor.Tick += new System.EventHandler(this.timer1_Tick);
            this.groupBox1.Controls.Add(this.label0);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelCounter);
            this.groupBox1.Controls.Add(this.textBox0);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.textBoxCounter);
            this.groupBox1.Controls.Add(this.numericUpDownIO);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(275, 180);
            this.groupBox1.Text = "运行监控";
            this.ClientSize = new System.Drawing.Size(577, 437);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonFF);
            this.Controls.Add(this.buttonGroup);
            this.Controls.Add(this.buttonEraseNum);
            this.Controls.Add(this.buttonErase);
            this.Controls.Add(this.buttonUpgrade);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.textBoxErase);
            this.Controls.Add(this.listBoxGroup);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Text = "GarteVia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label0;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelCounter;
        private System.Windows.Forms.TextBox textBox0;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBoxCounter;
        private System.Windows.Forms.NumericUpDown numericUpDownIO;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonFF;
        private System.Windows.Forms.Button buttonGroup;
        private System.Windows.Forms.Button buttonEraseNum;
        private System.Windows.Forms.Button buttonErase;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.Button buttonSettings;
        private System.Windows.Forms.TextBox textBoxErase;
        private System.Windows.Forms.ListBox listBoxGroup;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.ListView listView1;
        public System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Timer timerMonitor;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
