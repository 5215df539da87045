using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GarteVia.action;
using GarteVia.communication;
using GarteVia.util;

namespace GarteVia
{
    /// <summary>
    /// 主窗体: the link to the device (host and port from App.config), its tags, the polling of the
    /// monitor page on timerMonitor and of the upgrade page on timer1, and the buttons that send the commands.
    /// </summary>
    public partial class Form1 : Form
    {
        private static Form1 instance;

        public static Form1 getInstance()
        {
            if (instance == null)
            {
                instance = new Form1();
            }
            return instance;
        }

        public TcpClient newclient = new TcpClient();
        public List<ushort> current_value = new List<ushort>();
        public List<byte> current_value_dot = new List<byte>();
        public byte IO_num;
        public ushort erase_num;
        public byte[] binData;
        public byte complete_index;
        //F2应答: 1 = 设备准备好升级
        public byte up_flag;
        public bool flag_i;
        //0: 运行监控页, 1: 升级页(轮询F3)
        public int page_id;

        // Each ActionType is served by the Action_ class of the same name.
        public Dictionary<ActionType, IAction> actions = new Dictionary<ActionType, IAction>
        {
            { ActionType.Type_A, new Action_A() }, { ActionType.Type_A1, new Action_A1() },
            { ActionType.Type_C2, new Action_C2() }, { ActionType.Type_C2_new, new Action_C2_new() },
            { ActionType.Type_C2_U, new Action_C2_U() }, { ActionType.Type_C2_M, new Action_C2_M() },
            { ActionType.Type_C3, new Action_C3() }, { ActionType.Type_F1, new Action_F1() },
            { ActionType.Type_F2, new Action_F2() }, { ActionType.Type_F3, new Action_F3() }
        };

        private EntityModbus tagStart, tagStop, tagFF, tagGroup, tagErase, tagF2, tagF1;
        private List<EntityModbus>[] pages;
        private volatile bool polling;

        private Form1()
        {
            InitializeComponent();
            timer1.Interval = ConstDef.INTERVAL_UPDATE_TIME;
            timerMonitor.Interval = ConstDef.INTERVAL_UPDATE_TIME;
            // A (no line names its code; A0 here): [2..3] 1 = start, 0 = stop. FF: [2] curve.
            // C2: [2..3] table, [4] first entry, [5] count.
            // C3: read 8 bytes, write 10 with the erase value at [6..7]. F1/F2/F3: [2] 0.
            tagStart = tag(ActionType.Type_A, 0xA0, 6, 0, null, 0x00, 0x01);
            tagStop = tag(ActionType.Type_A, 0xA0, 6, 0, null, 0x00, 0x00);
            tagFF = tag(ActionType.Type_A1, 0xFF, 5, 0, null, 0x01);
            tagGroup = tag(ActionType.Type_C2_M, 0xC2, 8, 0, null, 0x01, 0x00, 0, 0);
            tagErase = tag(ActionType.Type_C3, 0xC3, 8, 10, null, 0x00, 0x00, 0, 1);
            tagF2 = tag(ActionType.Type_F2, 0xF2, 0, 10, null, 0x00);
            tagF1 = tag(ActionType.Type_F1, 0xF1, 0, 129, null, 0x00);
            pages = new List<EntityModbus>[]
            {
                new List<EntityModbus>
                {
                    tag(ActionType.Type_C2, 0xC2, 8, 0, textBox0, 0x00, 0x00, 0, 1),
                    tag(ActionType.Type_C2, 0xC2, 8, 0, textBox1, 0x00, 0x00, 1, 1),
                    tag(ActionType.Type_C2, 0xC2, 8, 0, textBox2, 0x00, 0x00, 2, 1),
                    tag(ActionType.Type_C2_new, 0xC2, 8, 0, textBox3, 0x00, 0x00, 3, 1),
                    tag(ActionType.Type_C2_U, 0xC2, 8, 0, textBoxCounter, 0x00, 0x20, 0, 1)
                },
                new List<EntityModbus> { tag(ActionType.Type_F3, 0xF3, 6, 0, null, 0x00, 0x00) }
            };
        }

        // A tag's frames start with the device number and the function code, then the given bytes.
        private EntityModbus tag(ActionType type, byte code, int readLen, int writeLen, Control component, params byte[] head)
        {
            EntityModbus entity = new EntityModbus();
            entity.action_type = type;
            entity.code = code;
            entity.component = component;
            entity.para_num = 1;
            entity.read_inquire = new byte[readLen];
            entity.write_inquire = new byte[writeLen];
            foreach (byte[] frame in new byte[][] { entity.read_inquire, entity.write_inquire })
            {
                if (frame.Length > 0)
                {
                    frame[0] = entity.dev_no;
                    frame[1] = code;
                    head.CopyTo(frame, 2);
                }
            }
            return entity;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                newclient.Connect(ConfigurationManager.AppSettings["DeviceHost"], int.Parse(ConfigurationManager.AppSettings["DevicePort"]));
            }
            catch (SocketException ex)
            {
                listView1.Items.Add(ex.Message);
            }
            timerMonitor.Enabled = true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            timerMonitor.Enabled = false;
            newclient.Close();
        }

        // The actions block on the link and marshal their display back, so the tags of the page are
        // read off the UI thread, one round at a time. timerMonitor polls the monitor page, but not while
        // timer1 polls the upgrade page (page_id 1) until F3 stops it.
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (polling || sender == timerMonitor && page_id != 0)
            {
                return;
            }
            polling = true;
            List<EntityModbus> page = pages[page_id];
            ThreadPool.QueueUserWorkItem(delegate
            {
                foreach (EntityModbus entity in page)
                {
                    // C2_new reads the value alone; it is shown here.
                    if (actions[entity.action_type].doRead(entity) && entity.action_type == ActionType.Type_C2_new)
                    {
                        BeginInvoke(new MethodInvoker(delegate { entity.component.Text = entity.data.ToString(); }));
                    }
                }
                polling = false;
            });
        }

        // Runs a command off the UI thread, then writes its result to listView1 and, on success, runs done.
        private void run(string name, Func<bool> job, MethodInvoker done)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                bool ok = job();
                BeginInvoke(new MethodInvoker(delegate
                {
                    listView1.Items.Add(name + (ok ? " OK" : " 失败"));
                    if (ok && done != null)
                    {
                        done();
                    }
                }));
            });
        }

        private void numericUpDownIO_ValueChanged(object sender, EventArgs e)
        {
            IO_num = (byte)numericUpDownIO.Value;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            run(buttonStart.Text, delegate { return actions[ActionType.Type_A].doRead(tagStart); }, null);
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            run(buttonStop.Text, delegate { return actions[ActionType.Type_A].doRead(tagStop); }, null);
        }

        private void buttonFF_Click(object sender, EventArgs e)
        {
            run(buttonFF.Text, delegate { return actions[ActionType.Type_A1].doRead(tagFF); }, null);
        }

        private void buttonGroup_Click(object sender, EventArgs e)
        {
            current_value.Clear();
            current_value_dot.Clear();
            run(buttonGroup.Text, delegate { return actions[ActionType.Type_C2_M].doRead(tagGroup); }, delegate
            {
                listBoxGroup.Items.Clear();
                for (int i = 0; i < current_value.Count; i++)
                {
                    int dot = current_value_dot[i];
                    listBoxGroup.Items.Add(i + ": " + (current_value[i] / Math.Pow(10, dot)).ToString("F" + dot));
                }
            });
        }

        private void buttonEraseNum_Click(object sender, EventArgs e)
        {
            run(buttonEraseNum.Text, delegate { return actions[ActionType.Type_C3].doRead(tagErase); }, showEraseNum);
        }

        private void buttonErase_Click(object sender, EventArgs e)
        {
            run(buttonErase.Text, delegate
            {
                return actions[ActionType.Type_C3].doWrite(tagErase) && actions[ActionType.Type_C3].doRead(tagErase);
            }, showEraseNum);
        }

        private void showEraseNum()
        {
            textBoxErase.Text = erase_num.ToString();
        }

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            Form2.getInstance().ShowDialog(this);
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                upgrade(openFileDialog1.FileName);
            }
        }

        // F2 announces the image, F1 sends its packets, then timer1 polls F3 on the upgrade page until
        // the result line shows in listView1.
        public void upgrade(string file)
        {
            binData = File.ReadAllBytes(file);
            flag_i = false;
            run(buttonUpgrade.Text, delegate
            {
                return actions[ActionType.Type_F2].doWrite(tagF2) && up_flag == 1 && actions[ActionType.Type_F1].doWrite(tagF1);
            }, delegate
            {
                page_id = 1;
                timer1.Enabled = true;
            });
        }
    }
}
