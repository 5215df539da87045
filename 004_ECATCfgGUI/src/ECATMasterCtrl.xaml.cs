/*
 * Provides a WPF panel that edits an EtherCAT master's configuration (sync units, raw commands,
 * tasks) and monitors the running master online. The constructor binds the control to the master,
 * gathers the sync-unit assignments of every enabled slave and prepares the online controls.
 * Selecting the online tab builds the slave list and starts a background task that polls master
 * and slave states about once per second. That task reports each result to the UI thread through a
 * Progress callback, and StopOnlineUpdateTask cancels it and waits for it to end. The scroll
 * handler on the slave list restarts a 500 ms one-shot timer whose tick restarts polling, so the
 * set of polled rows follows what is visible. Creating, renaming and removing PLC variables for
 * raw-command objects is handed to the host through events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ECATCfg;


namespace ECATCfgGUI
{
    public partial class ECATMasterCtrl : UserControl
    {
        /// <summary>
        /// Exact interface name searched among the machine's network interfaces before a local or
        /// gateway master is started with EoE enabled; if no interface has this name, only a
        /// warning is shown and the start goes on.
        /// </summary>
        private const string TAP_NET_NAME = "ECATCfg_EoE";
        private const int COLIDX_PLCVAR = 1;

        /// <summary>
        /// Lowest server version that offers GetFullMasterState; CheckServerVersion compares with
        /// &gt;=, and below it polling falls back to GetMasterState and the target, network and DC
        /// fields stay hidden.
        /// </summary>
        private readonly static Version s_serverVersion_GetFullMasterState = new Version(1, 1, 0, 0);
        /// <summary>
        /// Lowest server version that offers the init-command and debug log dialogs; below it both
        /// buttons are hidden.
        /// </summary>
        private readonly static Version s_serverVersion_ReadLogs = new Version(1, 2, 0, 0);

        /// <summary>
        /// Compared with DataGridColumn.DisplayIndex in gridRawCmd_CellEditEnding, so the values
        /// must match the displayed column order of gridRawCmd; only DataType (1) is used in this
        /// code.
        /// </summary>
        private enum RawCmdColumnIndex
        {
            Cmd = 0,
            DataType,
            LogAddress,
            Adp,
            Ado,
            WorkCnt,
            Comment,
        }

        /// <summary>
        /// PLCVar (1) is used both as an index into Columns, to set the column's visibility, and as
        /// a DisplayIndex, to recognise edits of that column, so the column must be second in both
        /// orders.
        /// </summary>
        private enum RawCmdObjectsColumnIndex
        {
            Name = 0,
            PLCVar,
        }

        /// <summary>
        /// Also set as DataContext, so XAML bindings read and write this same object.
        /// </summary>
        private readonly ECATMaster  m_master;
        /// <summary>
        /// Error passed in by the creator; UserControl_Loaded moves focus to the field it refers
        /// to.
        /// </summary>
        private readonly ECATError   m_error;
        /// <summary>
        /// True only while gridRawCmdObjects_CellEditEnding calls CancelEdit, which fires
        /// CellEditEnding again; the nested call sees the flag and returns at once.
        /// </summary>
        private          bool        m_isCellEditEnding = false;

        /// <summary>
        /// Non-null exactly while m_onlineUpdateTask is non-null: created in StartOnlineUpdateTask,
        /// cancelled and disposed in StopOnlineUpdateTask.
        /// </summary>
        private          CancellationTokenSource m_cancToken = null;
        /// <summary>
        /// Null when no polling runs; StartOnlineUpdateTask asserts that it is null, so every start
        /// must follow a stop or the initial state.
        /// </summary>
        private          Task                    m_onlineUpdateTask = null;
        /// <summary>
        /// Rows of the online slave list: configured slaves first in m_allSlaves order, then one
        /// placeholder for each extra slave found by the scan.
        /// </summary>
        private          List<SlaveStateItem>    m_slaveStates = null;
        /// <summary>
        /// One-shot in practice: its tick calls StopOnlineUpdateTask, which stops the timer before
        /// polling restarts.
        /// </summary>
        private          DispatcherTimer         m_updateTimer = null;
        /// <summary>
        /// Read only when a raw-command object grid loads, so a change affects grids loaded
        /// afterwards.
        /// </summary>
        private          bool                    m_showColumnPLCVar = false;

        private          OnlineModeConfigDlg.OnlineModeEnableFlags m_onlineModeEnableFlags = OnlineModeConfigDlg.OnlineModeEnableFlags.All;

        /// <summary>
        /// Set by CheckServerVersion and read from both the polling thread and the Progress
        /// callback to choose the full or the basic state query.
        /// </summary>
        private          bool                    m_hasGetFullMasterState = false;

        /// <summary>
        /// Snapshot of the enabled slaves; it is taken again only after a network scan has updated
        /// the project.
        /// </summary>
        private ECATSlave[] m_allSlaves;
        /// <summary>
        /// Static, so the last non-null scan result is shared by every instance and survives
        /// switching projects; it is used when a new scan returns null.
        /// </summary>
        private static ECATMaster.TScanNetworkSlave[] s_lastScanResult = null;
        /// <summary>
        /// Network state from the previous poll, kept to detect the transition into StableMismatch
        /// rather than its presence.
        /// </summary>
        private ECATNetworkState m_prevNetworkState = ECATNetworkState.None;

        //------------------------------------------------------------------------------------------
        public ECATMasterCtrl(ECATMaster master, ECATError err)
        {
            // Must come first: the named controls used below exist only after InitializeComponent.
            InitializeComponent();

            m_master = master;
            DataContext = master;   // needed for data binding


            m_error = err;

            // Shows the name of the DC reference clock slave, or a fixed text when the master
            // reports none.
            ECATSlave dcSlave = master.GetDCRefClockSlave();
            if (dcSlave != null)
            {
                txtRefClock.Text = dcSlave.Name;
            }
            else
            {
                txtRefClock.Text = "- DC not in use -";
            }

            // The assignment list is built once here from the enabled slaves; later changes to the
            // slave set are not reflected in gridSUAssign by this code.
            List<ECATSyncUnitAssign> allSUAssign = new List<ECATSyncUnitAssign>();
            m_allSlaves = master.GetAllEnabledSlaves();

            foreach(ECATSlave slave in m_allSlaves)
            {
                allSUAssign.AddRange(slave.SyncUnitAssignList);
            }

            gridSUAssign.ItemsSource = allSUAssign;

            // The tasks tab stays hidden until the host calls ShowTasksTab(true).
            tabTasks.Visibility = Utils.Bool2Vis(false);
            // InitOnline creates m_updateTimer, which StopOnlineUpdateTask uses unconditionally,
            // so it has to run before any tab change or unload can stop polling.
            InitOnline();

            m_showColumnPLCVar = false;
            m_onlineModeEnableFlags = OnlineModeConfigDlg.OnlineModeEnableFlags.All;
        }

        //------------------------------------------------------------------------------------------
        public void ShowTasksTab(bool show)
        {
            tabTasks.Visibility = Utils.Bool2Vis(show);
        }

        //------------------------------------------------------------------------------------------
        public void ShowRawCmdTab(bool show)
        {
            tabRawCmd.Visibility = Utils.Bool2Vis(show);
        }

        //------------------------------------------------------------------------------------------
        public void SetOnlineModeEnableFlags(int flags)
        {
            // Any integer is accepted and cast to the flags enum; it is stored for
            // OnlineModeConfigDlg.
            m_onlineModeEnableFlags = (OnlineModeConfigDlg.OnlineModeEnableFlags)flags;

            // Only None collapses row 2 of gridGeneral; any other value leaves the row height as
            // it currently is.
            if (m_onlineModeEnableFlags == OnlineModeConfigDlg.OnlineModeEnableFlags.None)
            {
                // if online mode control is not visible, hide panel too (Height=0)
                gridGeneral.RowDefinitions[2].Height = new GridLength(0);
            }
        }
        
        //------------------------------------------------------------------------------------------
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
        }

        //------------------------------------------------------------------------------------------
        /// <summary>
        /// called when switching to a new project, so we need to stop Online connection
        /// </summary>
        void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // StopOnlineUpdateTask waits for the polling task, so unloading blocks the UI thread
            // until the current poll iteration notices cancellation.
            Focus();
            StopOnlineUpdateTask();
        }

        /// <summary>
        /// called when about to close the dialog, allow control to release resources
        /// </summary>
        public void OnBeforeClose()
        {
            // Same stop as on unload, so the host can end polling before closing even if Unloaded
            // is not raised first.
            StopOnlineUpdateTask();
        }

        //------------------------------------------------------------------------------------------
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled; other keys keep their normal behaviour and the event is not
            // marked handled.
            if (e.Key == Key.Return)
            {
                // Return key will move to next textbox
                (sender as Control).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// called after Project has been reloaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a non-null construction error is shown; focus moves to the element
            // Utils.FocusOnError finds for it.
            if (m_error != null)
            {
                Utils.FocusOnError(this, m_error);
            }
        }

        //------------------------------------------------------------------------------------------
        void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // this event is called also from AssignList (assigned tasks and vars tabs) -> need to be filtered out
            if (e.Source == tabCtrl)
            {
                // call after all events, so Revalidate() will be called
                Dispatcher.BeginInvoke(
                    new Action (()=>{
                        // Runs at Render priority so the newly shown tab has been laid out before
                        // invalid fields are marked again.
                        Utils.ReMarkInvalid(tabCtrl);
                    }), 
                    DispatcherPriority.Render);

                // PLC var available only on PC, not on RTX
                butAssign.Visibility = (OnPLCVarAssign != null) ? Visibility.Visible : Visibility.Hidden;
                // The assign and unassign buttons appear only when the host has subscribed to the
                // matching event.
                butUnAssign.Visibility = (OnPLCVarUnassign != null) ? Visibility.Visible : Visibility.Hidden;

                // Once the host has an assign handler the PLC variable column is switched on; this
                // handler never switches it off again.
                if (OnPLCVarAssign != null) { m_showColumnPLCVar = true; }

                // The slave list is rebuilt on every entry to the online tab, and polling starts
                // only after that.
                if (tabCtrl.SelectedItem == tabOnline)
                {
                    // need to list again to get the correct number of slaves.
                    UpdateOnlineSlavesList();

                    // Starting is deferred to Render priority so the rebuilt list has been laid
                    // out when StartOnlineUpdateTask reads its visible items; that method asserts
                    // a live connection and no running task.
                    Dispatcher.BeginInvoke(
                        new Action(StartOnlineUpdateTask),
                        DispatcherPriority.Render);
                }
                else
                {
                    // Leaving the online tab for any other tab stops polling and the scroll timer.
                    StopOnlineUpdateTask();
                }

                e.Handled = true;   // do not propagate to parent TabControl (ProjectView), "bubbling" of event
            }
        }

        //------------------------------------------------------------------------------------------
        // used to display Process Variables in Raw Commands
        void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // find the DataGridRow: the source is the Expander, inside an ExpanderToggleButton
            //   (inside the Expander.Header)
            for (Visual obj = sender as Visual; obj != null; obj = VisualTreeHelper.GetParent(obj) as Visual)
            {
                // Walks up from the Expander through its visual parents until the DataGridRow that
                // hosts it; if none is found nothing changes.
                if (obj is DataGridRow)
                {
                    ((DataGridRow)obj).DetailsVisibility = Visibility.Visible;
                    break;
                }
            }
        }

        //------------------------------------------------------------------------------------------
        void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            // find the DataGridRow: the source is the Expander, inside an ExpanderToggleButton
            //   (inside the Expander.Header)
            for (Visual obj = sender as Visual; obj != null; obj = VisualTreeHelper.GetParent(obj) as Visual)
            {
                // Same upward search as Expander_Expanded, here hiding the row details that hold
                // the object grid.
                if (obj is DataGridRow)
                {
                   ((DataGridRow)obj).DetailsVisibility = Visibility.Collapsed;
                   break;
                }
            }
        }

        //------------------------------------------------------------------------------------------
        // used to scroll the outer datagrid when mouse wheel is used inside a datagrid
        void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview handled keeps the inner grid from using the wheel; the copy
            // raised on the parent below lets the outer container scroll instead.
            e.Handled = true;

            // A new MouseWheelEventArgs is needed because a routed event args object cannot be
            // raised again with another RoutedEvent; delta and timestamp are copied.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sender;
            UIElement parent = VisualTreeHelper.GetParent(sender as DataGrid) as UIElement;
            parent.RaiseEvent(eventArg);
        }

        //------------------------------------------------------------------------------------------
        private void butPreview_Click(object sender, RoutedEventArgs e)
        {
            // check for valid config
            ECATError err = m_master.Validate();
            // The ENI is generated only for a configuration that passes Validate; otherwise the
            // error text is shown and nothing else happens.
            if (err.Code != ECATErrorCode.Success)
            {
                MessageBox.Show("ERROR generating configuration:\n\n" + err.ToString(), null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // generate XML file from ECATMaster (folder, filename)
            ENIFile.EtherCATConfig boxEthercatConfig = m_master.GenerateENI();
            // A null result ends the click without a message.
            if (boxEthercatConfig == null)
            {
                return;
            }

            // The dialog gets the generated ENI object and the shared resource dictionary before
            // being shown modally.
            ENIViewDlg dlgEniView = new ENIViewDlg(boxEthercatConfig);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlgEniView);
            dlgEniView.ShowDialog();
        }

        //------------------------------------------------------------------------------------------
        private void butTopology_Click(object sender, RoutedEventArgs e)
        {
            TopologyDlg dlgTopo = new TopologyDlg(m_master);

            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlgTopo);
            dlgTopo.ShowDialog();
        }

        //------------------------------------------------------------------------------------------
        private void butConnect_Click(object sender, RoutedEventArgs e)
        {
            ECATOnlineResult rc;
            bool connected;

            if (!m_master.IsOnlineConnected)
            {
                // The host may veto connecting; the toggle has already flipped on click, so its
                // binding target is refreshed to show the master's real connection state again.
                if (OnBeforeOnlineConnect != null &&
                    !(bool)OnBeforeOnlineConnect(m_master))
                {
                    // user pressed "no" in the dialog to "do you want to stop... "
                    butConnect.GetBindingExpression(ToggleButton.IsCheckedProperty).UpdateTarget();
                    return;
                }

                rc = m_master.OnlineConnect();

                // A redundant connection is treated as a successful connect.
                connected = rc == ECATOnlineResult.OK || rc == ECATOnlineResult.RedundantConnection;

                // With hot connect groups present the master state is queried once; any
                // ECATException leaves the state Invalid, which counts as not running.
                if(connected && m_master.HotConnectGroupsCount > 0)
                {
                    ECATMasterState state = ECATMasterState.Invalid;
                    try
                    {
                        state = m_master.GetMasterState();
                    }
                    catch (ECATException) {}

                    if(state == ECATMasterState.Error || state == ECATMasterState.Stopped || state == ECATMasterState.Invalid)
                    {
                        // give chance to switch window and show message box
                        System.Threading.Thread.Sleep(500);

                        MessageBox.Show("WARNING: master is not running and HotGroups are present\n\nOnline information and diagnostics may not be correct", 
                            null, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                if (connected)
                {
                    // Feature visibility is decided only after a successful connect, from the
                    // version the server reports.
                    CheckServerVersion();
                }
            }
            else
            {
                // For disconnect, connected means the disconnect call returned OK.
                rc = m_master.OnlineDisconnect();
                connected = rc == ECATOnlineResult.OK;
            }
            // Any failed connect or disconnect shows the description attribute text of the result
            // code and returns.
            if (!connected)
            {
                //set the text for the error mode or messagebox
                MessageBox.Show(Utils.GetEnumDescription(rc), null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        //------------------------------------------------------------------------------------------
        private void butOnlineModeConfig_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the current enable flags, set by SetOnlineModeEnableFlags or All
            // by default.
            OnlineModeConfigDlg dlgCfg = new OnlineModeConfigDlg(m_master, m_onlineModeEnableFlags);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlgCfg);
            dlgCfg.ShowDialog();
        }

        /// <summary>
        ///  Called before starting remote connectino to Etherlab XML server.
        ///  Event handler can return false (cancel). to cancel the connection,
        ///    like when user answers "no" in the dialog: "Do you really want to stop all activity?" 
        /// </summary>
        public event GenericEventHandler OnBeforeOnlineConnect;

        //------------------------------------------------------------------------------------------
        private void gridSyncUnits_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // need to commit edit to update the binding
            //e.Row.Item changed = false !!!

            if (e.EditingElement is ComboBox)
            {
                // A ComboBox cell has already written its value; on a validation error the first
                // message is shown and UpdateTarget puts the unchanged source value back in the
                // editor.
                ComboBox cmb = e.EditingElement as ComboBox;
                BindingExpression be = cmb.GetBindingExpression(ComboBox.SelectedValueProperty);
                if (be != null && be.HasError)
                {
                    if(be.ValidationErrors.Count > 0)
                        MessageBox.Show(be.ValidationErrors[0].ErrorContent.ToString(), null, MessageBoxButton.OK, MessageBoxImage.Warning);
                    be.UpdateTarget();  // restore original source value
                }
            } 
            else if (e.EditingElement is TextBox)
            {
                TextBox txt = e.EditingElement as TextBox;
                // For a TextBox the value is pushed to the source first so validation runs now; on
                // error the first message is shown and the source value is restored in the text
                // box.
                BindingExpression be = txt.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                    if (be.HasError)
                    {
                        if (be.ValidationErrors.Count > 0)
                            MessageBox.Show(be.ValidationErrors[0].ErrorContent.ToString(), null, MessageBoxButton.OK, MessageBoxImage.Warning);
                        be.UpdateTarget();  // restore original source value
                    }
                }
            }
        }

        //------------------------------------------------------------------------------------------
        void butAddSyncUnit_Click(object sender, RoutedEventArgs e)
        {
            // The placeholder name embeds the current count: with 3 sync units the new one is
            // named "<new3>".
            ECATSyncUnit su = m_master.Project.Factory.CreateSyncUnit("<new" + m_master.SyncUnitsCount + ">");
            m_master.AddSyncUnit(su);
            // Scrolls to and selects the new unit so it can be edited at once.
            gridSyncUnits.ScrollIntoView(su);
            gridSyncUnits.SelectedItem = su;
        }

        //------------------------------------------------------------------------------------------
        void butRemoveSyncUnit_Click(object sender, RoutedEventArgs e)
        {
            // The selection is cast directly, so the grid's items are expected to be ECATSyncUnit.
            ECATSyncUnit su = (ECATSyncUnit)gridSyncUnits.SelectedItem;
            if (su == null)
            {
                MessageBox.Show("No SyncUnit is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Deleting needs an OK in the confirmation box; Cancel leaves the project unchanged.
            if (MessageBox.Show(string.Format("Delete SyncUnit '{0}' ?", su.Name), null, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                return;
            }

            // A false return from the master is reported as a warning; the grid is not touched
            // here.
            if(!m_master.RemoveSyncUnit(su))
            {
                MessageBox.Show("Error removing SyncUnit", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        //------------------------------------------------------------------------------------------
        public void ShowColumnPLCVar(bool show)
        {
            // Only stores the flag; gridRawCmdObjects_Loaded applies it when an object grid is
            // created.
            m_showColumnPLCVar = show;
        }

        //------------------------------------------------------------------------------------------
        // returns the assignable object currently selected, or null
        ECATRawCmdAssignableObj GetSelectedAssignableObject()
        {
            // Returns null at each step that cannot succeed: no selected command, no row
            // container, row details collapsed, or no nested grid.
            ECATRawCmd selectedRawCmd = (ECATRawCmd)gridRawCmd.SelectedItem;
            if (selectedRawCmd == null)
            {
                return null;    // selected cmd not found
            }
            // With row virtualization a row scrolled out of view has no generated container, so
            // null is returned here.
            DataGridRow dgRow = (DataGridRow)gridRawCmd.ItemContainerGenerator.ContainerFromItem(selectedRawCmd);

            // If the row is not expanded, the 2nd datagrid is not present
            if(dgRow == null || dgRow.DetailsVisibility != Visibility.Visible)
            {
                return null;
            }

            // The first DataGrid below the row is taken as the details grid of assignable objects.
            DataGrid gridCmdObjects = Utils.FindVisualChild<DataGrid>(dgRow);
            if (gridCmdObjects == null)
            {
                return null;    // error: no sub-datagrid
            }

            // current element is this datagrid selected item
            return (ECATRawCmdAssignableObj)gridCmdObjects.SelectedItem;
        }

        /// <summary>
        /// Sets the PLC variable column's visibility each time a nested object grid is loaded.
        /// </summary>
        private void gridRawCmdObjects_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DataGrid).Columns[(int)RawCmdObjectsColumnIndex.PLCVar].Visibility = Utils.Bool2Vis(m_showColumnPLCVar);
        }

        /// <summary>
        ///  Raised when PLC variables need to be created (or updated if already exist)
        ///  event: user have clicked 'Assign' button
        ///  data: ECATRawCmdAssignableObj
        /// </summary>
        public event PLCVarEditHandler OnPLCVarAssign;

        /// <summary>
        ///  Raised when PLC variables need to be destroyed (currently exist)
        ///  event: user have clicked 'Unassign' button, OR user changed rawcmd DataType
        ///  data: ECATRawCmdAssignableObj
        /// </summary>
        public event PLCVarEditHandler OnPLCVarUnassign;

        /// <summary>
        ///  Raised when PLC variables name has been edited by user
        ///  event: user has successfully edited name
        ///  data: ECATRawCmdAssignableObj, new name
        /// </summary>
        public event PLCVarEditHandler OnPLCVarEdit;


        //------------------------------------------------------------------------------------------
        void RaisePLCVarAssign(object sender)
        {
            // Does nothing when no handler is subscribed or no object is selected in an expanded
            // row.
            if (OnPLCVarAssign == null)
            {
                return;
            }

            ECATRawCmdAssignableObj objSelected = GetSelectedAssignableObject();
            if (objSelected == null)
            {
                return;
            }

            // The third argument is null for assign; only the edit event passes a name.
            OnPLCVarAssign(sender, objSelected, null);
        }

        //------------------------------------------------------------------------------------------
        void RaisePLCVarUnassign(object sender)
        {
            // Same checks as RaisePLCVarAssign before raising the unassign event.
            if (OnPLCVarUnassign == null)
            {
                return;
            }

            ECATRawCmdAssignableObj objSelected = GetSelectedAssignableObject();
            if (objSelected == null)
            {
                return;
            }

            OnPLCVarUnassign(sender, objSelected, null);
        }


        //------------------------------------------------------------------------------------------
        void butAssign_Click(object sender, RoutedEventArgs e)
        {
            RaisePLCVarAssign(sender);
        }

        //------------------------------------------------------------------------------------------
        void butUnAssign_Click(object sender, RoutedEventArgs e)
        {
            RaisePLCVarUnassign(sender);
        }

        //------------------------------------------------------------------------------------------
        void AddRawCmd_Click(object sender, RoutedEventArgs e)
        {
            // The factory creates the command; adding it to the master lets the bound grid show
            // it, then it is scrolled into view and selected.
            ECATRawCmd cmd = m_master.Project.Factory.CreateRawCmd();
            m_master.AddRawCmd(cmd);
            gridRawCmd.ScrollIntoView(cmd);
            gridRawCmd.SelectedItem = cmd;
        }

        //------------------------------------------------------------------------------------------
        void RemoveRawCmd_Click(object sender, RoutedEventArgs e)
        {
            // Removal follows the sync-unit pattern: selection check, confirmation with command
            // and comment, then a warning if the master refuses.
            ECATRawCmd cmd = (ECATRawCmd)gridRawCmd.SelectedItem;
            if (cmd == null)
            {
                MessageBox.Show("No cmd is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show(string.Format("Delete cmd {0} '{1}' ?", cmd.Cmd, cmd.Comment), null, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                return;
            }

            if(!m_master.RemoveRawCmd(cmd))
            {
                MessageBox.Show("Error removing cmd", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        //------------------------------------------------------------------------------------------
        /*  Notes about DataGrid and Edit mode.

        First click on a cel -> selects the cell, but no edit mode
        Second click on a selected cell -> edit mode enabled

        To enable direct edit (single click), we enable CellEditEndingBehavior = DataGridEditingUnit.Cell
        
        Focus is lost when pressing 'Copy PLC var' button, so the grid loses Selected Cell:
         'e' is null on first click, after that it's ok. */
        void gridRawCmd_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // PLC var: unassign variable only if we are changing DataType combo
            if (e.Column.DisplayIndex == (int)RawCmdColumnIndex.DataType &&
                OnPLCVarUnassign != null &&
                e.EditAction == DataGridEditAction.Commit)
            {
                // CellEditEnding fires before the edit is committed, so rawCmd.DataType still
                // holds the old type while the combo holds the new one.
                ECATRawCmd rawCmd = (ECATRawCmd)e.Row.Item;
                ComboBox cb = (ComboBox)e.EditingElement;

                // Only a real change of type unassigns; choosing the same type again keeps the
                // variables.
                if (rawCmd != null && cb != null && (string)cb.SelectedValue != rawCmd.DataType)
                {
                    // changing datatype: unassign any var currently assigned

                    foreach (ECATRawCmdAssignableObj obj in rawCmd.AssignableObjects)
                    {
                        // Every assignable object of the command is unassigned, not only the
                        // selected one.
                        OnPLCVarUnassign(sender, obj, null);
                    }
                }
            }
        }


        //------------------------------------------------------------------------------------------
        void gridRawCmdObjects_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Only edits of the PLC variable column are passed to the host.
            if (e.Column.DisplayIndex == (int)RawCmdObjectsColumnIndex.PLCVar)   // PLC var
            {
                if (OnPLCVarEdit == null) { return; }

                // Guard against the nested call that CancelEdit below causes.
                if (m_isCellEditEnding) { return; } // prevent recursion

                DataGrid gridCmdObjects = sender as DataGrid;
                if (gridCmdObjects == null || gridCmdObjects.SelectedItem == null) { return; }

                TextBox txt = (TextBox)e.EditingElement;
                // The proposed name is read from the editor before the binding commits it.
                string name = txt.Text; // save proposed edited name

                // The host returns null to reject the name, or the name to use, which may differ
                // from the one typed.
                object ret = OnPLCVarEdit(sender, (ECATRawCmdAssignableObj)gridCmdObjects.SelectedItem, name);

                // if name requested already exists -> ret == null
                if (ret == null)
                {
                    // The flag is held only around CancelEdit, which raises CellEditEnding again;
                    // with it set, the nested call returns before contacting the host.
                    m_isCellEditEnding = true;  // avoid recursion

                    // abort edit mode
                    e.Cancel = true;
                    // Cancelling drops the typed text, so the cell shows the old name again.
                    gridCmdObjects.CancelEdit();  // cancel edit mode -> enable following recursive call to CellEditEnding()

                    m_isCellEditEnding = false;

                }
                else if((string)ret != name)
                {
                    // Writing the adjusted name into the editor before the commit makes the
                    // binding store the host's name instead of the typed one.
                    txt.Text = (string)ret;
                }
            }
        }

        //------------------------------------------------------------------------------------------
        void AddTask_Click(object sender, RoutedEventArgs e)
        {
            // A new task is created with an empty id and the factory values shown, then added,
            // scrolled into view and selected.
            ECATTask task = m_master.Project.Factory.CreateTask("", 1000, 0);
            m_master.AddTask(task);
            gridTasks.ScrollIntoView(task);
            gridTasks.SelectedItem = task;
        }

        //------------------------------------------------------------------------------------------
        void RemoveTask_Click(object sender, RoutedEventArgs e)
        {
            // Removal follows the same selection, confirmation and warning steps as for sync units
            // and raw commands.
            ECATTask task = (ECATTask)gridTasks.SelectedItem;
            if (task == null)
            {
                MessageBox.Show("No task is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show(string.Format("Delete task '{0}' ?", task.TaskId), null, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                return;
            }

            if(!m_master.RemoveTask(task))
            {
                MessageBox.Show("Error removing task", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        //------------------------------------------------------------------------------------------
        void gridTasks_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // need to commit edit to update the binding
            //e.Row.Item changed = false !!!

            if (e.EditingElement is TextBox)
            {
                TextBox txt = e.EditingElement as TextBox;
                // Same commit-and-validate steps as the sync-unit text cells: push to source, show
                // the first error, restore the source value.
                BindingExpression be = txt.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                    if (be.HasError)
                    {
                        if (be.ValidationErrors.Count > 0)
                            MessageBox.Show(be.ValidationErrors[0].ErrorContent.ToString(), null, MessageBoxButton.OK, MessageBoxImage.Warning);
                        be.UpdateTarget();  // restore original source value
                    }
                }
            }
        }
        
        //------------------------------------------------------------------------------------------
        private void InitOnline()
        {
            // Items are pairs of state and text; btnRun_Click and cmbMasterState_SelectionChanged
            // cast SelectedValue to ECATMasterState, so the combo's selected value must be the
            // pair's key.
            cmbMasterState.Items.Add(NewMasterStateToStringPair(ECATMasterState.Operational));
            cmbMasterState.Items.Add(NewMasterStateToStringPair(ECATMasterState.SafeOperational));
            cmbMasterState.Items.Add(NewMasterStateToStringPair(ECATMasterState.PreOperational));
            cmbMasterState.Items.Add(NewMasterStateToStringPair(ECATMasterState.Init));
            cmbMasterState.Items.Add(NewMasterStateToStringPair(ECATMasterState.BootStrap));

            // Placeholder values shown until the first poll reports.
            lblMasterState.Content = ECATMasterState.BootStrap;
            lblTargetState.Content = ECATMasterState.BootStrap;

            lblNetworkState.Content = ECATNetworkState.None;
            chkDrivesClock.IsChecked = false;
            lblDCState.Content = ECATDCState.None;

            // Each scroll notification restarts the timer, so polling is restarted 500 ms after
            // the last scroll rather than on every scroll step.
            Utils.ListView_SetScrollHandler(lstSlaves, RestartUpdateTimer);

            // 500 ms interval; the timer is started only by RestartUpdateTimer and stopped by
            // StopOnlineUpdateTask.
            m_updateTimer = new DispatcherTimer();
            m_updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            m_updateTimer.Tick += UpdateTimer_Tick;

            // If the master was already connected when the control was built, feature visibility
            // is set now instead of in butConnect_Click.
            if (m_master.IsOnlineConnected)
                CheckServerVersion();
        }

        //------------------------------------------------------------------------------------------
        private void UpdateOnlineSlavesList()
        {
            // The list is rebuilt from scratch, so per-row state from earlier polls is dropped.
            m_slaveStates = new List<SlaveStateItem>(m_allSlaves.Length);
            // Tracks the auto-increment address of the next row past the configured slaves; ushort
            // wraps, so after 3 configured slaves it is 0xFFFD, continuing 0, 0xFFFF, 0xFFFE.
            ushort missingAutoIncrAddr = 0;

            // EniCfg slaves
            foreach (ECATSlave slave in m_allSlaves)
            {
                m_slaveStates.Add(new SlaveStateItem(slave));
                missingAutoIncrAddr--;
            }

            // A failed scan (null) falls back to the last good scan of any instance; with neither,
            // only configured slaves are listed and none get a detected identity.
            ECATMaster.TScanNetworkSlave[] scanResult = m_master.ScanNetwork();
            if (scanResult != null)
            {
                s_lastScanResult = scanResult; // update last good scan
            }
            else if (s_lastScanResult != null)
            {
                scanResult = s_lastScanResult; // use last good scan instead
            }

            if (scanResult != null)
            {
                // add detected but missing slaves
                for (int j= m_allSlaves.Length; j < scanResult.Length; j++)
                {
                    m_slaveStates.Add(new SlaveStateItem(missingAutoIncrAddr));
                    missingAutoIncrAddr--;
                }

                // update detected idents
                ECATFactory fac = m_master.Project.Factory;
                // Scan entries are paired with rows by position, so configured slave i is compared
                // with the i-th detected slave; rows past the scan length keep zero idents and
                // show "< not detected >".
                for (int i = 0; i < scanResult.Length; i++)
                {
                    SlaveStateItem item = m_slaveStates[i];
                    // The catalog caption for the detected vendor and product becomes the detected
                    // type; an empty result later shows "< unknown >".
                    string type = fac.QueryCatalog(scanResult[i].vendorID, scanResult[i].productCode, null, null, "@caption");
                    item.SetIdentity(
                        scanResult[i].vendorID,
                        scanResult[i].productCode,
                        scanResult[i].revisionNo,
                        type);
                }
            }

            // A new list instance is bound each time, so the ListView regenerates all its rows.
            lstSlaves.ItemsSource = m_slaveStates;
        }

        //------------------------------------------------------------------------------------------
        private class SlaveStateItem : INotifyPropertyChanged
        {
            private readonly ECATSlave m_slave; // will be null for missing slave
            private ECATSlaveState m_state;
            private string m_detectedType = null;
            private uint m_vendor = 0;
            private uint m_product= 0;
            private uint m_revision = 0;
            private ushort m_autoIncrAddr = 0;

            // config slave
            public SlaveStateItem(ECATSlave slave)
            {
                m_slave = slave;
                // A configured row uses the slave's own auto-increment address for polling.
                m_autoIncrAddr = m_slave.AutoIncrAddr;
            }

            // missing slave
            public SlaveStateItem(ushort autoIncrAddr)
            {
                // A placeholder row has no slave; its address comes from UpdateOnlineSlavesList.
                m_autoIncrAddr = autoIncrAddr;
            }

            public ECATSlave Slave
            {
                get { return m_slave; }
            }

            public ECATSlaveState State
            {
                get { return m_state; }

                set
                {
                    // Raises PropertyChanged only when the polled state actually changes.
                    SetProperty(ref m_state, value);
                }
            }

            public string Name
            {
                // Placeholders show fixed text and address 0, and an empty configured type.
                get { return m_slave != null ? m_slave.Name : "< missing >"; }
            }

            public ushort PhysAddr
            {
                get { return m_slave != null ? m_slave.PhysAddr : (ushort)0; }
            }

            public ushort AutoIncrAddr
            {
                get { return m_autoIncrAddr; }
            }

            public string Type
            {
                get { return m_slave != null ? m_slave.Template.Caption : ""; }
            }

            /// <summary>
            /// Catalog caption from detected identity, or "< unknown >" if empty
            /// </summary>
            public string DetectedType
            {
                get { return String.IsNullOrEmpty(m_detectedType) ? "< unknown >" : m_detectedType; }
            }

            /// <summary>
            /// Return a text of form "VVV-PPP-RRR", "< not detected >" if detected idents are all 0
            /// </summary>
            public string VendorProductRevision
            {
                // Each ident is formatted as hex without padding: vendor 0x2, product 0x1A,
                // revision 0x10 give "2-1A-10".
                get { return IsIdentityMissing ? "< not detected >" : String.Format("{0:X}-{1:X}-{2:X}", m_vendor, m_product, m_revision); }
            }

            public void SetIdentity(uint vendor, uint product, uint revision, string type)
            {
                m_vendor = vendor;
                m_product = product;
                m_revision = revision;
                m_detectedType = type;
            }

            /// <summary>
            /// True if slave detected and have matching detected idents
            /// </summary>
            public bool IsIdentityMatching
            {
                get 
                {
                    // All three idents must equal the slave template's values; a placeholder row
                    // never matches.
                    return m_slave != null && 
                           m_slave.Template.VendorID == m_vendor &&
                           m_slave.Template.ProductCode == m_product &&
                           m_slave.Template.RevisionNo == m_revision;
                }
            }

            /// <summary>
            /// True if no configured slave belongs to this item
            /// </summary>
            public bool IsSlaveMissing
            {
                get { return m_slave == null; }
            }

            /// <summary>
            /// Return true if all detected idents are 0
            /// </summary>
            public bool IsIdentityMissing
            {
                // True before SetIdentity is called and for rows beyond the scan length.
                get { return m_vendor == 0 && m_product == 0 && m_revision == 0; }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
            {
                // Equal values return false without notifying, so repeated identical polls cause
                // no binding updates.
                if (object.Equals(storage, value)) return false;

                storage = value;
                NotifyPropertyChanged(propertyName);
                return true;
            }

        }

        //------------------------------------------------------------------------------------------
        private static KeyValuePair<ECATMasterState, string> NewMasterStateToStringPair(ECATMasterState state)
        {
            return new KeyValuePair<ECATMasterState, string>(state, state.ToString());
        }

        //------------------------------------------------------------------------------------------
        private void RestartUpdateTimer()
        {
            // Stop then Start restarts the interval from now, giving a 500 ms quiet period after
            // the last call.
            m_updateTimer.Stop();
            m_updateTimer.Start();
        }

        /// <summary>
        /// Called on various events: after scanning Network
        /// </summary>
        public event GenericEventHandler OnAfterScanNetwork;

        //------------------------------------------------------------------------------------------
        private void butScanNetwork_Click(object sender, RoutedEventArgs e)
        {
            // Polling is stopped so the background thread does not query the master while the scan
            // runs.
            StopOnlineUpdateTask();

            ECATMaster newMaster;
            // The scan fills newMaster with the detected network for comparison with the project.
            ECATScanNetworkResult scanResult = m_master.ScanNetworkAndCompare(out newMaster);

            switch(scanResult)
            {
                // Nothing changes in the project on a match; polling is restarted after the
                // switch.
                case ECATScanNetworkResult.Match:   // no need to update config file: networks match!
                    MessageBox.Show("Detected EtherCAT network already matches with current project", "",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    break;

                case ECATScanNetworkResult.Mismatch:

                    // if config is empty, replace current with detected, otherwise ask user
                    bool projectUpdated = false;
                    // An empty project takes the detected slaves directly; otherwise the
                    // comparison dialog decides, and only a true dialog result counts as an
                    // update.
                    if (m_master.SlavesList.Count > 0)
                    {
                        ScanResultDlg dlg = new ScanResultDlg(m_master, newMaster);
                        ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
                        bool? dlgResult = dlg.ShowDialog();
                        if (dlgResult.HasValue && dlgResult.Value)
                        {
                            projectUpdated = true;
                        }
                    }
                    else
                    {
                        m_master.MoveAllSlavesFromMaster(newMaster, false, false);
                        projectUpdated = true;
                        MessageBox.Show("Network scan completed successfully, project updated", "",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                    // update control
                    if (projectUpdated)
                    {
                        // The host is told only when the project was updated; on Match nothing is
                        // raised.
                        if (OnAfterScanNetwork != null) { OnAfterScanNetwork(m_master, (int)scanResult); }

                        // The enabled-slave snapshot must be taken again before the list is
                        // rebuilt, or the list would use the old slaves.
                        m_allSlaves = m_master.GetAllEnabledSlaves();
                        UpdateOnlineSlavesList();
                    }
                    break;

                default:
                    // Scan errors are reported to the host with the result code cast to int before
                    // the warning.
                    if (OnAfterScanNetwork != null) { OnAfterScanNetwork(m_master, (int)scanResult); }

                    MessageBox.Show("ERROR in Network Scan. See output window for details", "",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
            }

            // Polling restarts in every case, deferred until after rendering.
            Dispatcher.BeginInvoke(
                 new Action(StartOnlineUpdateTask),
                 DispatcherPriority.Render);
        }

        //------------------------------------------------------------------------------------------
        private void btnRun_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate toggle state is ignored.
            if (!btnRun.IsChecked.HasValue) { return; }

            ECATMasterState newState;

            // when disabling RUN button, select ENI state (no setting combo here)
            if (!btnRun.IsChecked.Value)
            {
                // Unchecking RUN always requests Stopped, whatever the combo shows.
                newState = ECATMasterState.Stopped;
            }
            else
            {
                // if local on pc then set new ENI folder before starting
                if (m_master.OnlineMode == ECATOnlineMode.ecatOnlineLocal || m_master.OnlineMode == ECATOnlineMode.ecatOnlineGateway)
                {
                    ECATError error = m_master.WriteENIForLocalMaster();
                    if (error.Code != ECATErrorCode.Success)
                    {
                        MessageBox.Show("ERROR generating temporary ENI file: " + error.ToString() + "\nCan start local master", "",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }


                    if (m_master.EoE_enable)
                    {
                        // Missing the named interface only warns; the master is still started.
                        NetworkInterface vnic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(item => item.Name == TAP_NET_NAME);
                        if (vnic == null)
                        {
                            MessageBox.Show("WARNING: virtual network interface not found.\nEoE will not work", "",
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }


                // when enabling RUN button, select state from ComboBox, default BootStrap
                newState = cmbMasterState.SelectedValue != null ? (ECATMasterState)cmbMasterState.SelectedValue : ECATMasterState.BootStrap;
            }

            // With polling stopped, the slave list is rebuilt only when starting, the state is
            // requested, and polling restarts even if SetMasterState threw.
            StopOnlineUpdateTask();
            if (newState != ECATMasterState.Stopped)
            {
                UpdateOnlineSlavesList();
            }

            try
            {
                m_master.SetMasterState(newState);
            }
            catch (ECATException excp)
            {
                MessageBox.Show ("ERROR in SetMasterState: "+excp.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            StartOnlineUpdateTask();
        }

        //------------------------------------------------------------------------------------------
        private void cmbMasterState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made while RUN is off are only stored and used by the next btnRun_Click.
            if (!btnRun.IsChecked.HasValue || !btnRun.IsChecked.Value) { return; }

            // Changes the state of the running master directly; errors are shown and polling is
            // not restarted here.
            ECATMasterState newState = (ECATMasterState)cmbMasterState.SelectedValue;
            try
            {
                m_master.SetMasterState(newState);
            }
            catch (ECATException excp)
            {
                MessageBox.Show("ERROR in SetMasterState: " + excp.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //------------------------------------------------------------------------------------------
        private void StartOnlineUpdateTask()
        {
            // Preconditions: no polling task exists and the master is connected.
            Trace.Assert(m_onlineUpdateTask == null && m_master.IsOnlineConnected);

            // Only rows visible now are polled; the list is fixed for this task, which is why
            // scrolling restarts polling through the timer.
            List<object> readList = Utils.ListView_GetVisibleItems(lstSlaves);
            Trace.Assert(readList != null, "StartOnlineUpdateTask: ListView_GetVisibleItems FAILED!");

            m_cancToken = new CancellationTokenSource();
            CancellationToken token = m_cancToken.Token;

            // Shared between the worker, which fills it with slave states, and the Progress
            // callback, which copies it into the rows in the same order as readList.
            ECATSlaveState[] newStates = new ECATSlaveState[readList.Count];

            // the Action<> will be run on UI thread, so can read/write GUI controls
            IProgress<ECATMaster.ECATFullMasterState> progress = new Progress<ECATMaster.ECATFullMasterState>(
                fullState =>
                {
                    // Red marks Error, yellow Stopped, light gray Invalid, and no color any other
                    // state.
                    lblMasterState.Content = fullState.state;
                    switch (fullState.state)
                    {
                        case ECATMasterState.Error:
                            lblMasterState.Background = Brushes.Red;
                            break;
                        case ECATMasterState.Stopped:
                            lblMasterState.Background = Brushes.Yellow;
                            break;
                        case ECATMasterState.Invalid:
                            lblMasterState.Background = Brushes.LightGray;
                            break;
                        default:
                            lblMasterState.Background = Brushes.Transparent;
                            break;
                    }

                    // RUN follows the reported state: anything but Stopped, Invalid included,
                    // shows it checked.
                    btnRun.IsChecked = (fullState.state != ECATMasterState.Stopped);

                    for (int i = 0; i < readList.Count; i++)
                    {
                        ((SlaveStateItem)readList[i]).State = newStates[i];
                    }

                    // Target, network, DC and drives-clock fields are filled only from a full
                    // state query.
                    if (m_hasGetFullMasterState)
                    {
                        lblTargetState.Content = fullState.targetState;
                        lblNetworkState.Content = fullState.netState;
                        switch (fullState.netState)
                        {
                            case ECATNetworkState.None:
                                lblNetworkState.Background = Brushes.LightGray;
                                break;
                            case ECATNetworkState.StableMatch:
                                lblNetworkState.Background = Brushes.Green;
                                break;
                            case ECATNetworkState.Scanning:
                                lblNetworkState.Background = Brushes.Orange;
                                break;
                            case ECATNetworkState.StableMismatch:
                                lblNetworkState.Background = Brushes.Orange;
                                break;
                            case ECATNetworkState.Error:
                                lblNetworkState.Background = Brushes.Red;
                                break;
                            case ECATNetworkState.NoBusInit:
                                lblNetworkState.Background = Brushes.Red;
                                break;
                            default:
                                lblNetworkState.Background = Brushes.Transparent;
                                break;
                        }

                        chkDrivesClock.IsChecked = fullState.drivesClock;

                        lblDCState.Content = fullState.dcState;

                        // The list is reloaded only on the transition into StableMismatch, not on
                        // every poll that reports it; the reload is posted because it stops and
                        // restarts this polling.
                        if (fullState.netState != m_prevNetworkState &&
                            fullState.netState == ECATNetworkState.StableMismatch)
                        {
                            Dispatcher.BeginInvoke(
                            new Action(ReloadOnlineSlavesList),
                            DispatcherPriority.Render);
                        }
                        m_prevNetworkState = fullState.netState;
                    }
                });

            // main loop in separate thread
            m_onlineUpdateTask = Task.Run(() =>
            {
                // Runs on a pool thread until cancelled, so it must not touch controls; all
                // display goes through progress.
                while (!token.IsCancellationRequested)
                {
                    // A fresh state object each round; any ECATException turns the master state
                    // into Invalid.
                    ECATMaster.ECATFullMasterState fullState = new ECATMaster.ECATFullMasterState();
                    try
                    {
                        if (m_hasGetFullMasterState)
                        {
                            fullState = m_master.GetFullMasterState();
                        }
                        else
                        {
                            fullState.state = m_master.GetMasterState();
                        }
                    }
                    catch (ECATException)
                    {
                        fullState.state = ECATMasterState.Invalid;
                    }

                    // Cancellation is also checked between slave queries, so a stop waits for at
                    // most one pending query.
                    for (int i = 0; i < readList.Count && !token.IsCancellationRequested; i++)
                    {
                        // Only a Stopped master skips the slave queries; an Invalid master is
                        // still queried slave by slave.
                        if (fullState.state != ECATMasterState.Stopped)
                        {
                            try
                            {
                                SlaveStateItem item = (SlaveStateItem)readList[i];
                                // Slaves are addressed by auto-increment address, so placeholder
                                // rows are polled too.
                                newStates[i] = m_master.GetSlaveState(item.AutoIncrAddr);
                            }
                            catch (ECATException)
                            {
                                // communication error
                                newStates[i] = ECATSlaveState.Invalid;
                            }
                        }
                        else
                        {
                            // master not running: all slaves set to Invalid
                            newStates[i] = ECATSlaveState.Invalid;
                        }
                    }

                    // now update visible fields on GUI
                    progress.Report(fullState);

                    // sleep 1 second
                    token.WaitHandle.WaitOne(1000);
                }
            });

        }

        //------------------------------------------------------------------------------------------
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Restarting rereads the visible rows of the list after scrolling.
            StopOnlineUpdateTask();

            StartOnlineUpdateTask();
        }

        //------------------------------------------------------------------------------------------
        private void StopOnlineUpdateTask()
        {
            // Stopping the timer also drops a pending scroll-triggered restart.
            m_updateTimer.Stop();

            if (m_onlineUpdateTask != null)
            {
                Trace.Assert(m_cancToken != null);
                // Cancel, then block the UI thread until the worker returns; the source is
                // disposed only after the task has finished with the token, and both fields are
                // cleared so StartOnlineUpdateTask's assert holds.
                m_cancToken.Cancel();
                m_onlineUpdateTask.Wait();
                m_cancToken.Dispose();
                m_cancToken = null;
                m_onlineUpdateTask = null;
            }
        }

        //------------------------------------------------------------------------------------------
        private void butInitCmdLogs_Click(object sender, RoutedEventArgs e)
        {
            // The log dialog runs modally with polling stopped, and polling restarts when it
            // closes.
            StopOnlineUpdateTask();
            OnlineInitCmdLogs dlgInit = new OnlineInitCmdLogs(m_master);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlgInit);
            dlgInit.ShowDialog();
            StartOnlineUpdateTask();
        }

        //------------------------------------------------------------------------------------------
        private void butDebugLogs_Click(object sender, RoutedEventArgs e)
        {
            // Same stop, modal dialog and restart sequence as for the init command logs.
            StopOnlineUpdateTask();
            OnlineDebugLogs dlgDebug = new OnlineDebugLogs(m_master);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlgDebug);
            dlgDebug.ShowDialog();
            StartOnlineUpdateTask();
        }

        //------------------------------------------------------------------------------------------
        private void CheckServerVersion()
        {
            // The version decides both the polling method and which labels and buttons are shown.
            Version serverVer = m_master.GetServerVersion();

            m_hasGetFullMasterState = serverVer >= s_serverVersion_GetFullMasterState;

            lblTargetState.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);
            lblTargetState2.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);

            lblNetworkState.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);
            lblNetworkState2.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);

            lblDCState.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);
            lblDCState2.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);

            chkDrivesClock.Visibility = Utils.Bool2Vis(m_hasGetFullMasterState);

            // Log support needs a higher version than the full state query.
            bool serverHasReadLogs = serverVer >= s_serverVersion_ReadLogs;
            butInitCmdLogs.Visibility = Utils.Bool2Vis(serverHasReadLogs);
            butDebugLogs.Visibility = Utils.Bool2Vis(serverHasReadLogs);
        }

        //------------------------------------------------------------------------------------------
        private void butRefreshSlaves_Click(object sender, RoutedEventArgs e)
        {
            // Manual refresh uses the same stop, rebuild and restart sequence as the
            // StableMismatch reload.
            ReloadOnlineSlavesList();
        }

        //------------------------------------------------------------------------------------------
        private void ReloadOnlineSlavesList()
        {
            // Polling must stop before the list is rebuilt, because the running task holds the old
            // visible rows; restarting reads the new visible rows.
            StopOnlineUpdateTask();

            UpdateOnlineSlavesList();

            StartOnlineUpdateTask();
        }
    }
}
