using System;
using System.Windows.Forms;

namespace GarteVia
{
    /// <summary>
    /// 设置: the parameter group read by C2_M and the value C3 writes when erasing.
    /// </summary>
    public partial class Form2 : Form
    {
        private static Form2 instance;

        public static Form2 getInstance()
        {
            if (instance == null)
            {
                instance = new Form2();
            }
            return instance;
        }

        //参数组个数
        public int group_len_U0 = 300;
        //每次读取个数
        public int C2_len = 125;
        //擦除写入值
        public int erase_plc = 0;

        private Form2()
        {
            InitializeComponent();
            numericUpDownGroup.Value = group_len_U0;
            numericUpDownC2.Value = C2_len;
            numericUpDownErase.Value = erase_plc;
        }

        // C2_M sends each read's first entry in one byte: the group ends before a read would start past 255.
        private void numericUpDownC2_ValueChanged(object sender, EventArgs e)
        {
            int count = (int)numericUpDownC2.Value;
            numericUpDownGroup.Maximum = (255 / count + 1) * count;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            group_len_U0 = (int)numericUpDownGroup.Value;
            C2_len = (int)numericUpDownC2.Value;
            erase_plc = (int)numericUpDownErase.Value;
            Close();
        }
    }
}
