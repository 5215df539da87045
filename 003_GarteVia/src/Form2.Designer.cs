namespace GarteVia
{
    partial class Form2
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
            this.labelGroup = new System.Windows.Forms.Label();
            this.labelC2 = new System.Windows.Forms.Label();
            this.labelErase = new System.Windows.Forms.Label();
            this.numericUpDownGroup = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownC2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownErase = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelGroup.AutoSize = true;
            this.labelGroup.Location = new System.Drawing.Point(12, 15);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.Text = "参数组个数";
            this.labelC2.AutoSize = true;
            this.labelC2.Location = new System.Drawing.Point(12, 45);
            this.labelC2.Name = "labelC2";
            this.labelC2.Text = "每次读取个数";
            this.labelErase.AutoSize = true;
            this.labelErase.Location = new System.Drawing.Point(12, 75);
            this.labelErase.Name = "labelErase";
            this.labelErase.Text = "擦除写入值";
            this.numericUpDownGroup.Location = new System.Drawing.Point(120, 12);
            this.numericUpDownGroup.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownGroup.Name = "numericUpDownGroup";
            this.numericUpDownGroup.Size = new System.Drawing.Size(100, 21);
            this.numericUpDownC2.Location = new System.Drawing.Point(120, 42);
            this.numericUpDownC2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownC2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownC2.ValueChanged += new System.EventHandler(this.numericUpDownC2_ValueChanged);
            this.numericUpDownC2.Name = "numericUpDownC2";
            this.numericUpDownC2.Size = new System.Drawing.Size(100, 21);
            this.numericUpDownErase.Location = new System.Drawing.Point(120, 72);
            this.numericUpDownErase.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownErase.Name = "numericUpDownErase";
            this.numericUpDownErase.Size = new System.Drawing.Size(100, 21);
            this.buttonOK.Location = new System.Drawing.Point(145, 105);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 27);
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(235, 145);
            this.Controls.Add(this.labelGroup);
            this.Controls.Add(this.labelC2);
            this.Controls.Add(this.labelErase);
            this.Controls.Add(this.numericUpDownGroup);
            this.Controls.Add(this.numericUpDownC2);
            this.Controls.Add(this.numericUpDownErase);
            this.Controls.Add(this.buttonOK);
            this.Name = "Form2";
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.Label labelC2;
        private System.Windows.Forms.Label labelErase;
        private System.Windows.Forms.NumericUpDown numericUpDownGroup;
        private System.Windows.Forms.NumericUpDown numericUpDownC2;
        private System.Windows.Forms.NumericUpDown numericUpDownErase;
        private System.Windows.Forms.Button buttonOK;
    }
}
