/*
 * Runs the ECam panel of the motion UI. The constructor builds the axis list and the default ECam
 * settings, and the button methods push settings to TaskModel to connect, start, stop, suspend,
 * reconfigure or recover the cam run. Connect sets TaskModel.Task_Setting to the gantry index and
 * then redraws the axis grid, the profile graph and the profile table, which all index
 * AxisGroup_List by Task_Setting. The editable profile grid is the source of cam points:
 * Renewal_ECamTable turns its rows into ECamCtrl_Table_data. ECamControlState holds the mode flags
 * that all these steps share.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;

using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using X3000_MotionControlUI.Properties;

using XMotion;
using static XMotion.XMotionMotionV1_ECam;

namespace X3000_MotionControlUI
{
    [ProgId("X3000_MotionControlUI.ECamWinform")]
    [Guid("6A3B1967-DF9D-4A22-9607-ABA14201DBE6")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public partial class ECamWinform
        : UserControl, IECamWinform
    {
        /// <summary>
        /// InitializeComponent must come first so the controls exist. The next two calls read
        /// TaskModel's axis groups and VirtualMaster_On, so TaskModel must already hold them.
        /// ECamControlState_Init then sets the defaults that the buttons read later.
        /// </summary>
        public ECamWinform()
        {
            InitializeComponent();
            Init_Axis_List();
            Init_ECam_Axis_List_Data();
            ECamControlState_Init();
        }

        #region #1. Init & Initial Value & Delegate Event
        /// <summary>
        /// Builds TempAxisInform_List from the gantry axes, then the joint axes, then the virtual
        /// master axes when that mode is on, so positions in the list follow that order. Example: 3
        /// gantry, 2 joint and 1 virtual axis give 6 entries, with the virtual axis at index 5.
        /// Each Concat makes a new list, so calling this again, as Connect does, replaces the list
        /// instead of growing it.
        /// </summary>
        private void Init_Axis_List()
        {
            if (TaskModel.VirtualMaster_On == true)
            {
                TempAxisInform_List = new List<AxisInform>();
                TempAxisInform_List = TempAxisInform_List.Concat(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List).ToList();
                TempAxisInform_List = TempAxisInform_List.Concat(TaskModel.Joint_AxisGroup.AxisInform_List).ToList();
                TempAxisInform_List = TempAxisInform_List.Concat(TaskModel.VirtualMaster_AxisGroup.AxisInform_List).ToList();
            }
            else
            {
                TempAxisInform_List = new List<AxisInform>();
                TempAxisInform_List = TempAxisInform_List.Concat(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List).ToList();
                TempAxisInform_List = TempAxisInform_List.Concat(TaskModel.Joint_AxisGroup.AxisInform_List).ToList();
            }
        }
        /// <summary>
        /// Sets the two master flags so exactly one is true, following TaskModel.VirtualMaster_On.
        /// Only gantry mode adds group 0 to ECamControl_AxisGroup_List. In virtual mode the list is
        /// left as a new, empty list.
        /// </summary>
        private void Init_ECam_Axis_List_Data()
        {
            ECamControlState.ECamControl_AxisGroup_List = new List<System.Int32>();

            if (TaskModel.VirtualMaster_On == true)
            {
                ECamControlState.VirtualMaster_On = true;
                ECamControlState.MasterGantry_On = false;
            }
            else
            {
                ECamControlState.VirtualMaster_On = false;
                ECamControlState.MasterGantry_On = true;
                ECamControlState.ECamControl_AxisGroup_List.Add(0);
            }
        }
        /// <summary>
        /// These defaults are applied only at construction. Btn_ECam_Connect calls
        /// ECamControlState_Local_Init instead, so values changed later survive a reconnect.
        /// PSO_Start does not read the PSO_* defaults set here; it takes its values from the
        /// controls.
        /// </summary>
        private void ECamControlState_Init()
        {
            ECamControlState.IsBuffer_AutoMode = true;

            ECamControlState.SelfMotion_Enable = false;
            ECamControlState.UsePSO = false;

            ECamControlState.SlaveMove_MaxVelocity = 500;
            ECamControlState.SlaveMove_Acceleration = 3000;
            ECamControlState.SlaveMove_Deceleration = 3000;
            ECamControlState.SlaveMove_Jerk = 30000;
            ECamControlState.SlaveMove_AccelerationJerk = 0.85;
            ECamControlState.SlaveMove_DecelerationJerk = 0.85;


            ECamControlState.ECamConnectOption_Selected = 0;
            ECamControlState.ECamShiftOption_Selected = 0;
            ECamControlState.ECamLoopCount = 1;
            ECamControlState.ECamLoopCount_Default = true;

            ECamControlState.ECamPathRecording_Enable = false;

            ECamControlState.VirtualMaster_Loop = 1;
            ECamControlState.CompletedLoopData_Clear = false;
            ECamControlState.TotalTime = 3000;

            ECamControlState.ECamScaleNumerator = 1;
            ECamControlState.ECamScaleDenominator = 1;


            ECamControlState.PSO_OutputNumber = 2;
            ECamControlState.PSO_OutputMode = 1;
            ECamControlState.PSO_UseLookUpTable = false;
            ECamControlState.PSO_LookUpTableRange = 1;
            ECamControlState.PSO_LookUpTablePosUnit = 0.1;
            ECamControlState.PSO_CenterPosition = 0;

        }
        /// <summary>
        /// The velocity comes from axis 1 of group 0, a fixed index rather than Task_Setting. It is
        /// read before ECamTabel_Draw refreshes VelocityMax, so it uses the value cached by an
        /// earlier refresh. ECamTabel_Draw empties the profile grid, so RenewalECamProfileTable
        /// then adds one row from the text boxes to an empty grid and rebuilds the table data from
        /// that single row.
        /// </summary>
        private void ECamControlState_Local_Init(int Task_index, int GantryAxis_index)
        {
            ECamControlState.ECamMaster_Move_Completed = false;

            ECamControlState.ECamMaster_Move_Velocity = TaskModel.CartesianMachine.AxisGroup_List[0].AxisInform_List[1].VelocityMax;

            ECamTabel_Draw();
            ECamGraph_Draw();
            RenewalECamProfileTable();
        }
        #endregion #1. Init & Initial Value & Delegate Event

        #region #2. Btn Control Method
        /// <summary>
        /// Refreshes the status boxes from TaskModel. Each value shown is whatever the driver call
        /// leaves in its out parameter.
        /// </summary>
        public void textBox_DisplayUpdate()
        {
            ULONG tempulong = new ULONG();

            XMotionStatus err = TaskModel.VirtualControlDataTask[0].GantryCell_Agent.get_XM_Error(ref tempulong);
            double tempdouble = new double();

            if (TaskModel.VirtualMaster_On == true)
            {
                // The virtual master position is taken from axis 0 of the virtual master group. In
                // gantry mode the box shows 0.
                XMotionStatus value_GetPos = TaskModel.VirtualMaster_AxisGroup.Get_ActualCommandPosition(TaskModel.VirtualMaster_AxisGroup.AxisInform_List[0].Channel, TaskModel.VirtualMaster_AxisGroup.AxisInform_List[0].AxisNo, out tempdouble);
                textBox_VirtualMaster_cmdPos.Text = tempdouble.ToString();
            }
            else
            {
                tempdouble = 0;
                textBox_VirtualMaster_cmdPos.Text = tempdouble.ToString();

            }

            XMotionStatus value_GetVel = TaskModel.CartesianMachine.Get_ActualCommandVelocity(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[1].Channel, TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[1].AxisNo, out double ActVelocity);
            textBox_MasterGantry_ActVelocity.Text = ActVelocity.ToString();

            // The gantry position shown is the sum of the command positions of axes 1 and 2.
            // Example: 10.5 and 0.5 display as 11.
            XMotionStatus value_GetPos1 = TaskModel.CartesianMachine.Get_ActualCommandPosition(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[1].Channel, TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[1].AxisNo, out double ActPosition1);
            XMotionStatus value_GetPos2 = TaskModel.CartesianMachine.Get_ActualCommandPosition(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[2].Channel, TaskModel.CartesianMachine.AxisGroup_List[TaskModel.GantryIndex].AxisInform_List[2].AxisNo, out double ActPosition2);
            double ActPosition = ActPosition1 + ActPosition2;
            textBox_MasterGantry_ActPosition.Text = ActPosition.ToString();


            // Shows the log request number reported for the current Task_Setting.
            XMotionStatus value_XmlogCh = TaskModel.CartesianMachine.get_XmLogRequestNum(TaskModel.Task_Setting, out uint XmlogCh);
            textBox_XmlogCh.Text = XmlogCh.ToString();
        }
        /// <summary>
        /// Builds a snapshot of the PSO controls and sends it for task 0 in a single call.
        /// </summary>
        public void PSO_Start()
        {
            PSO_Control_UIState PSO_UI = new PSO_Control_UIState();
            PSO_UI.IsBuffer_AutoMode = comboBox_IsBuffer.SelectedIndex;

            PSO_UI.OutputNumber = (int)textBox_PSO_output_number.Value;
            PSO_UI.OuputMode = comboBox_PSO_output_mode.SelectedIndex;

            if (checkBox_LUT_Enable.Checked == true)
            {
                PSO_UI.UseLookUpTable = true;
            }
            else
            {
                PSO_UI.UseLookUpTable = false;
            }

            // Maps the combo index to a range starting at 1. Example: index 0 sends 1 and index 2
            // sends 3.
            PSO_UI.LookUpTableRange = comboBox_LUT_Range.SelectedIndex + 1;
            // This stores the combo index itself, not a resolution value.
            PSO_UI.LookUpTablePosUnit = comboBox_LUT_Resolution.SelectedIndex;
            // double.Parse uses the current culture and throws on empty or non-numeric text. In
            // that case ECam_PSO_Start is never reached.
            PSO_UI.CenterPosition = double.Parse(textBox_center_position.Text);

            TaskModel.ECam_PSO_Start(0, PSO_UI);
        }

        /// <summary>
        /// Pushes the buffer/auto combo index for task 0. Every ECam command button calls this
        /// first, so TaskModel has the current combo choice before the command runs.
        /// </summary>
        public void ECamControl_Btn_Config()
        {
            TaskModel.ECam_Setting_Config(0, comboBox_IsBuffer.SelectedIndex);
        }
        /// <summary>
        /// Copies the check box into ECamControlState. It always leaves exactly one of the two
        /// master flags true.
        /// </summary>
        public void Btn_ECam_UseVirtualMaster_Check()
        {
            bool flag = checkBox_UseVirtualMastger.Checked;

            if (flag == true)
            {
                ECamControlState.VirtualMaster_On = true;
                ECamControlState.MasterGantry_On = false;
                // With -1, ECamGraph_Draw clears the chart and returns, so no profile is drawn in
                // virtual master mode until a slave index is set.
                ECamControlState.AxisGroup_Selected = -1;
            }
            else
            {
                ECamControlState.VirtualMaster_On = false;
                ECamControlState.MasterGantry_On = true;
                // Index 0 makes the first axis of the Task_Setting group the slave that
                // ECamGraph_Draw plots.
                ECamControlState.AxisGroup_Selected = 0;
            }
        }
        /// <summary>
        /// Mirrors the self-motion check box into SelfMotion_Enable.
        /// </summary>
        public void Btn_ECam_SelfMotion_Check()
        {
            bool flag = checkbox_selfmotion.Checked;

            if (flag == true)
            {
                ECamControlState.SelfMotion_Enable = true;
            }
            else
            {
                ECamControlState.SelfMotion_Enable = false;
            }

        }
        /// <summary>
        /// Mirrors the PSO check box into UsePSO.
        /// </summary>
        public void Btn_ECam_PSO_Check()
        {
            bool flag = checkbox_PSO.Checked;

            if (flag == true)
            {
                ECamControlState.UsePSO = true;
            }
            else
            {
                ECamControlState.UsePSO = false;
            }

        }
        /// <summary>
        /// Builds the full connect sequence: refresh the axis list, push the config, choose the
        /// task, redraw, then connect.
        /// </summary>
        public void Btn_ECam_Connect()
        {
            Init_Axis_List();
            ECamControl_Btn_Config();

            // Task_Setting must be set before the local init because the grid and graph methods
            // index AxisGroup_List by it.
            TaskModel.Task_Setting = TaskModel.GantryIndex;

            ECamControlState_Local_Init(0, 0); //(target_task, target_group)

            if (ECamControlState.VirtualMaster_On == true)
            {
                // In virtual mode the cam master is axis 0 of the virtual master group.
                TaskModel.ECam_Connect(TaskModel.Task_Setting, TaskModel.VirtualMaster_AxisGroup.AxisInform_List[0].AxisNo);
            }
            else
            {
                // In gantry mode the master is axis 0 of AxisGroup_List[1], a fixed index that
                // does not follow GantryIndex.
                TaskModel.ECam_Connect(TaskModel.Task_Setting, TaskModel.CartesianMachine.AxisGroup_List[1].AxisInform_List[0].AxisNo);
            }
        }

        public void Btn_ECam_Start()
        {
            // The branch below reads ECamControlState.IsBuffer_AutoMode. In this file only
            // ECamControlState_Init sets it, to true. The combo choice reaches TaskModel only
            // through ECamControl_Btn_Config.
            ECamControl_Btn_Config();

            if (ECamControlState.IsBuffer_AutoMode == false) // Buffer Mode
            {
                TaskModel.ECamBuffer_Start();
            }
            else
            {
                TaskModel.ECamAuto_Start();
            }
        }
        /// <summary>
        /// Stops the cam run, then issues positive moves on two axes starting from the current
        /// command position.
        /// </summary>
        public void Btn_ECam_Stop()
        {
            ECamControl_Btn_Config();

            TaskModel.ECam_Stop();

            // The base position is read from axis 1 of group 0, whatever Task_Setting is.
            XMotionStatus value_GetPos = XMotionCls.XMotion.get_RcmdPosition(TaskModel.CartesianMachine.AxisGroup_List[0].AxisInform_List[1].AxDataUnit.Ch, TaskModel.CartesianMachine.AxisGroup_List[0].AxisInform_List[1].AxDataUnit.CmdAxisA);

            // Both moves target that position plus 10. Example: a command position of 100 sends
            // 110 to both calls. The only difference between the two calls is the first argument,
            // 1 and then 2.
            TaskModel.CartesianMachine.AxisMove(1, 0, 25, value_GetPos.Value + 10, MotionIdMap.E_POSITIVE);
            // The 50 ms pause separates the two move commands and blocks the UI thread for that
            // time.
            System.Threading.Thread.Sleep(50);
            TaskModel.CartesianMachine.AxisMove(2, 0, 25, value_GetPos.Value + 10, MotionIdMap.E_POSITIVE);
        }

        public void Btn_ECam_Suspend()
        {
            ECamControl_Btn_Config();

            TaskModel.ECam_Suspend();
        }

        /// <summary>
        /// Unlike the other buttons, this also passes the shift type combo index to TaskModel.
        /// </summary>
        public void Btn_ECam_Reconfig()
        {
            ECamControl_Btn_Config();

            TaskModel.Switch_ECAM_Setting_Config(0, (int)comboBox_IsBuffer.SelectedIndex, comboBox_ECamShiftType.SelectedIndex);
        }

        public void Btn_ECam_Recovery()
        {
            ECamControl_Btn_Config();

            TaskModel.ECam_Recovery();

        }
        #endregion #2. Btn Control Method

        #region #3. Basics
        /// <summary>
        /// Adds a row, rebuilds the table data, then numbers the combo 1..n. The bound is re-read
        /// on each pass, so an added item lengthens the loop. With an empty combo the body runs
        /// once per profile row.
        /// </summary>
        private void RenewalECamProfileTable()
        {
            // The row is added first so that Renewal_ECamTable, which reads every grid row,
            // includes it.
            Btn_ECamTable_setRunDataTable();

            if (RunDataList != null)
            {
                Renewal_ECamTable();
                for (int i = 0; i < Math.Max(RunDataList.Count, CurrentTaskNum_comboBox.Items.Count); i++)
                {
                    if (RunDataList.Count != CurrentTaskNum_comboBox.Items.Count)
                    {
                        CurrentTaskNum_comboBox.Items.Add(CurrentTaskNum_comboBox.Items.Count + 1);
                    }

                    if (RunDataList.Count < CurrentTaskNum_comboBox.Items.Count)
                    {
                        CurrentTaskNum_comboBox.Items.Remove(CurrentTaskNum_comboBox.Items.Count);
                    }
                }

                // Picks the first entry when nothing is selected, so the combo is not left blank
                // once it has items.
                if (CurrentTaskNum_comboBox.SelectedIndex < 0 && CurrentTaskNum_comboBox.Items.Count > 0)
                {
                    CurrentTaskNum_comboBox.SelectedIndex = 0;
                }

            }
        }

        /// <summary>
        /// Writes one property of each axis in the group into the axis grid. It returns 0 on
        /// success and -1 after logging an exception. Callers in this file ignore the result.
        /// </summary>
        private int SetDataGridTable(AxisGroup ClassParameter, string PropertyName)
        {
            // Every property goes to column 1. In a run of calls, each call overwrites the
            // previous one, so the cell ends up holding the last property written. The AxisInform
            // fields still keep each value that was read.
            int target_dataGrid = 1;

            try
            {
                // The loop variable is a row index. Grid rows beyond the axis count stay
                // unchanged, and axes beyond the row count are skipped. An unknown PropertyName
                // writes nothing and still returns 0.
                for (int col = 0; col < dataGridView_ECam_Axis_List.Rows.Count; col++)
                {
                    if (ClassParameter.AxisInform_List.Count > col)
                    {
                        if (PropertyName == "AxisAlias")
                        {
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = ClassParameter.AxisInform_List[col].AxisAlias;
                        }
                        else if (PropertyName == "AxisNo")
                        {
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = ClassParameter.AxisInform_List[col].AxisNo;
                        }
                        else if (PropertyName == "UnitPerPulse")
                        {
                            double tempUnitPerPulse = 0; ;

                            XMotionStatus returnStatus;
                            // The value read is stored both in the grid and in the axis's
                            // AxisInform. This is how UnitPerPulse, VelocityMax and the other
                            // cached fields read elsewhere get refreshed.
                            returnStatus = XMotionCls.XMotion.get_UnitPerPulse(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempUnitPerPulse);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempUnitPerPulse;

                            ClassParameter.AxisInform_List[col].UnitPerPulse = tempUnitPerPulse;

                        }
                        else if (PropertyName == "VelocityMax")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_VelocityProfileMax(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].VelocityMax = tempDouble;
                        }
                        else if (PropertyName == "Acceleration")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_Acceleration(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].Acceleration = tempDouble;
                        }
                        else if (PropertyName == "Deceleration")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_Deceleration(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].Deceleration = tempDouble;
                        }
                        else if (PropertyName == "Jerk")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_Jerk(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].Jerk = tempDouble;
                        }
                        else if (PropertyName == "AccelerationJerk")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_AccelerationJerk(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].AccelerationJerk = tempDouble;
                        }
                        else if (PropertyName == "DecelerationJerk")
                        {
                            XMotionStatus ReturnState;
                            double tempDouble = 0;

                            ReturnState = XMotionCls.XMotion.get_DecelerationJerk(ClassParameter.Channel, ClassParameter.AxisInform_List[col].AxisNo, out tempDouble);
                            dataGridView_ECam_Axis_List.Rows[col].Cells[target_dataGrid].Value = tempDouble;

                            ClassParameter.AxisInform_List[col].DecelerationJerk = tempDouble;
                        }
                    }
                }

                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return -1;
            }
        }

        private void ECamTabel_Draw()
        {
            // Clears the profile rows. ECamControlState_Local_Init relies on this so that
            // RenewalECamProfileTable starts from an empty grid.
            dataGridViewECamProfileTable.Rows.Clear();


            // Both the constructor and the check box leave one of these flags true, so this block
            // normally runs. Tab pages are cleared only inside it.
            if (ECamControlState.VirtualMaster_On == true || ECamControlState.MasterGantry_On == true)
            {
                tabControl_ECam_Axis_List.TabPages.Clear();
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "AxisAlias");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "AxisNo");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "UnitPerPulse");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "VelocityMax");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "Acceleration");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "Deceleration");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "Jerk");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "AccelerationJerk");
                SetDataGridTable(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting], "DecelerationJerk");
                // Joint axis rows are written only when User_AxisConunt is positive. They go to
                // the same rows as the gantry group, starting from row 0.
                if (TaskModel.Joint_AxisGroup.User_AxisConunt > 0)
                {
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "AxisAlias");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "AxisNo");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "UnitPerPulse");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "VelocityMax");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "Acceleration");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "Deceleration");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "Jerk");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "AccelerationJerk");
                    SetDataGridTable(TaskModel.Joint_AxisGroup, "DecelerationJerk");
                }
            }

            // The virtual master group is written last, so its values replace the earlier ones in
            // the rows it covers.
            if (ECamControlState.VirtualMaster_On == true)
            {
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "AxisAlias");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "AxisNo");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "UnitPerPulse");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "VelocityMax");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "Acceleration");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "Deceleration");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "Jerk");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "AccelerationJerk");
                SetDataGridTable(TaskModel.VirtualMaster_AxisGroup, "DecelerationJerk");
            }
        }

        private void ECamGraph_Draw()
        {
            // The chart is cleared before any check, so an early return leaves it empty.
            ECam_ProfileGraph.Series.Clear();
            Series Graph_series = new Series();

            Graph_series.XValueType = ChartValueType.Double;
            Graph_series.YValueType = ChartValueType.Double;

            int Ch = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].Channel;

            int masterDeviceID = 0;

            // The master axis choice here follows TaskModel.VirtualMaster_On. The read branch
            // below follows ECamControlState.VirtualMaster_On, which the check box can change.
            if (TaskModel.VirtualMaster_On == true)
            {
                masterDeviceID = TaskModel.VirtualMaster_AxisGroup.AxisInform_List[0].AxisNo;
            }
            else
            {
                masterDeviceID = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[0].AxisNo;
            }

            // No slave axis is selected, so there is no profile to draw.
            if (ECamControlState.AxisGroup_Selected < 0)
            {
                return;
            }

            int slaveDeviceID = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[ECamControlState.AxisGroup_Selected].AxisNo;

            ECAMProperty ecam = new ECAMProperty();

            XMotion_AxisGroup temp_AxisGroup = new XMotion_AxisGroup();
            temp_AxisGroup.AxisInform_List = new List<AxisInform>();
            temp_AxisGroup.Channel = Ch;

            // Maps ECamShiftOption_Selected: 1 gives master only, 2 gives slave and master, and
            // any other value, including the default 0, gives slave only.
            ECAMShift shift = ECAMShift.E_SHIFT_SLAVE_ONLY;

            if (ECamControlState.ECamShiftOption_Selected == 1)
            {
                shift = ECAMShift.E_SHIFT_MASTER_ONLY;
            }
            else if (ECamControlState.ECamShiftOption_Selected == 2)
            {
                shift = ECAMShift.E_SHIFT_SLAVE_AND_MASTER;
            }

            XMotionStatus ReturnStatus;

            if (ECamControlState.VirtualMaster_On == true)
            {
                // In virtual mode the use-file flag for this task is cleared before the table is
                // read.
                if (TaskModel.ECAM_UseFile_Flag[TaskModel.Task_Setting] == true)
                {
                    TaskModel.ECAM_UseFile_Flag[TaskModel.Task_Setting] = false;
                }

                ReturnStatus = TaskModel.CartesianMachine.ECAM_Table_Read_Start(temp_AxisGroup, masterDeviceID, slaveDeviceID, ref ecam, 1000, ECamControlState.ECamTableName, shift);
            }
            else
            {
                // In gantry mode the read passes 0 as the master device ID instead of
                // masterDeviceID.
                ReturnStatus = TaskModel.CartesianMachine.ECAM_Table_Read_Start(temp_AxisGroup, 0, slaveDeviceID, ref ecam, 1000, ECamControlState.ECamTableName, shift);
            }

            Console.WriteLine("PointCount : " + ecam.PointCount.ToString());

            double targetPos = 0;
            double xPos = 0;
            double factor = 1;
            // Only in gantry mode with the use-file flag set do the plot offsets start from the
            // current command positions of the selected axis and axis 0. Otherwise both offsets
            // stay 0.
            if ((ECamControlState.VirtualMaster_On == false) && TaskModel.ECAM_UseFile_Flag[TaskModel.Task_Setting] == true)
            {
                XMotionStatus tempReturn = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].Get_ActualCommandPosition(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[ECamControlState.AxisGroup_Selected].Channel, TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[ECamControlState.AxisGroup_Selected].AxisNo, out targetPos);
                XMotionStatus tempReturn1 = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].Get_ActualCommandPosition(TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[0].Channel, TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[0].AxisNo, out xPos);

                if (ECamControlState.AxisGroup_Selected == 3)
                {
                    factor = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[4].UnitPerPulse;
                }
                else
                {
                    factor = TaskModel.CartesianMachine.AxisGroup_List[TaskModel.Task_Setting].AxisInform_List[1].UnitPerPulse;
                }
            }

            // The first point's positions are added to the offsets after it is plotted, so every
            // later point is shifted by the first point as well. Example: offsets 0, a first
            // master 10 plotted at 10, then a second master 20 plotted at 30.
            for (int i = 0; i < ecam.PointCount; i++)
            {
                Graph_series.Points.AddXY(xPos + ecam.TablePoint[i].MasterPos, targetPos + ecam.TablePoint[i].SlavePos);
                if (i == 0)
                {
                    xPos += ecam.TablePoint[i].MasterPos;
                    targetPos += ecam.TablePoint[i].SlavePos;
                }
            }

            ECam_ProfileGraph.Series.Add(Graph_series);
        }

        #endregion #3. Basics

        #region #4. ECAM Graph and File and Teaching
        /// <summary>
        /// Appends one profile row built from the three text boxes. Unless waypoint click mode is
        /// on, the grid is capped at 100 rows.
        /// </summary>
        private void Btn_ECamTable_setRunDataTable()
        {
            int DataID;
            double[] ProfilePosition = new double[3];
            double[] DataPosition = new double[3];
            double FinalProfilePosition;

            if (ECamControlState.ECamWayPoint_clickOn == false)
            {
                // Extra rows are trimmed from index 100 onward. Example: 103 rows lose three rows
                // at index 100, leaving 100. The last row's ID cell is made editable and nothing
                // is added.
                if (dataGridViewECamProfileTable.Rows.Count > 100)
                {
                    int ExcessiveRowCount = dataGridViewECamProfileTable.Rows.Count - 100;
                    for (int i = 1; i <= ExcessiveRowCount; i++)
                    {
                        dataGridViewECamProfileTable.Rows.RemoveAt(100);
                    }
                    dataGridViewECamProfileTable.Rows[99].Cells["ID_col"].ReadOnly = false;
                    return;
                }
                if (dataGridViewECamProfileTable.Rows.Count == 100)
                {
                    dataGridViewECamProfileTable.Rows[99].Cells["ID_col"].ReadOnly = false;
                    return;
                }
            }

            // With waypoint click mode on and 100 or more rows, the cap block is skipped. The text
            // is still parsed, but the size check below adds no row.
            DataID = dataGridViewECamProfileTable.Rows.Count;
            ProfilePosition[0] = Convert.ToDouble(textBox_ECam_Profile_Slave_Struct_pos.Text);
            DataPosition[0] = Convert.ToDouble(textBox_ECam_Profile_Master_Struct_pos.Text);
            FinalProfilePosition = Convert.ToDouble(textBox_ECam_Profile_Slave_Final_pos.Text);

            if (dataGridViewECamProfileTable.Rows.Count < 100)
            {
                if (dataGridViewECamProfileTable.Rows.Count == 0)
                {
                    dataGridViewECamProfileTable.Rows.Add(DataID + 1
                        , radioButton_ECam_AbsMaster.Checked, ProfilePosition[0], DataPosition[0], radioButton_ECam_AbsSlave.Checked, FinalProfilePosition);
                }
                else
                {
                    dataGridViewECamProfileTable.Rows.Add(DataID + 1
                        , radioButton_ECam_AbsMaster.Checked, ProfilePosition[0], DataPosition[0], radioButton_ECam_AbsSlave.Checked, FinalProfilePosition);
                    // Once a new row exists, the previous row's ID becomes read-only. Example:
                    // with 3 rows, the new row gets ID 4 and row index 2 is locked.
                    dataGridViewECamProfileTable.Rows[DataID - 1].Cells["ID_col"].ReadOnly = true;
                }

            }
        }

        private void Btn_ECamTable_SelectData()
        {
        }

        private void Btn_ECamTable_setRunDataTable_Clear()
        {
            dataGridViewECamProfileTable.Rows.Clear();
        }

        /// <summary>
        /// Inserts a recorded waypoint at the current row, or appends it when there is no current
        /// cell.
        /// </summary>
        private void recordButton_Click()
        {
            int profileIndex = dataGridViewECamProfileTable.CurrentCell == null ? dataGridViewECamProfileTable.Rows.Count : dataGridViewECamProfileTable.CurrentCell.RowIndex;

            double[] RunProfilePosition = new double[3];
            // The warning does not stop the method; the row is still recorded.
            if (radioButton_ECam_AbsMaster.Checked == false)
            {
                MessageBox.Show("Only Absolute Master is available !!!");
            }
            RunProfilePosition[0] = ECamControlState.recordStructMasterPos;
            RunProfilePosition[1] = ECamControlState.recordStructSlavePos;

            if (profileIndex < dataGridViewECamProfileTable.Rows.Count)
            {
                dataGridViewECamProfileTable.Rows.Insert(profileIndex);
            }
            else
            {
                dataGridViewECamProfileTable.Rows.Add();
            }

            dataGridViewECamProfileTable[0, profileIndex].Value = profileIndex + 1;
            dataGridViewECamProfileTable[1, profileIndex].Value = true;
            // The first row takes the recorded position as is. Later rows take the previous
            // row's value plus the recorded position. Example: previous 40 plus recorded 5 gives
            // 45.
            dataGridViewECamProfileTable[2, profileIndex].Value = profileIndex == 0 ?
                RunProfilePosition[0] : Convert.ToDouble(dataGridViewECamProfileTable[2, profileIndex - 1].Value) + RunProfilePosition[0];
            // Column 3 accumulates the recorded slave position in the same way.
            dataGridViewECamProfileTable[3, profileIndex].Value = profileIndex == 0 ?
                RunProfilePosition[1] : Convert.ToDouble(dataGridViewECamProfileTable[3, profileIndex - 1].Value) + RunProfilePosition[1];
            // If neither slave radio button is checked, column 4 of the new row is left unset.
            if (radioButton_ECam_AbsSlave.Checked == true)
            { dataGridViewECamProfileTable[4, profileIndex].Value = true; }
            else if (radioButton_ECam_RelSlave.Checked == true)
            { dataGridViewECamProfileTable[4, profileIndex].Value = false; }
        }

        /// <summary>
        /// Swaps the current row with the one above it. Row 0, and the case where no row is
        /// selected, cause no swap at row 0.
        /// </summary>
        private void Btn_ECamTable_Move_Upper_RunProfile()
        {
            int CurrRunDataListCount = dataGridViewECamProfileTable.CurrentCell == null ? dataGridViewECamProfileTable.Rows.Count : dataGridViewECamProfileTable.CurrentCell.RowIndex;
            if (CurrRunDataListCount == 0) return;
            // Moving row 99 up makes row 98's ID cell editable again.
            if (CurrRunDataListCount == 99) dataGridViewECamProfileTable.Rows[98].Cells["ID_col"].ReadOnly = false;
            string[] CopiedString = new string[5];
            for (int i = 0; i < 5; i++)
            {
                // The row that moves down receives the string forms of its values, while the row
                // that moves up keeps its original values. ToString throws if a cell is empty.
                CopiedString[i] = dataGridViewECamProfileTable[i, CurrRunDataListCount].Value.ToString();
                dataGridViewECamProfileTable[i, CurrRunDataListCount].Value = dataGridViewECamProfileTable[i, CurrRunDataListCount - 1].Value;

                dataGridViewECamProfileTable[i, CurrRunDataListCount - 1].Value = CopiedString[i];
            }
        }

        /// <summary>
        /// Deletes the current row, or the last row when there is no current cell. Row 0 is never
        /// deleted.
        /// </summary>
        private void Btn_ECamTable_Delete_RunProfile()
        {
            int CurrRunDataListCount = dataGridViewECamProfileTable.CurrentCell == null ? dataGridViewECamProfileTable.Rows.Count - 1 : dataGridViewECamProfileTable.CurrentCell.RowIndex;
            if (CurrRunDataListCount <= 0) return;
            dataGridViewECamProfileTable.Rows.RemoveAt(CurrRunDataListCount);
            if (CurrRunDataListCount == 99) dataGridViewECamProfileTable.Rows[98].Cells["ID_col"].ReadOnly = false;

            // After a deletion the IDs are renumbered 1..n so they stay in sequence.
            for (int i = 0; i < dataGridViewECamProfileTable.Rows.Count; i++)
            {
                dataGridViewECamProfileTable[0, i].Value = i + 1;
            }

            // The start and final text boxes are refilled from the new last row: columns 2, 3 and
            // 2 in that order.
            textBox_ECam_Profile_Slave_Struct_pos.Text = dataGridViewECamProfileTable[2,
                dataGridViewECamProfileTable.Rows.Count - 1].Value.ToString();

            textBox_ECam_Profile_Master_Struct_pos.Text = dataGridViewECamProfileTable[3,
                dataGridViewECamProfileTable.Rows.Count - 1].Value.ToString();

            textBox_ECam_Profile_Slave_Final_pos.Text = dataGridViewECamProfileTable[2,
                dataGridViewECamProfileTable.Rows.Count - 1].Value.ToString();
        }

        /// <summary>
        /// Swaps the current row with the one below it.
        /// </summary>
        private void Btn_ECamTable_Move_Down_RunProfile()
        {
            int CurrRunDataListCount = dataGridViewECamProfileTable.CurrentCell == null ? dataGridViewECamProfileTable.Rows.Count : dataGridViewECamProfileTable.CurrentCell.RowIndex;
            // Returns when the row is the last one or beyond. Example: with 5 rows, index 3 can
            // move down but index 4 returns.
            if (CurrRunDataListCount > (dataGridViewECamProfileTable.Rows.Count - 2)) return;
            string[] CopiedString = new string[5];
            for (int i = 0; i < 5; i++)
            {
                CopiedString[i] = dataGridViewECamProfileTable[i, CurrRunDataListCount].Value.ToString();
                dataGridViewECamProfileTable[i, CurrRunDataListCount].Value = dataGridViewECamProfileTable[i, CurrRunDataListCount + 1].Value;

                dataGridViewECamProfileTable[i, CurrRunDataListCount + 1].Value = CopiedString[i];
            }
        }

        private void ClearTable_btn_Click()
        {
            dataGridViewECamProfileTable.Rows.Clear();
        }

        /// <summary>
        /// Rebuilds ECamCtrl_Table_data from the grid. It sizes the data by the points reported
        /// across the gantries and fills up to four axis slots.
        /// </summary>
        private void Renewal_ECamTable()
        {
            XMotion_AxisGroup CurSelectedGantry = TaskModel.GantryBot;

            int ecam_alive_count = 0;

            List<TABLE_POINT> CurrentRunDataList = new List<TABLE_POINT>();

            // CurrentRunDataList is replaced on each pass, so after the loop it holds only the
            // last gantry's list. ecam_alive_count, by contrast, sums getCount over every gantry
            // that has points.
            for (int i = 0; i < Machine.CartesianGantryCount; i++)
            {
                int getCount = CurSelectedGantry.Convert_DataSetTo_TableList(i,out CurrentRunDataList);
                if (CurrentRunDataList.Count() > 0)
                {
                    Console.WriteLine("Slave_id {0} points {1}", i, CurrentRunDataList.Count());

                    ecam_alive_count += getCount;
                }
            }
            if (CurrentRunDataList.Count() <= 0)
            {
                Console.WriteLine("Empty!!!");
            }


            ECamCtrl_Table_data = new ECAM_PROFILE_DATA(ecam_alive_count);

            int count = dataGridViewECamProfileTable.Rows.Count;


            int ecam_target = 1;
            // When the last gantry's list is empty, all four slots are marked off. Otherwise each
            // slot gets its own list built from the same grid rows.
            for (int col = 0; col < 4; col++)
            {
                if (CurrentRunDataList.Count() == 0)
                {
                    ECamCtrl_Table_data.TableAxis_State[col] = false;
                    continue;
                }

                List<TABLE_POINT> list_tp = new List<TABLE_POINT>();

                for (int i = 0; i < count; i++)
                {
                    TABLE_POINT temp_tp = new TABLE_POINT();

                    temp_tp.TableNo = i;
                    // The master position is the absolute value from column 2.
                    temp_tp.MasterPos = Convert.ToDouble(dataGridViewECamProfileTable[2, i].Value);

                    temp_tp.MasterPos_Update_Flag = Convert.ToBoolean(dataGridViewECamProfileTable[1, i].Value);

                    if (i == 0)
                    {
                        temp_tp.SlavePos = Convert.ToDouble(dataGridViewECamProfileTable[3, 0].Value);

                    }
                    else
                    {
                        // The slave position is the step from the previous row's column 3 value.
                        // Example: column 3 values 0, 5 and 12 give 0, 5 and 7.
                        temp_tp.SlavePos = Convert.ToDouble(dataGridViewECamProfileTable[3, i].Value) - Convert.ToDouble(dataGridViewECamProfileTable[3, i - 1].Value);
                    }

                    temp_tp.SlavePos_Update_Flag = Convert.ToBoolean(dataGridViewECamProfileTable[4, i].Value);

                    list_tp.Add(temp_tp);
                }


                ECamCtrl_Table_data.TableAxis_State[col] = true;
                // Slot indexes start at 1 and rise only for built slots. Example: four built slots
                // give 1, 2, 3 and 4.
                ECamCtrl_Table_data.TablePoint_List_index[col] = ecam_target;
                ECamCtrl_Table_data.TablePointCount[col] = list_tp.Count;
                // Each slot's points are added to TablePoint_List with +=, in slot order.
                ECamCtrl_Table_data.TablePoint_List += list_tp;
                ecam_target++;
            }
        }

        private void ReadExistedProfile_Click()
        {
        }

        /// <summary>
        /// Sleeps in 100 ms steps with no exit condition, so a thread running it never ends.
        /// </summary>
        private void RThread_ECam_WayPoints_Record(object state)
        {
            for (; ; )
            {
                Thread.Sleep(100);
            }
        }

        #endregion #4. ECAM Graph and File and Teaching

        /// <summary>
        /// Inside a write-mode agent session, copies the E0Pos value that was read into the E0Pos
        /// to be written. start_agent and stop_agent bracket the write.
        /// </summary>
        private void button_cmd_readee_Click(object sender, EventArgs e)
        {
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.start_agent(XMotionLibrary.ENUM_MODE_STATUS.E_MODE_WRITE);
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.write_region_A.E0Pos = TaskModel.VirtualControlDataTask[0].GantryCell_Agent.read_region_A.E0Pos;
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.stop_agent();
        }

        /// <summary>
        /// Writes each register from the next higher one shifted left by 4 bits. Example: an E1Pos
        /// of 3 becomes an E0Pos of 48.
        /// </summary>
        private void button_cmd_writeee_Click(object sender, EventArgs e)
        {
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.start_agent(XMotionLibrary.ENUM_MODE_STATUS.E_MODE_WRITE);
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.write_region_A.E0Pos =
                TaskModel.VirtualControlDataTask[0].GantryCell_Agent.read_region_A.E1Pos <<4;
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.write_region_A.E1Pos =
                TaskModel.VirtualControlDataTask[0].GantryCell_Agent.read_region_A.E2Pos <<4;
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.write_region_A.E2Pos =
                TaskModel.VirtualControlDataTask[0].GantryCell_Agent.read_region_A.E3Pos << 4;
            TaskModel.VirtualControlDataTask[0].GantryCell_Agent.stop_agent();
        }
    }

    /// <summary>
    /// A plain bag of fields with the same names as the ECamControlState members this form uses. It
    /// has no logic, so every field starts at its type default; ECamWayPoint_clickOn is set to
    /// false explicitly.
    /// </summary>
    public class ECamControlParameter
    {
        public List<int> ECamControl_AxisGroup_List;

        /// <summary>
        /// Btn_ECam_Start runs a buffer start when this is false and an auto start when it is true.
        /// </summary>
        public bool IsBuffer_AutoMode;
        public int ECamConnectOption_Selected;
        public int ECamShiftOption_Selected;
        public int ECamLoopCount;
        public bool ECamLoopCount_Default;
        public bool ECamPathRecording_Enable;

        public bool VirtualMaster_On;
        public bool MasterGantry_On;

        public int VirtualMaster_Loop;
        public bool CompletedLoopData_Clear;
        public double TotalTime;
        public double ECamScaleNumerator;
        public double ECamScaleDenominator;


        /// <summary>
        /// Index into the Task_Setting group's AxisInform_List for the slave axis plotted by
        /// ECamGraph_Draw. A negative value means no slave, and drawing stops early.
        /// </summary>
        public int AxisGroup_Selected;
        public string ECamTableName;

        public bool SelfMotion_Enable;

        public bool UsePSO;
        public double PSO_OutputNumber;
        public int PSO_OutputMode;

        public bool PSO_UseLookUpTable;
        public int PSO_LookUpTableRange;
        public double PSO_LookUpTablePosUnit;
        public double PSO_CenterPosition;

        public bool ECamMaster_Move_Completed;

        public double SlaveMove_MaxVelocity;
        public double SlaveMove_Acceleration;
        public double SlaveMove_Deceleration;
        public double SlaveMove_Jerk;
        public double SlaveMove_AccelerationJerk;
        public double SlaveMove_DecelerationJerk;

        public double ECamMaster_Move_Velocity;
        public double ECamPathRecording_Ratio;
        public long ECamGraph_PositionOutput_Offset;

        /// <summary>
        /// The recorded slave and master positions that recordButton_Click adds to the previous
        /// row's columns.
        /// </summary>
        public double recordStructSlavePos;
        public double recordStructMasterPos;
        /// <summary>
        /// When true, Btn_ECamTable_setRunDataTable skips the 100-row trimming.
        /// </summary>
        public bool ECamWayPoint_clickOn = false;
        public bool ECam_Profile_Table_isChanged;
    }

    /// <summary>
    /// Snapshot of the PSO controls, built by PSO_Start and passed to TaskModel.ECam_PSO_Start.
    /// </summary>
    public class PSO_Control_UIState
    {
        public int OutputNumber;
        public int OuputMode;
        /// <summary>
        /// Holds the combo index as an int, unlike the bool flag in ECamControlParameter.
        /// </summary>
        public int IsBuffer_AutoMode;

        public bool UseLookUpTable;
        /// <summary>
        /// Holds the range combo index plus 1.
        /// </summary>
        public long LookUpTableRange;
        /// <summary>
        /// Holds the resolution combo index, not a unit value.
        /// </summary>
        public double LookUpTablePosUnit;
        public double CenterPosition;
    }
}
