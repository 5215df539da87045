using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECATCfg;

namespace X3000_MotionControlUI
{
    [Guid("7AEEE16D-9DAE-4D71-AB8D-159D6D9C3548"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None),
    ProgId("X3000_MotionControlUI.MainMotionWinForm")]
    public class MainMotionWinForm : UserControl, IMainMotionWinForm
    {
        public ECATMaster ECATMaster_VAR;
        public ECATSlave[] ECATSlaves_VAR;
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        SplitContainer splitContainer1;
        Label lable1;
        DataGridView Axis_dataGridView;
        Timer timer1;
        DataGridViewTextBoxColumn Axis_Name;
        DataGridViewTextBoxColumn Axis_ID;
        DataGridViewTextBoxColumn Axis_Type;
        DataGridViewTextBoxColumn Bound_Servos;
        DataGridViewTextBoxColumn Axis_Status;
        DataGridViewTextBoxColumn Debug_Status;
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor of MainMotionWinForm object
        /// </summary>
        public MainMotionWinForm()
        {
            ////
            //// Need set up before InitializeComponent 
            ////
            AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }

        /// <summary>
        /// GetString just for multi language (EN, CH)
        /// </summary>
        /// <param name="resourceName"> string: Language setting resourceName</param>
        /// <returns> string: You want language setting resourceName's value </returns>
        ///
        public static string GetString(string resourceName)
        {
            return resource_EN.GetString(resourceName);
        }

        /// <summary>
        /// init function
        /// </summary>
        /// <param name="intf"> BN framework API interface </param>
        public void Init(object intf)
        {
            m_BNFrameworkIntf = intf;

            //BN API function: GeneralTypes_NET is types of passing parameter.
            dynamic TheGeneralTypes_NET = m_BNFrameworkIntf.CallFunction("common.GetGeneralTypes");

            //BN API function: GeneralFunctions_NET is function of passing parameter.
            dynamic TheGeneralFunctions_NET = m_BNFrameworkIntf.CallFunction("common.GetGeneralFunctions");

            dynamic logLevel = TheGeneralTypes_NET.enuLogLevels;
            dynamic TargetID = m_BNFrameworkIntf.CallFunction("logiclab.get_TargetID");
        }

        //Set Default Display
        /// <summary>
        /// SetData
        /// </summary>
        /// <param name="data"> string: Argument Node path in Logic Lab. </param>
        public void SetData(object data)
        {
            m_datapath = data as string;

            if (!m_datapath.EndsWith("/"))
            {
                m_datapath = m_datapath + "/";
            }

            for (int i = 0; i < Axis_dataGridView.ColumnCount; i++)
            {
                DataGridViewColumn gridViewColumn = Axis_dataGridView.Columns[i];
                gridViewColumn.HeaderText = TranslateCH(Axis_dataGridView.Columns[i].HeaderText);
            }

            Font my_font = new Font("宋体", 12, FontStyle.Italic);
            Axis_dataGridView.RowHeadersVisible = false;

            for (int i = 0; i < Axis_dataGridView.ColumnCount; i++)
            {
                Axis_dataGridView.Columns[i].HeaderCell.Style.Font = my_font;
            }
            Axis_dataGridView.ClearSelection();
            ECATMaster_VAR = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            ECATSlaves_VAR = ECATMaster_VAR.GetAllEnabledSlaves();

            //check MME module -- start
            dynamic OLE = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
            if (ECATSlaves_VAR.Length != 0 && OLE.Connected && !OLE.ConnectedInError)
            {
                ECATMaster_VAR.OnlineDisconnect();
                ECATMaster_VAR.OnlineConnect();
            }
            //check MME module -- end

            // Read motion parameter ECATDevices
            QuickQueryAxisStatus();
            timer1.Enabled = true;
            Tanslate_Control(splitContainer1);
        }
        /// <summary>
        /// Closing Logic Lab window or Switch Tab
        /// timer1 stop update
        /// </summary>
        /// <param name="winName"> string: Window Name </param>
        /// <returns> bool </returns>

        public bool OnClose(string winName)
        {
            timer1.Stop();
            timer1.Enabled = false;
            this.Dispose();
            return true;
        }

        private void QuickQueryAxisStatus()
        {
            dynamic axisNodes = m_BNFrameworkIntf.SelectNodesXML(m_datapath + "Axis_D");

            for (int i = 0; i < axisNodes.length; i++)
            {
                Axis_dataGridView.Rows.Add();
                Axis_dataGridView.Height += Axis_dataGridView.Rows[0].Height;

                string axisPath = m_datapath + "Axis_D[" + (i + 1) + "]";
                dynamic axisName = m_BNFrameworkIntf.DataGet(axisPath + "/@caption", 0);
                dynamic axisID = m_BNFrameworkIntf.DataGet(axisPath + "/AxisBaseSetUp/AX_ID", 0);
                dynamic axisType = m_BNFrameworkIntf.DataGet(axisPath + "/AxisBaseSetUp/AxisType", 0);
                dynamic boundDevice = m_BNFrameworkIntf.DataGet(axisPath + "/AxisBaseSetUp/OutputDevice", 0);

                if (axisType == "0")
                {
                    boundDevice = m_BNFrameworkIntf.DataGet(axisPath + "/AxisBaseSetUp/OutputDevice", 0);
                    if (boundDevice == Motion_Control_Winform.UNASSIGNED_CH_EN)
                    {
                        boundDevice = TranslateCH("<Undistributed>");
                    }
                }

                if (axisType == "1")
                {
                    boundDevice = m_BNFrameworkIntf.DataGet(axisPath + "/AxisBaseSetUp/InputDevice", 0);
                    if (boundDevice == Motion_Control_Winform.UNASSIGNED_CH_EN)
                    {
                        boundDevice = TranslateCH("<Undistributed>");
                    }
                }

                if (axisType == "2")
                {
                    boundDevice = "---";
                }

                if (axisType == "3")
                {
                    boundDevice = "---";
                }

                Axis_dataGridView.Rows[i].Cells[Axis_Name.Index].Value = axisName;
                Axis_dataGridView.Rows[i].Cells[Axis_ID.Index].Value = axisID;

                int typeIndex = Convert.ToByte(axisType);
                switch (typeIndex)
                {
                    case 0:
                        Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value = TranslateCH("Servo");
                        break;
                    case 1:
                        Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value = TranslateCH("Encoder");
                        break;
                    case 2:
                        Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value = TranslateCH("Virtual Servo");
                        break;
                    case 3:
                        Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value = TranslateCH("Virtual Encoder");
                        break;
                    default:
                        Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value = "";
                        break;
                }

                Axis_dataGridView.Rows[i].Cells[Bound_Servos.Index].Value = boundDevice;

                for (int j = 0; j < ECATSlaves_VAR.Length; j++)
                {
                    if (ECATSlaves_VAR[j].Name == boundDevice)
                    {
                        Axis_dataGridView.Rows[i].Cells[Bound_Servos.Index].Value = boundDevice;
                        break;
                    }

                    if (typeIndex == 0 || typeIndex == 1)
                    {
                        Axis_dataGridView.Rows[i].Cells[Bound_Servos.Index].Value = TranslateCH("<Undistributed>");
                    }
                    else
                    {
                        Axis_dataGridView.Rows[i].Cells[Bound_Servos.Index].Value = TranslateCH("---");
                    }
                }
            }
        }

        private void SplitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            splitContainer1.Panel1.BackColor = Color.FromArgb(34, 86, 118);
        }

        private void CircleButton1_Click(object sender, EventArgs e)
        {
            dynamic TargetID = m_BNFrameworkIntf.CallFunction("logiclab.get_TargetID");
            dynamic SourceCodeID = m_BNFrameworkIntf.CallFunction("logiclab.GetSourceCodeID");
        }

        public void Translat_Motion(object m_BNFrameworkIntf, Control control)
        {
            ResourceSet resourceSet = null;
            if (((dynamic)m_BNFrameworkIntf).CurrentLanguage() != "zh-CN")
            {
                resourceSet = resource_EN.GetResourceSet(System.Threading.Thread.CurrentThread.CurrentCulture, true, true);
            }
            if (resourceSet != null)
            {
                foreach (System.Collections.DictionaryEntry dictionaryEntry in resourceSet)
                {
                    string key = dictionaryEntry.Key.ToString();
                    string[] parts = key.Split('.');
                    string ctrlname = parts[0];
                    string attribute = parts[1];
                    object value = dictionaryEntry.Value;

                    // Recursive traversal
                    TraverseControls(control, ctrlname, attribute, value);
                }
            }
        }

        public void TraverseControls(Control control, string name, string attribute, object value)
        {
            foreach (Control c in control.Controls)
            {
                if (c.Name == name)
                {
                    if (attribute == "Text")
                    {
                        c.Text = value.ToString();

                    }

                    if (c is comBoBoxEx)
                    {
                        if (attribute == "Item")
                        {
                            comBoBoxEx comBox = (comBoBoxEx)c;
                            comBox.Items.Clear();
                            string listString = Convert.ToString(value).Trim(new char[] { '{', '}' });
                            string[] listStrs = listString.Split(',');
                            comBox.Items.AddRange(listStrs);
                        }

                    }
                }
                if (c.Controls.Count > 0)
                {
                    TraverseControls(c, name, attribute, value);
                }
            }
        }

        private dynamic TranslateCH(string str)
        {
            // Calling the Translate_Csharp method.
            return m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            dynamic OLE = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
            if (OLE == null)
            {
                m_BNFrameworkIntf.PrintMessage("OLE is null");
                return;
            }
            else if (!OLE.Connected)
            {
                for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
                {
                    dynamic axisType = Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString();

                    if (axisType == TranslateCH("Virtual Servo") || axisType == TranslateCH("Virtual Encoder"))
                    {
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "---";
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.ForeColor = System.Drawing.Color.Black;
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.White;
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Value = "--";
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.BackColor = System.Drawing.Color.White;
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.ForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Gray;
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Value = "--";
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.ForeColor = System.Drawing.Color.Black;
                        Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.BackColor = System.Drawing.Color.White;
                    }
                }

            }
            else if (OLE.ConnectedInError)
            {
                for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
                {
                    Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                    Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Gray;
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Value = "--";
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.BackColor = System.Drawing.Color.White;
                }
            }
            else
            {
                dynamic MasterState;
                bool OnlineConnected;

                Check_Debug_Status();

                OnlineConnected = ECATMaster_VAR.IsOnlineConnected;
                if (!OnlineConnected)
                {
                    ECATOnlineResult OnlineConnectResult = ECATMaster_VAR.OnlineConnect();
                }

                try
                {
                    MasterState = ECATMaster_VAR.GetMasterState();
                }
                catch
                {
                    for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
                    {
                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                    }
                    return;
                }
                MasterState = ECATMaster_VAR.GetMasterState();

                if (MasterState != ECATMasterState.Stopped)
                {
                    for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
                    {
                        dynamic axisType = Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString();

                        if (axisType == TranslateCH("Virtual Servo") || axisType == TranslateCH("Virtual Encoder"))
                        {
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "---";
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.ForeColor = System.Drawing.Color.Black;
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            if (ECATSlaves_VAR.Length == 0)
                            {
                                Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = Color.Gray;
                                Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                            }

                            for (int j = 0; j < ECATSlaves_VAR.Length; ++j)
                            {
                                if (ECATSlaves_VAR[j].Name == Axis_dataGridView.Rows[i].Cells[Bound_Servos.Index].Value.ToString())
                                {
                                    ECATCfg.ECATSlaveState SlaveState = ECATSlaves_VAR[j].GetSlaveState();
                                    if (SlaveState == ECATCfg.ECATSlaveState.Operational)
                                    {
                                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Green;
                                    }
                                    else if (SlaveState == ECATCfg.ECATSlaveState.Init)
                                    {
                                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Gray;
                                    }
                                    else if (SlaveState == ECATCfg.ECATSlaveState.PreOp)
                                    {
                                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.SteelBlue;
                                    }
                                    else if (SlaveState == ECATCfg.ECATSlaveState.SafeOperational)
                                    {
                                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Yellow;
                                    }
                                    else
                                    {
                                        Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.Red;
                                    }
                                    Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = SlaveState;
                                    break;
                                }
                                else
                                {
                                    Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                                    Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = Color.Gray;
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
                    {
                        dynamic axisType = Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString();
                        if (axisType == TranslateCH("Virtual Servo") || axisType == TranslateCH("Virtual Encoder"))
                        {
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "---";
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.ForeColor = System.Drawing.Color.Black;
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value = "Unknown";
                            Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Style.BackColor = Color.LightGray;
                        }
                    }
                }
            }
        }

        private void Check_Debug_Status()
        {
            for (int i = 0; i < Axis_dataGridView.RowCount; ++i)
            {
                byte AxisID = Convert.ToByte(Axis_dataGridView.Rows[i].Cells[Axis_ID.Index].Value);
                bool DebugResult = false;

                if (Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString() == TranslateCH("Servo") ||
                    (Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString() == TranslateCH("Virtual Servo")))
                {
                    if (Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value != null)
                    {
                        if (Axis_dataGridView.Rows[i].Cells[Axis_Status.Index].Value.ToString() != "Unknown")
                        {
                            try
                            {
                                bool bMasterOperation = (ECATMaster_VAR.GetMasterState() == ECATMasterState.Operational);
                                if (bMasterOperation || Axis_dataGridView.Rows[i].Cells[Axis_Type.Index].Value.ToString() == TranslateCH("Virtual Servo"))
                                {
                                    DebugResult = Check_Debug_Status_GDB(AxisID);
                                }
                                else
                                {
                                    DebugResult = false;
                                }
                            }
                            catch
                            {
                                DebugResult = false;
                                m_BNFrameworkIntf.PrintMessage("Communication error", 0x100);
                            }
                        }
                    }
                }
                else
                {
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Value = "---";
                    continue;
                }

                if (DebugResult)
                {
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.BackColor = Color.Green;
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.ForeColor = Color.White;
                }
                else
                {
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.BackColor = Color.White;
                    Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Style.ForeColor = Color.Black;
                }

                Axis_dataGridView.Rows[i].Cells[Debug_Status.Index].Value = DebugResult;
            }
        }



        private bool Check_Debug_Status_GDB(byte id)
        {
            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected"))
                return false;

            GDBDEVLib.Gdb conn = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");
            if (conn.Success == 0)
            {
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");

                GC.Collect();

                return false;
            }
            else
            {
                byte[] returndata = { 0x41, 0x44, 0x65, 0x62, 0x75, 0x67, id, 0x72, 0x11 };

                byte[] sendArry = new byte[9 + 33];
                returndata.CopyTo(sendArry, 0);

                bool debugStatus = false;

                try
                {
                    int timeout = 10;
                    short type = 3;
                    int command = 0x2011;
                    byte[] result = conn.PacketVARIANT(type, sendArry, timeout, command);
                    debugStatus = Convert.ToBoolean(result[4]);

                    m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                    conn = null;
                    GC.Collect();
                }
                catch
                {
                    m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                    conn = null;
                    GC.Collect();

                    return false;
                }
                return debugStatus;
            }
        }

        private void Tanslate_Control(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is Label)
                {
                    Label l = (Label)c;
                    if (l.Text == "Unit")
                    {
                        continue;
                    }
                    l.Text = TranslateCH(l.Text);

                }

                //ComBox
                if (c is comBoBoxEx)
                {
                    comBoBoxEx comBox = (comBoBoxEx)c;
                    // Translate display text
                    for (int i = 0; i < comBox.Items.Count; i++)
                    {
                        string info = comBox.GetItemText(comBox.Items[i]);
                        info = TranslateCH(info);
                        comBox.Items[i] = info;
                    }
                }

                //TabPage
                if (c is TabControl)
                {
                    TabControl tabControl = (TabControl)c;
                    for (int i = 0; i < tabControl.TabPages.Count; i++)
                    {
                        tabControl.TabPages[i].Text = TranslateCH(tabControl.TabPages[i].Text);
                    }

                }

                //RadioButton
                if (c is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)c;
                    c.Text = TranslateCH(c.Text);
                }

                //CheckBox
                if (c is CheckBox)
                {
                    CheckBox checkBox = (CheckBox)c;
                    c.Text = TranslateCH(c.Text);
                }

                //GroupBox
                if (c is GroupBox)
                {
                    GroupBox groupBox = (GroupBox)c;
                    c.Text = TranslateCH(c.Text);
                }

                if (c is Button)
                {
                    Button button = (Button)c;
                    c.Text = TranslateCH(c.Text);
                }

                if (c.Controls.Count > 0)
                {
                    Tanslate_Control(c);
                }

            }
        }

        private void SplitContainer1_Panel2_Click(object sender, EventArgs e)
        {
        }


        private void Axis_dataGridView_Click(object sender, EventArgs e)
        {
            Axis_dataGridView.Parent.Focus();

        }

        private void Axis_dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //avoid the first line is enabled when open window
            if (e.RowIndex < 0)
                return;
            Axis_dataGridView.Rows[e.RowIndex].Selected = false;
            Axis_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
        }

        private void Axis_dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            //avoid the first line is enabled when open window
            if (e.RowIndex < 0)
                return;
            Axis_dataGridView.Rows[e.RowIndex].Selected = false;
            Axis_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
        }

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lable1 = new System.Windows.Forms.Label();
            this.Axis_dataGridView = new System.Windows.Forms.DataGridView();
            this.Axis_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Axis_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Axis_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bound_Servos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Axis_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Debug_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Axis_dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Font = new System.Drawing.Font("宋体", 9F);
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.SteelBlue;

            this.splitContainer1.Panel1.Controls.Add(this.lable1);

            this.splitContainer1.Panel1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitContainer1_Panel1_Paint);
            this.splitContainer1.Panel1MinSize = 50;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.Axis_dataGridView);
            this.splitContainer1.Panel2.Click += new System.EventHandler(this.SplitContainer1_Panel2_Click);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(1263, 2000);
            this.splitContainer1.SplitterDistance = 56;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // lable1
            // 
            this.lable1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lable1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            this.lable1.ForeColor = System.Drawing.Color.White;
            this.lable1.Location = new System.Drawing.Point(362, 0);
            this.lable1.Margin = new System.Windows.Forms.Padding(0);
            this.lable1.Name = "lable1";
            this.lable1.Size = new System.Drawing.Size(627, 54);
            this.lable1.TabIndex = 1;
            this.lable1.Text = "Axis configuration/status overview" ;
            this.lable1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Axis_dataGridView
            // 
            this.Axis_dataGridView.AllowUserToAddRows = false;
            this.Axis_dataGridView.AllowUserToDeleteRows = false;
            this.Axis_dataGridView.AllowUserToResizeColumns = false;
            this.Axis_dataGridView.AllowUserToResizeRows = false;
            this.Axis_dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.Axis_dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.Axis_dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.Axis_dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Axis_dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Axis_dataGridView.ColumnHeadersHeight = 26;
            this.Axis_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Axis_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Axis_Name,
            this.Axis_ID,
            this.Axis_Type,
            this.Bound_Servos,
            this.Axis_Status,
            this.Debug_Status});
            this.Axis_dataGridView.EnableHeadersVisualStyles = false;
            this.Axis_dataGridView.Location = new System.Drawing.Point(12, 14);
            this.Axis_dataGridView.Name = "Axis_dataGridView";
            this.Axis_dataGridView.ReadOnly = true;
            this.Axis_dataGridView.RowHeadersVisible = false;
            this.Axis_dataGridView.RowHeadersWidth = 45;
            this.Axis_dataGridView.RowTemplate.Height = 27;
            this.Axis_dataGridView.Size = new System.Drawing.Size(878, 26);
            this.Axis_dataGridView.TabIndex = 1;
            this.Axis_dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Axis_dataGridView_CellClick);
            this.Axis_dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Axis_dataGridView_CellDoubleClick);
            this.Axis_dataGridView.Click += new System.EventHandler(this.Axis_dataGridView_Click);
            // 
            // Axis_Name
            // 
            this.Axis_Name.HeaderText = "Axis Name";
            this.Axis_Name.Name = "Axis_Name";
            this.Axis_Name.ReadOnly = true;
            this.Axis_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Axis_Name.Width = 85;
            // 
            // Axis_ID
            // 
            this.Axis_ID.HeaderText = "Axis ID";
            this.Axis_ID.Name = "Axis_ID";
            this.Axis_ID.ReadOnly = true;
            this.Axis_ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Axis_ID.Width = 69;
            // 
            // Axis_Type
            // 
            this.Axis_Type.HeaderText = "Axis Type";
            this.Axis_Type.Name = "Axis_Type";
            this.Axis_Type.ReadOnly = true;
            this.Axis_Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Axis_Type.Width = 85;
            // 
            // Bound_Servos
            // 
            this.Bound_Servos.HeaderText = "Bound Servos";
            this.Bound_Servos.Name = "Bound_Servos";
            this.Bound_Servos.ReadOnly = true;
            this.Bound_Servos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Bound_Servos.Width = 109;
            // 
            // Axis_Status
            // 
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            this.Axis_Status.DefaultCellStyle = dataGridViewCellStyle2;
            this.Axis_Status.HeaderText = "Axis Status";
            this.Axis_Status.Name = "Axis_Status";
            this.Axis_Status.ReadOnly = true;
            this.Axis_Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Axis_Status.Width = 101;
            // 
            // Debug_Status
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Debug_Status.DefaultCellStyle = dataGridViewCellStyle3;
            this.Debug_Status.HeaderText = "Debug Status";
            this.Debug_Status.Name = "Debug_Status";
            this.Debug_Status.ReadOnly = true;
            this.Debug_Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Debug_Status.Width = 109;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // MainMotionWinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MainMotionWinForm";
            this.Size = new System.Drawing.Size(1263, 2000);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Axis_dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private static System.Resources.ResourceManager resource_EN = new System.Resources.ResourceManager(typeof(MainMotionWinForm_EN));
        private static System.Resources.ResourceManager resource_CH = new System.Resources.ResourceManager(typeof(MainMotionWinForm_CH));
    }
}
