/*
 * Provides the editor for one ECATSlave, with tabs for general data, DC timing, input and output
 * PDO mapping, CoE startup commands, mailbox, slots and online access. The constructor sets the
 * slave as DataContext and runs one Init method per tab; these hide tabs the slave cannot use and
 * fill combo boxes and lists. When a tab is selected, the handler sets the PLC-variable buttons
 * and starts or stops a background task that polls the values of the visible PDO entries. The poll
 * results reach the UI thread through a Progress callback, which copies them into PDOEntryItem
 * rows that raise change notifications. StartOnlineUpdateTask asserts that no task is running, so
 * each start must be paired with StopOnlineUpdateTask; every modal online dialog stops polling
 * before it opens and starts it again after it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using ECATCfg;
using Microsoft.Win32;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for ECATSlaveCtrl.xaml
    /// </summary>
    public partial class ECATSlaveCtrl : UserControl
    {
        /// <summary>
        /// These values are compared with DataGridColumn.DisplayIndex, so they must match the order
        /// in which the columns are displayed; if the columns are reordered, the comparisons pick a
        /// different column.
        /// </summary>
        enum CoeStartupColumnIndex { Transition, Index, SubIndex, Type, Data, Comment}
        /// <summary>
        /// Only AssignedSM is checked in the code shown, in gridMapping_CellEditEnding.
        /// </summary>
        enum PDOMappingColumnIndex { Index, PDOName, AssignedSM, Fixed, Mandatory }
        /// <summary>
        /// DataType and PLCVar are compared with DisplayIndex in gridPDOEntry_CellEditEnding, while
        /// gridPDOEntry_Loaded uses PLCVar as a position in the Columns collection, so both orders
        /// must agree.
        /// </summary>
        enum PDOEntryColumnIndex { Index, SubIndex, Name, DataType, BitLen, PLCVar, Comment }

        const int COLIDX_STARTUP_DATA = 4;
        const int COLIDX_PLCVAR = 5;
        /// <summary>
        /// The slave being edited; the background poll also locks on this object while it reads PDO
        /// entries.
        /// </summary>
        readonly ECATSlave m_slave;
        /// <summary>
        /// The error to show at load time, or null; UserControl_Loaded uses its control name and
        /// sub-item to focus the faulty field.
        /// </summary>
        readonly ECATError m_error;
        /// <summary>
        /// The SU cycle time in nanoseconds, taken once in InitDC from GetSUCycleTimeForDC(0) and
        /// passed to CalcDCTimings; for example 1000 µs is stored as 1,000,000.
        /// </summary>
        int m_suCycleTimeNs;
        /// <summary>
        /// The master's inputs shift time, read once in InitDC and reused on every DC
        /// recalculation.
        /// </summary>
        int m_inputsShiftTimeNs;

        // online
        bool m_isCellEditEnding;
        /// <summary>
        /// Set together with m_onlineUpdateTask while polling runs; StopOnlineUpdateTask cancels
        /// and disposes it, then sets both back to null.
        /// </summary>
        CancellationTokenSource m_cancToken;
        Task m_onlineUpdateTask;
        /// <summary>
        /// Debounce timer: each scroll restarts it, and its tick restarts polling with the new
        /// range of visible rows. Because StopOnlineUpdateTask stops the timer, it fires only once
        /// per restart.
        /// </summary>
        DispatcherTimer m_updateTimer;

        // others
        bool m_showColumnPLCVar;
        /// <summary>
        /// The last dictionary objects picked in AddDictObjectDlg; they are passed back as the
        /// preselection. Startup commands and PDO entries keep separate values.
        /// </summary>
        ECATDictObject m_lastChosenStartupDictObject;
        ECATDictObject m_lastChosenPDODictObject;

        /// <summary>
        /// One row of the online PDO list. It wraps an ECATPDOEntry together with its last read raw
        /// bytes and its forced flag, and raises PropertyChanged so the list view updates when the
        /// poll callback assigns new results.
        /// </summary>
        class PDOEntryItem : INotifyPropertyChanged
        {
            private ECATPDOEntry m_pdoEntry;
            private byte[]       m_value;
            private bool         m_forced;

            public PDOEntryItem(ECATPDOEntry pdoEntry)
            {
                m_pdoEntry = pdoEntry;
            }

            public ECATPDOEntry PDOEntry => m_pdoEntry;

            /// <summary>
            /// Raises a notification on every assignment without comparing values, so each poll
            /// cycle that assigns a new array refreshes the bound display.
            /// </summary>
            public byte[] Value
            {
                get { return m_value; }
                set { m_value = value; NotifyPropertyChanged("Value");  }
            }

            /// <summary>
            /// Unlike Value, it raises a notification only when the flag actually changes.
            /// </summary>
            public bool Forced
            {
                get { return m_forced; }
                set { if (m_forced!=value) { m_forced = value; NotifyPropertyChanged("Forced"); } }
            }

            /// <summary>
            /// True only for BOOL or BIT entries whose last read value is exactly one byte. A null
            /// value, which is what the poll stores when the state is below PreOp, gives false, so
            /// PDOEntry_Write falls back to the edit dialog.
            /// </summary>
            public bool IsBit()
            {
                return (m_pdoEntry.DataType == "BOOL" || m_pdoEntry.DataType == "BIT") && m_value != null && m_value.Length == 1;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the Init methods use named controls.
        /// InitOnline creates m_updateTimer, which StopOnlineUpdateTask uses on tab changes and on
        /// unload.
        /// </summary>
        public ECATSlaveCtrl(ECATSlave slave, ECATError err)
        {
            InitializeComponent();

            DataContext = slave;
            m_slave = slave;
            m_error = err;

            // An invisible slave shows only the invisible tab and preselects it; any other slave
            // shows only the general tab.
            tabGeneral.Visibility = Utils.Bool2Vis(!slave.Invisible);
            tabInvisible.Visibility = Utils.Bool2Vis(slave.Invisible);
            if (slave.Invisible)
                tabInvisible.IsSelected = true;

            // The hot-connect previous-slave-address check is offered only on the first slave of a
            // hot-connect group.
            chkHCCheckPreviousSlaveAddr.Visibility = Utils.Bool2Vis(slave.IsFirstSlaveInHotConnectGroup());
            txtHCCheckPreviousSlaveAddr.Visibility = Utils.Bool2Vis(slave.IsFirstSlaveInHotConnectGroup());

            InitDC(slave);
            InitInputOutput(slave);
            InitCoeStartup(slave);
            InitMailbox(slave);
            InitSlots(slave);
            InitOnline(slave);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so selection changes in nested combo
            // boxes and grids also arrive here; only changes of the tab control itself are
            // handled.
            if (e.Source != tabCtrl)
                return;

            // Call Utils.ReMarkInvalid(tabCtrl) after all other events are processed.
            // In the DC tab the textbox for SU cycle time would otherwise not be marked valid.
            // In the input/output tab during load of the page it would otherwise mark 
            // error tabs as invalid.
            if (!tabMapping_in.IsSelected && !tabMapping_out.IsSelected)
            {
                // Render priority puts the re-validation after pending layout and binding work, as
                // the comment above requires.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, 
                    (Action)(() => { Utils.ReMarkInvalid(tabCtrl); }));
            }

            // A registered assign handler only forces the column on; it is never switched off
            // here.
            if (OnPLCVarAssign != null)
            {
                // if a PLC variable widget is registered, show always
                m_showColumnPLCVar = true;
            }

            // in case this is the first time a tab of this slave is selected,
            // this is the correct point to check the visibility of the butAssign_in/butUnAssign_in
            butAssign_in.Visibility = Utils.Bool2Vis(m_showColumnPLCVar);
            butUnAssign_in.Visibility = Utils.Bool2Vis(m_showColumnPLCVar);
            butAssign_out.Visibility = Utils.Bool2Vis(m_showColumnPLCVar);
            butUnAssign_out.Visibility = Utils.Bool2Vis(m_showColumnPLCVar);

            // The online tab reloads its row list first, then starts polling after rendering,
            // because StartOnlineUpdateTask needs realized list rows to find the visible range.
            // Leaving the online tab always stops polling.
            if (tabCtrl.SelectedItem == tabOnline)
            {
                ReloadOnlinePDOEntries();
                Dispatcher.BeginInvoke(DispatcherPriority.Render, 
                    (Action)StartOnlineUpdateTask);
            }
            else
                StopOnlineUpdateTask();

            // Marking the event handled keeps outer selection handlers from reacting to this tab
            // change.
            e.Handled = true;
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // make child TextBox remove focus if clicked somewhere else
            Focus();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Taking focus makes a child TextBox lose focus, which commits its binding before the
            // control goes away; polling is then stopped so no background reads continue.
            Focus();
            StopOnlineUpdateTask();
        }

        /// <summary>
        /// Lets the owner stop the background poll before it closes the view; calling it when
        /// nothing runs only stops the timer.
        /// </summary>
        public void OnBeforeClose()
        {
            StopOnlineUpdateTask();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Moving focus to the next control makes the TextBox lose focus, which commits a Text
            // binding that uses the default LostFocus trigger.
            if (e.Key == Key.Return)
            {
                var tb = sender as TextBox;
                tb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a pending error there is nothing to focus.
            if (m_error == null)
                return;

            // if we have an error to jump to, make sure the PLC Variable column is visible
            if (m_error.Code == ECATErrorCode.ERROR_UNKNOWN_PLCVARIABLE)
                m_showColumnPLCVar = true;

            Utils.FocusOnError(this, m_error);

            // For PDO entry errors, FocusOnError is followed by selecting the parent PDO row and
            // opening its details, so the faulty entry becomes visible.
            if (m_error.CtrlName == "gridMapping_in" && m_error.SubItem is ECATPDOEntry)
                SelectPDOEntryInGrid(gridMapping_in, (ECATPDOEntry)m_error.SubItem);
            else if (m_error.CtrlName == "gridMapping_out" && m_error.SubItem is ECATPDOEntry)
                SelectPDOEntryInGrid(gridMapping_out, (ECATPDOEntry)m_error.SubItem);
        }

        /// <summary>
        /// Selects the PDO that owns the entry, not the entry itself. If the row is virtualized and
        /// has no container, the details stay closed.
        /// </summary>
        private void SelectPDOEntryInGrid(DataGrid grid, ECATPDOEntry pdoEntry)
        {
            ECATPDO pdo = pdoEntry.ParentPDO;

            grid.SelectedItem = pdo;
            var gridRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(pdo);
            if (gridRow != null)
                gridRow.DetailsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// An empty URL does nothing; any exception from Process.Start ends in a generic error
        /// message.
        /// </summary>
        private void ButtonOpenURL_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(m_slave.URL))
                return;

            try
            {
                Process.Start(m_slave.URL);
            }
            catch
            {
                MessageBox.Show("Error starting process", null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region DC
        /// <summary>
        /// When the template has no DC op modes, or the master lacks DC support, the tab is hidden
        /// and the method returns early: no handler is attached and both cached times stay 0.
        /// </summary>
        private void InitDC(ECATSlave slave)
        {
            // DC timing is specified in nanoseconds of type 'int'. So max. duration to specify is 2147 ms.
            // Would that be too less in future, the code could be changed to operate with 100ns units using a 'long' and print out 'ns'. The cyclic frame settings would have to be changed to 
            // specify 'us' then, too.

            string[] modeOptions = slave.Template.GetDCOpModeNames();
            if (modeOptions == null || modeOptions.Length == 0 || !slave.Master.DCSupported)
            {
                tabDC.Visibility = Visibility.Hidden;
                return;
            }

            cmbDC.ItemsSource = modeOptions;

            int suCycleTimeUs = slave.GetSUCycleTimeForDC(0);
            txtSUCycleTime.Text = suCycleTimeUs.ToString();
            // The text box shows microseconds while the cache holds nanoseconds; for example 250
            // becomes 250,000.
            m_suCycleTimeNs = us2ns(suCycleTimeUs);

            m_inputsShiftTimeNs = slave.Master.GetInputsShiftTime(null);

            UpdateDCSettings(slave);

            // PropertyChangedEventManager attaches a weak handler, so the slave does not keep this
            // control alive; the empty name subscribes to all properties, and
            // slave_DC_PropertyChanged filters them.
            PropertyChangedEventManager.AddHandler(slave, slave_DC_PropertyChanged, "");
        }

        /// <summary>
        /// Gets all four SYNC timings from the slave's factors plus the cached SU cycle and input
        /// shift times, and writes them as microsecond text into the calculated-value boxes.
        /// </summary>
        private void UpdateDCSettings(ECATSlave slave)
        {
            int sync0CycleTimeNs, sync0ShiftTimeNs, sync1CycleTimeNs, sync1ShiftTimeNs;
            slave.CalcDCTimings(m_suCycleTimeNs, m_inputsShiftTimeNs, out sync0CycleTimeNs, out sync0ShiftTimeNs, out sync1CycleTimeNs, out sync1ShiftTimeNs);

            // SYNC0
            txtSync0CycleTime.Visibility = slave.Sync0CycleTimeFactor == 0 ? Visibility.Visible : Visibility.Hidden;

            txtSync0CycleTimeCalc.Text = ns2us(sync0CycleTimeNs).ToString();
            // Whole microseconds print without decimals and others with three, using the invariant
            // culture: 250000 ns gives "250" and 12500 ns gives "12.500".
            if (sync0ShiftTimeNs % 1000 == 0)
                txtSync0ShiftTimeCalc.Text = (sync0ShiftTimeNs / 1000).ToString();
            else
                txtSync0ShiftTimeCalc.Text = ((float)sync0ShiftTimeNs / 1000).ToString("0.000", CultureInfo.InvariantCulture);

            // SYNC1
            txtSync1CycleTime.Visibility = slave.Sync1CycleTimeFactor == 0 ? Visibility.Visible : Visibility.Hidden;

            // ns2us returns a double that prints in the current culture, so 1500 ns appears as 1.5
            // with that culture's decimal separator.
            txtSync1CycleTimeCalc.Text = ns2us(sync1CycleTimeNs).ToString();
            txtSync1ShiftTimeCalc.Text = ns2us(sync1ShiftTimeNs).ToString();
        }

        private void slave_DC_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SYNC timing properties trigger a recalculation; every other property change of
            // the slave is ignored.
            if (e.PropertyName != "Sync0CycleTime" &&
                e.PropertyName != "Sync0CycleTimeFactor" &&
                e.PropertyName != "Sync0ShiftTime" &&
                e.PropertyName != "Sync0ShiftTimeFactor" &&
                e.PropertyName != "Sync0ShiftTimeInput" &&
                e.PropertyName != "Sync1CycleTime" &&
                e.PropertyName != "Sync1CycleTimeFactor" &&
                e.PropertyName != "Sync1ShiftTime" &&
                e.PropertyName != "Sync1ShiftTimeInput")
            {
                return;
            }

            UpdateDCSettings((ECATSlave)sender);
        }

        /// <summary>
        /// Dividing by 1000.0 keeps fractions: 1500 ns gives 1.5 µs.
        /// </summary>
        private static double ns2us(int ns)
        {
            return ns / 1000.0;
        }

        /// <summary>
        /// The cast truncates toward zero: 1.0005 µs is 1000.5 ns and becomes 1000.
        /// </summary>
        private static int us2ns(double us)
        {
            return (int)(us * 1000.0);
        }
        #endregion

        #region InputOutput

        private void InitInputOutput(ECATSlave slave)
        {
            // The entry with a null key and the text "---" stands for "no sync manager" in the
            // assignment combo.
            var listInSMs = new List<KeyValuePair<ECATSyncManager, string>>();
            listInSMs.Add(new KeyValuePair<ECATSyncManager, string>(null, "---"));

            var listOutSMs = new List<KeyValuePair<ECATSyncManager, string>>();
            listOutSMs.Add(new KeyValuePair<ECATSyncManager, string>(null, "---"));

            // Sync managers that are neither inputs nor outputs go into neither list.
            foreach(ECATSyncManager sm in slave.SyncManagersList)
            {
                var kvp = new KeyValuePair<ECATSyncManager, string>(sm, "SM " + sm.ID);
                if (sm.Type == ECATSyncManType.Inputs)
                    listInSMs.Add(kvp);
                else if (sm.Type == ECATSyncManType.Outputs)
                    listOutSMs.Add(kvp);
            }

            cmbInputSM.ItemsSource = listInSMs;
            cmbOutputSM.ItemsSource = listOutSMs;

            // A count of 1 means only the placeholder is present, so the direction has no sync
            // manager and its tab is collapsed.
            tabMapping_in.Visibility    = listInSMs.Count  > 1 ? Visibility.Visible : Visibility.Collapsed;
            tabMapping_out.Visibility   = listOutSMs.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

            // Without CoE the PDO add/remove panels are collapsed, so the mapping can only be
            // viewed.
            if (!slave.IsCoESupported)
            {
                stkPDOEdit_in.Visibility = Visibility.Collapsed;
                stkPDOEdit_out.Visibility = Visibility.Collapsed;
            }

            // following values will be properly set only within SelectionChangedEvent -  so it needs to be initialized here.
            m_showColumnPLCVar = false;
        }

        /// <summary>
        /// The new value takes effect on the next tab selection or the next load of an entry grid,
        /// not right away.
        /// </summary>
        public void ShowColumnPLCVar(bool show)
        {
            m_showColumnPLCVar = show;
        }

        /// <summary>
        /// Follows the chain from the active mapping tab to the selected PDO, its row with open
        /// details, the nested entry grid and that grid's selection. It returns null if any link is
        /// missing, including when neither mapping tab is active.
        /// </summary>
        ECATPDOEntry GetSelectedPDOEntry()
        {
            DataGrid grid;

            if (tabMapping_in.IsSelected)
                grid = gridMapping_in;
            else if (tabMapping_out.IsSelected)
                grid = gridMapping_out;
            else
                return null;

            ECATPDO pdo = (ECATPDO)grid.SelectedItem;
            if (pdo == null)
                return null;

            // The row container can be null when the row is virtualized out of view. Then no
            // entry is returned.
            DataGridRow pdoGridRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(pdo);
            // Closed details also give null, because the nested entry grid is then not shown.
            if (pdoGridRow == null || pdoGridRow.DetailsVisibility != Visibility.Visible)
                return null;

            var pdoEntryGrid = Utils.FindVisualChild<DataGrid>(pdoGridRow);
            if (pdoEntryGrid == null)
                return null;

            return (ECATPDOEntry)pdoEntryGrid.SelectedItem;
        }

        /// <summary>
        /// Opening the expander shows the details of the PDO row that contains it, which holds the
        /// nested entry grid.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            DataGridRow pdoGridRow = Utils.FindVisualParent<DataGridRow>(sender as DependencyObject);
            if (pdoGridRow != null)
                pdoGridRow.DetailsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Closing the expander hides the same row details again.
        /// </summary>
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            DataGridRow pdoGridRow = Utils.FindVisualParent<DataGridRow>(sender as DependencyObject);
            if (pdoGridRow != null)
                pdoGridRow.DetailsVisibility = Visibility.Collapsed;
        }

        private void gridPDOEntry_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Crappy WPF magic
            e.Handled = true;
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sender;
            UIElement parent = VisualTreeHelper.GetParent(sender as DependencyObject) as UIElement;
            parent.RaiseEvent(eventArg);
        }

        /// <summary>
        /// Runs each time a details template creates an entry grid, so every newly shown grid gets
        /// the current PLC-variable setting.
        /// </summary>
        private void gridPDOEntry_Loaded(object sender, RoutedEventArgs e)
        {
            var pdoEntryGrid = (DataGrid)sender;
            pdoEntryGrid.Columns[(int)PDOEntryColumnIndex.PLCVar].Visibility = Utils.Bool2Vis(m_showColumnPLCVar);
        }

        private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This is a little awkward. We need this to be able to get selection from a PDO entry while we are also displaying the details
            // of the PDO entry itself. So we catch this event, find the parent DataGrid, and set the selection ourselves.
            var r = sender as DataGridRow;
            Debug.Assert(r != null);
            DataGrid grid = Utils.FindVisualParent<DataGrid>(r);
            Debug.Assert(grid != null);
            grid.SelectedItem = r.DataContext;
        }

        private void gridMapping_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // When the sync manager column is edited, this only shows the warning if PDO
            // assignment download is off; the edit itself is not cancelled here.
            if (e.Column.DisplayIndex == (int)PDOMappingColumnIndex.AssignedSM)
                IsPDOAssignmentEnabled();

            if (e.EditingElement is ComboBox)
            {
                // For combo editors the binding has already written its value. On a validation
                // error the first message is shown and UpdateTarget resets the combo to the source
                // value.
                BindingExpression e1 = ((ComboBox)e.EditingElement).GetBindingExpression(Selector.SelectedValueProperty);
                if (e1 != null && e1.HasError)
                {
                    if (e1.ValidationErrors.Count != 0)
                        MessageBox.Show(e1.ValidationErrors[0].ErrorContent.ToString(), null,
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    e1.UpdateTarget();
                    
                    return;
                }
            }
            else if (e.EditingElement is TextBox)
            {
                BindingExpression e2 = ((TextBox)e.EditingElement).GetBindingExpression(TextBox.TextProperty);
                if (e2 != null)
                {
                    // Text editors are pushed to the source here so that validation runs at once;
                    // on an error, UpdateTarget puts the last valid source text back.
                    e2.UpdateSource();
                    if (e2.HasError)
                    {
                        if (e2.ValidationErrors.Count != 0)
                            MessageBox.Show(e2.ValidationErrors[0].ErrorContent.ToString(), null,
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        e2.UpdateTarget();
                    }
                }
            }
        }

        /// <summary>
        /// Gate for every PDO and PDO entry change: with PDO config download off, it warns and
        /// refuses.
        /// </summary>
        private bool IsPDOEditingEnabled()
        {
            if (m_slave.DownloadPDOConfig)
                return true;

            MessageBox.Show("'Download PDO configuration' in 'Startup'\nmust be enabled to edit PDOs", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
        }

        /// <summary>
        /// Same gate as IsPDOEditingEnabled, but for changes of the sync manager assignment.
        /// </summary>
        private bool IsPDOAssignmentEnabled()
        {
            if (m_slave.DownloadPDOAssign)
                return true;

            MessageBox.Show("'Download PDO assignment' in 'Startup'\nmust be enabled to assign PDOs", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
        }

        private void AddPDO_Click(object sender, RoutedEventArgs e)
        {
            if (!IsPDOEditingEnabled())
                return;

            ECATPDODirection direction;
            DataGrid grid;

            // The input tab creates Tx PDOs and the output tab Rx PDOs; the Tx and Rx filters then
            // show the new PDO only in its own grid.
            if (tabMapping_in.IsSelected)
            {
                direction = ECATPDODirection.Tx;
                grid = gridMapping_in;
            }
            else if (tabMapping_out.IsSelected)
            {
                direction = ECATPDODirection.Rx;
                grid = gridMapping_out;
            }
            else
                return;

            ECATPDO newPDO = m_slave.Master.Project.Factory.CreatePDO();
            newPDO.Direction = direction;
            m_slave.AddPDO(newPDO);
            grid.ScrollIntoView(newPDO);
            grid.SelectedItem = newPDO;
        }

        private void RemovePDO_Click(object sender, RoutedEventArgs e)
        {
            if (!IsPDOEditingEnabled())
                return;

            DataGrid grid;

            if (tabMapping_in.IsSelected)
                grid = gridMapping_in;
            else if (tabMapping_out.IsSelected)
                grid = gridMapping_out;
            else
                return;

            // The PDO must exist, must not be mandatory and must be confirmed by the user;
            // RemovePDO returning false is reported as an error.
            ECATPDO currPDO = (ECATPDO)grid.SelectedItem;
            if (currPDO == null)
            {
                MessageBox.Show("No PDO is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (currPDO.Mandatory)
            {
                // Indexes are shown in hex without a prefix, for example 6656 appears as 1A00.
                MessageBox.Show("Can not delete mandatory PDO " + currPDO.Index.ToString("X"), null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (MessageBox.Show($"Delete PDO {currPDO.Index:X} '{currPDO.Name}' ?", null,
                                MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                return;

            if (!m_slave.RemovePDO(currPDO))
            {
                MessageBox.Show("Error removing PDO", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
        }

        private void AddPDOEntry_Click(object sender, RoutedEventArgs e)
        {
            if (!IsPDOEditingEnabled())
                return;

            DataGrid grid;
            // The filter offers only dictionary objects of the matching direction that are not PDO
            // mapping objects themselves.
            ECATDictObjectFilter filter;

            if (tabMapping_in.IsSelected)
            {
                grid = gridMapping_in;
                filter = ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping;
            }
            else if (tabMapping_out.IsSelected)
            {
                grid = gridMapping_out;
                filter = ECATDictObjectFilter.RxPDOObjectsWithoutPDOMapping;
            }
            else
                return;

            ECATPDO currPDO = (ECATPDO)grid.SelectedItem;
            if (currPDO == null)
            {
                MessageBox.Show("No PDO is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Fixed PDOs keep their entry list, so adding entries is refused.
            if (currPDO.Fixed)
            {
                MessageBox.Show("Can not modify fixed PDO " + currPDO.Index.ToString("X"), null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            ECATSlave slave = currPDO.Parent;
            var dlg = new AddDictObjectDlg(slave.GetDictObjects(filter), m_lastChosenPDODictObject);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            bool? dlgResult = dlg.ShowDialog();
            if (!dlgResult.HasValue || !dlgResult.Value)
                return;

            ECATFactory factory = slave.Master.Project.Factory;
            ECATPDOEntry newPDOEntry;
            // Confirming the dialog without a dictionary object creates a blank entry; the
            // preselection is remembered only when an object was chosen.
            if (dlg.ChosenDictObj == null)
                newPDOEntry = factory.CreatePDOEntry();
            else
            {
                newPDOEntry = factory.CreatePDOEntryFromDictObj(dlg.ChosenDictObj);
                m_lastChosenPDODictObject = dlg.ChosenDictObj;
            }

            if (newPDOEntry == null)
                return;

            currPDO.AddPDOEntry(newPDOEntry);

            // If the details were closed, opening them creates the entry grid later, so the new
            // entry is not selected this time; if they were already open, the nested grid scrolls
            // to it and selects it.
            var pdoGridRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(currPDO);
            if (pdoGridRow == null)
                return;
            if (pdoGridRow.DetailsVisibility != Visibility.Visible)
            {
                pdoGridRow.DetailsVisibility = Visibility.Visible;
            }
            else
            {
                var pdoEntryGrid = Utils.FindVisualChild<DataGrid>(pdoGridRow);
                if (pdoEntryGrid != null)
                {
                    pdoEntryGrid.ScrollIntoView(newPDOEntry);
                    pdoEntryGrid.SelectedItem = newPDOEntry;
                }
            }
        }

        private void RemovePDOEntry_Click(object sender, RoutedEventArgs e)
        {
            if (!IsPDOEditingEnabled())
                return;

            DataGrid grid;

            if (tabMapping_in.IsSelected)
                grid = gridMapping_in;
            else if (tabMapping_out.IsSelected)
                grid = gridMapping_out;
            else
                return;

            ECATPDO currPDO = (ECATPDO)grid.SelectedItem;
            if (currPDO == null)
            {
                MessageBox.Show("No PDO is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (currPDO.Fixed)
            {
                MessageBox.Show("Can not modify fixed PDO " + currPDO.Index.ToString("X"), null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // An empty PDO is rejected before the nested grid is searched, so the user gets the
            // more precise message.
            if (currPDO.PDOEntriesCount == 0)
            {
                MessageBox.Show("Current PDO has no PDO entries", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The nested entry grid is found through the PDO's row container, so the PDO's details
            // must be realized to remove an entry.
            var pdoGridRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(currPDO);
            var pdoEntryGrid = Utils.FindVisualChild<DataGrid>(pdoGridRow);
            if (pdoEntryGrid == null)
            {
                MessageBox.Show("No PDO Entry is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            ECATPDOEntry currPDOEntry = (ECATPDOEntry)pdoEntryGrid.SelectedItem;
            if (currPDOEntry == null)
            {
                MessageBox.Show("No PDO Entry is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The prompt shows index in hex and subindex in decimal, for example "Delete PDO entry
            // 6000:1 'In' ?".
            if (MessageBox.Show($"Delete PDO entry {currPDOEntry.Index:X}:{currPDOEntry.SubIndex} '{currPDOEntry.Name}' ?", null,
                                MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                return;

            if (!currPDO.RemovePDOEntry(currPDOEntry))
            {
                MessageBox.Show("Error removing PDO Entry", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
        }

        private void PDOTxFilter(object sender, FilterEventArgs e)
        {
            // workaround for the empty row issue also here
            if (e.Item == null || e.Item == DependencyProperty.UnsetValue) 
            {
                e.Accepted = false; 
                return;
            }

            var pdo = (ECATPDO)e.Item;
            e.Accepted = (pdo.Direction == ECATPDODirection.Tx);

            // An indeterminate check box (null) counts as unchecked; when checked, only PDOs with
            // a sync manager remain.
            if (chkAssignedInOnly.IsChecked.HasValue && chkAssignedInOnly.IsChecked.Value)
                e.Accepted = e.Accepted && (pdo.Sm != null);
        }

        private void PDORxFilter(object sender, FilterEventArgs e)
        {
            // workaround for the empty row issue also here
            if (e.Item == null || e.Item == DependencyProperty.UnsetValue) 
            {
                e.Accepted = false; 
                return;
            }

            var pdo = (ECATPDO)e.Item;
            e.Accepted = (pdo.Direction == ECATPDODirection.Rx);

            if (chkAssignedOutOnly.IsChecked.HasValue && chkAssignedOutOnly.IsChecked.Value)
                e.Accepted = e.Accepted && (pdo.Sm != null);
        }

        private void chkAssignedOnly_Click(object sender, RoutedEventArgs e)
        {
            RefreshGridMapping();
        }

        /// <summary>
        /// The filters read the check boxes directly instead of binding to them, so each change
        /// must refresh both default views to run the filters again.
        /// </summary>
        private void RefreshGridMapping()
        {
            CollectionViewSource.GetDefaultView(gridMapping_in.ItemsSource).Refresh();
            CollectionViewSource.GetDefaultView(gridMapping_out.ItemsSource).Refresh();
        }

        #region PLC Variables
        /// <summary>
        /// A registered assign handler turns the PLC-variable column on; the edit handler returns
        /// the text to use for the edited variable, or null to cancel.
        /// </summary>
        public event PLCVarEditHandler OnPLCVarAssign;
        public event PLCVarEditHandler OnPLCVarUnassign;
        public event PLCVarEditHandler OnPLCVarEdit;

        /// <summary>
        /// The selected entry comes from GetSelectedPDOEntry; nothing is raised if there is no
        /// handler or no selected entry.
        /// </summary>
        void RaisePLCVarAssign(object sender)
        {
            if (OnPLCVarAssign == null)
                return;

            ECATPDOEntry item = GetSelectedPDOEntry();
            if (item == null)
                return;

            OnPLCVarAssign(sender, item, null);
        }

        void RaisePLCVarUnassign(object sender)
        {
            if (OnPLCVarUnassign == null)
                return;

            ECATPDOEntry item = GetSelectedPDOEntry();
            if (item == null)
                return;

            OnPLCVarUnassign(sender, item, null);
        }

        private void gridPDOEntry_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // This feature is only related to PLC variables - check if it is used during init
            if (e.Column.DisplayIndex == (int)PDOEntryColumnIndex.DataType)
            {
                // Changing the data type of a PDO entry which has an PLC variable assigned, is only possible
                // if it the PLC variable gets deleted first.

                if (e.EditAction == DataGridEditAction.Commit)
                {
                    var pdoEntry = (ECATPDOEntry)e.Row.Item;
                    // Only a committed change to a different data type on an entry that has a PLC
                    // variable triggers the unassign request.
                    if (pdoEntry != null && !String.IsNullOrEmpty(pdoEntry.PLCVariable))
                    {
                        var cmb = Utils.FindVisualChild<ComboBox>(e.EditingElement);
                        if (cmb != null && (string)cmb.SelectedValue != pdoEntry.DataType)
                        {
                            RaisePLCVarUnassign(sender);
                        }
                    }
                }
            }
            else if (e.Column.DisplayIndex == (int)PDOEntryColumnIndex.PLCVar)
            {
                if (OnPLCVarEdit == null)
                    return;

                // Returns early on the nested event raised by CancelEdit below, so the edit
                // handler is not called twice.
                if (m_isCellEditEnding)
                    return;

                DataGrid pdoEntryGrid = sender as DataGrid;
                if (pdoEntryGrid == null)
                    return;
                ECATPDOEntry pdoEntry = (ECATPDOEntry)e.Row.Item;
                if (pdoEntry == null)
                    return;
                TextBox txtBox = (TextBox)e.EditingElement;
                // we get this event twice - first when user accepts the cell edit, and a second time
                // when we want to mark the cell as invalid and cancel the editing. In the latter case
                // we cant get access to the previous text entered by the user - therefore return
                // immediately to avoid showing the user the same dialog a second time.
                string newValue = txtBox.Text;
                string oldValue = pdoEntry.PLCVariable;
                // A missing variable counts as an empty string, so clearing an empty cell, or
                // leaving the text unchanged, never reaches the handler.
                if (oldValue == null)
                    oldValue = "";
                if (oldValue == newValue)
                    return;

                // The handler's reply decides the outcome: null cancels the edit, and any other
                // string that differs from the input replaces the edited text before it commits;
                // for example typing "x" and getting "x_1" back stores "x_1".
                string invalidReason = (string)OnPLCVarEdit(sender, pdoEntry, newValue);

                if (invalidReason == null)
                {
                    // invalidReason == null means we should cancel editing
                    m_isCellEditEnding = true;
                    // The flag is set only around CancelEdit, which raises CellEditEnding again
                    // while it runs.
                    e.Cancel = true;
                    pdoEntryGrid.CancelEdit();
                    m_isCellEditEnding = false;
                }
                else if (invalidReason != newValue)
                {
                    // if something was changed about the new name:
                    txtBox.Text = invalidReason;
                }

                // Focus goes back to the entry grid so keyboard navigation continues from there.
                pdoEntryGrid.Focus();
            }
        }

        private void butAssign_Click(object sender, RoutedEventArgs e)
        {
            RaisePLCVarAssign(sender);
        }

        private void butUnAssign_Click(object sender, RoutedEventArgs e)
        {
            RaisePLCVarUnassign(sender);
        }
        #endregion
        #endregion

        #region CoE
        private void InitCoeStartup(ECATSlave slave)
        {
            // The startup tab needs CoE, and the slots-config download option is offered only when
            // the slave has slots.
            tabStartup.Visibility = slave.IsCoESupported ? Visibility.Visible : Visibility.Collapsed;
            chkDownloadSlotsConfig.Visibility = slave.SlotsCount != 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        // allow the Data cell to be edited using a custom dialog
        private void gridCoeCmd_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Every other column keeps the grid's normal in-place editing.
            if (e.Column.DisplayIndex != (int)CoeStartupColumnIndex.Data)
                return;
            ECATCoeInitCmd cmd = (ECATCoeInitCmd)e.Row.Item;

            int? maxLen = null;
            // A length limit is passed only when both a data type and a known bit length are
            // present; otherwise the dialog gets null and applies no limit.
            if (!String.IsNullOrEmpty(cmd.DataType) && cmd.BitLen != -1)
            {
                // do not apply max len if datatype is not the default and bitlen is unknown
                maxLen = cmd.BitLen;
            }

            EditValueDlg dlg = new EditValueDlg(cmd.Data, maxLen, false, enumValues: cmd.EnumValues);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);

            bool? dlgResult = dlg.ShowDialog();
            if (dlgResult.HasValue && dlgResult.Value)
                cmd.Data = dlg.ResultValue;

            // The edit is always cancelled so the grid never opens its own editor; the value was
            // already set through the dialog, and the current cell is put back on the Data column
            // for keyboard use.
            e.Cancel = true;
            gridCoeCmd.Focus();
            gridCoeCmd.CurrentCell = new DataGridCellInfo(cmd, gridCoeCmd.Columns[(int)CoeStartupColumnIndex.Data]);
        }

        // fill in/out the cols of the Transition bitfield based on the state
        private void gridCoeCmd_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column.DisplayIndex != (int)CoeStartupColumnIndex.Transition)
                return;

            // Checks the boxes for the bits set in Transition; for example PS|SO checks chkPS and
            // chkSO. Bits that are not set are left as the template creates them.
            ECATCoeInitCmd cmd = (ECATCoeInitCmd)e.Row.Item;
            var content = (ContentPresenter)e.Column.GetCellContent(e.Row);
            var chkIP = (CheckBox)content.ContentTemplate.FindName("chkIP", content);
            var chkPS = (CheckBox)content.ContentTemplate.FindName("chkPS", content);
            var chkSO = (CheckBox)content.ContentTemplate.FindName("chkSO", content);
            var chkSP = (CheckBox)content.ContentTemplate.FindName("chkSP", content);
            var chkOP = (CheckBox)content.ContentTemplate.FindName("chkOP", content);
            var chkOS = (CheckBox)content.ContentTemplate.FindName("chkOS", content);

            if ((cmd.Transition & ECATCoeTransition.IP) != 0)
                chkIP.IsChecked = true;
            if ((cmd.Transition & ECATCoeTransition.PS) != 0)
                chkPS.IsChecked = true;
            if ((cmd.Transition & ECATCoeTransition.SO) != 0)
                chkSO.IsChecked = true;
            if ((cmd.Transition & ECATCoeTransition.SP) != 0)
                chkSP.IsChecked = true;
            if ((cmd.Transition & ECATCoeTransition.OP) != 0)
                chkOP.IsChecked = true;
            if ((cmd.Transition & ECATCoeTransition.OS) != 0)
                chkOS.IsChecked = true;
        }

        // translate the checkbox states back onto the state cols
        private void gridCoeCmd_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Column.DisplayIndex != (int)CoeStartupColumnIndex.Transition)
                return;

            ECATCoeInitCmd cmd = (ECATCoeInitCmd)e.Row.Item;
            var content = (ContentPresenter)e.Column.GetCellContent(e.Row);
            var chkIP = (CheckBox)content.ContentTemplate.FindName("chkIP", content);
            var chkPS = (CheckBox)content.ContentTemplate.FindName("chkPS", content);
            var chkSO = (CheckBox)content.ContentTemplate.FindName("chkSO", content);
            var chkSP = (CheckBox)content.ContentTemplate.FindName("chkSP", content);
            var chkOP = (CheckBox)content.ContentTemplate.FindName("chkOP", content);
            var chkOS = (CheckBox)content.ContentTemplate.FindName("chkOS", content);

            // Transition is rebuilt from NONE and the checked boxes. Reading IsChecked.Value
            // requires every box to be checked or unchecked, never indeterminate.
            cmd.Transition = ECATCoeTransition.NONE;
            if (chkIP.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.IP;
            if (chkPS.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.PS;
            if (chkSO.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.SO;
            if (chkSP.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.SP;
            if (chkOP.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.OP;
            if (chkOS.IsChecked.Value)
                cmd.Transition |= ECATCoeTransition.OS;
        }

        private void AddCoeCmd_Click(object sender, RoutedEventArgs e)
        {
            // The Any filter offers the whole dictionary for startup commands.
            var dlg = new AddDictObjectDlg(m_slave.GetDictObjects(ECATDictObjectFilter.Any), m_lastChosenStartupDictObject);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            bool? dlgResult = dlg.ShowDialog();
            if (!dlgResult.HasValue || !dlgResult.Value)
                return;

            ECATFactory factory = m_slave.Master.Project.Factory;
            ECATCoeInitCmd newCoeCmd;
            if (dlg.ChosenDictObj == null)
                newCoeCmd = factory.CreateCoeInitCmd();
            else
            {
                newCoeCmd = factory.CreateCoeInitCmdFromDictObj(dlg.ChosenDictObj);
                m_lastChosenStartupDictObject = dlg.ChosenDictObj;
            }

            // A null command from the factory and a command the slave refuses lead to the same
            // error message.
            if (newCoeCmd == null || !m_slave.AddCoeInitCmd(newCoeCmd))
            {
                MessageBox.Show("Error adding cmd", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            gridCoeCmd.ScrollIntoView(newCoeCmd);
            gridCoeCmd.SelectedItem = newCoeCmd;
            gridCoeCmd.Focus();
            // The Data column becomes the current cell so the user can start entering the value
            // right away.
            gridCoeCmd.CurrentCell = new DataGridCellInfo(newCoeCmd, gridCoeCmd.Columns[(int)CoeStartupColumnIndex.Data]);
        }

        private void RemoveCoeCmd_Click(object sender, RoutedEventArgs e)
        {
            ECATCoeInitCmd currCmd = (ECATCoeInitCmd)gridCoeCmd.SelectedItem;
            if (currCmd == null)
            {
                MessageBox.Show("No cmd is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (MessageBox.Show($"Delete init cmd {currCmd.Index:X}:{currCmd.SubIndex} '{currCmd.Comment}' ?", null,
                    MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                return;

            // After the removal the selection stays at the same position, clamped to the new end:
            // removing the last of five at index 4 gives Min(4, 3) = 3, and an empty list gives
            // -1, which clears the selection.
            int currIndex = gridCoeCmd.SelectedIndex;
            if (!m_slave.RemoveCoeInitCmd(currCmd))
            {
                MessageBox.Show("Error removing cmd", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            gridCoeCmd.SelectedIndex = Math.Min(currIndex, (gridCoeCmd.Items.Count-1));
        }

        private void MoveUpCoeCmd_Click(object sender, RoutedEventArgs e)
        {
            ECATCoeInitCmd currCmd = (ECATCoeInitCmd)gridCoeCmd.SelectedItem;
            if (currCmd == null)
            {
                MessageBox.Show("No cmd is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            ECATSlave slave = currCmd.Parent;
            // Index 0 and commands not in the list are left alone. Otherwise the command is
            // reinserted before i-1; for example with A,B,C,D, moving D (i=3) gives A,B,D,C.
            int i = slave.CoeInitCmdList.IndexOf(currCmd);
            if (i == -1 || i == 0)
                return;

            // not possible to change the order inside the CoeInitCmdList since this would cause problems
            // with restoring or handling undo/redo.
            slave.RemoveCoeInitCmd(currCmd);
            slave.InsertCoeInitCmdBeforeIdx(currCmd, i-1);
            gridCoeCmd.SelectedItem = currCmd;
        }

        private void MoveDownCoeCmd_Click(object sender, RoutedEventArgs e)
        {
            ECATCoeInitCmd currCmd = (ECATCoeInitCmd)gridCoeCmd.SelectedItem;
            if (currCmd == null)
            {
                MessageBox.Show("No cmd is currently selected", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            ECATSlave slave = currCmd.Parent;
            int i = slave.CoeInitCmdList.IndexOf(currCmd);
            // The last command is left alone. After the removal the former next command sits at i,
            // so inserting before i+1 puts the command after it: moving A in A,B,C gives B,A,C.
            if (i == -1 || i == (slave.CoeInitCmdList.Count-1))
                return;

            // not possible to change the order inside the CoeInitCmdList since this would cause problems
            // with restoring or handling undo/redo.
            slave.RemoveCoeInitCmd(currCmd);
            slave.InsertCoeInitCmdBeforeIdx(currCmd, i+1);
            gridCoeCmd.SelectedItem = currCmd;
        }
        #endregion

        private void cmbDC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // if slave is assigned to PDOs, changes in the DC settings can change the mapped FMMU size. Therefore
            // update the view for the PDOs + FMMUs.
            // binding Mode="OneWay" is not false because otherwise the BIndingGroup check routine in ECATInputsOutputsCtrl does report errors.
            if (chkAssignedInOnly.IsChecked.Value || chkAssignedOutOnly.IsChecked.Value)
            {
                RefreshGridMapping();
            }

            // Each SYNC0 combo item carries its factor as a string Tag. When the slave's factor
            // has no item, one is added so the binding can select it: -4 shows "/ 4 SU" and 3
            // shows "x 3 SU".
            if (m_slave.Sync0CycleTimeFactor != 0)
            {
                // ensure we have a proper entry in the SYNC0 combo box
                bool foundEntry = false;
                foreach(ComboBoxItem item in cmbSync0CycleTime.Items)
                {
                    // Int32.Parse requires every item's Tag to be a numeric string.
                    if (Int32.Parse((string)item.Tag) == m_slave.Sync0CycleTimeFactor)
                    {
                        foundEntry = true;
                        break;
                    }
                }

                if (!foundEntry)
                {
                    var newItem = new ComboBoxItem();
                    if (m_slave.Sync0CycleTimeFactor < 0)
                        newItem.Content = String.Format("/ {0} SU", -m_slave.Sync0CycleTimeFactor);
                    else
                        newItem.Content = String.Format("x {0} SU", m_slave.Sync0CycleTimeFactor);
                    newItem.Tag = m_slave.Sync0CycleTimeFactor.ToString();
                    cmbSync0CycleTime.Items.Add(newItem);
                    // Once the matching item exists, UpdateTarget pushes the source value to the
                    // combo again so the new entry becomes selected.
                    cmbSync0CycleTime.GetBindingExpression(Selector.SelectedValueProperty).UpdateTarget();
                }
            }
        }

        private void InitMailbox(ECATSlave slave)
        {
            tabMailbox.Visibility = slave.HasMailbox ? Visibility.Visible : Visibility.Collapsed;
        }

        private void InitSlots(ECATSlave slave)
        {
            tabSlots.Visibility = slave.SlotsCount != 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void butAssignModuleToSlot_Click(object sender, RoutedEventArgs e)
        {
            AssignModuleToSlot();
        }

        /// <summary>
        /// Shared by the button and a double-click in the module tree. Nothing happens unless a
        /// slot and a module are both selected; the slot then stores the module's identifier.
        /// </summary>
        private void AssignModuleToSlot()
        {
            if (treeSlots.SelectedItem == null || !(treeSlots.SelectedItem is ECATSlot))
                return;

            if (treeModules.SelectedItem == null || !(treeModules.SelectedItem is ECATModule))
                return;

            ECATSlot slot = (ECATSlot)treeSlots.SelectedItem;
            ECATModule module = (ECATModule)treeModules.SelectedItem;

            slot.AssignedModuleIdent = module.ModuleIdent;
        }

        private void treeModules_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AssignModuleToSlot();
        }

        private void butClearSlot_Click(object sender, RoutedEventArgs e)
        {
            // Zero is written as the identifier of an empty slot.
            if (treeSlots.SelectedItem == null || !(treeSlots.SelectedItem is ECATSlot))
                return;

            ECATSlot slot = (ECATSlot)treeSlots.SelectedItem;
            slot.AssignedModuleIdent = 0;
        }

        #region online
        private void InitOnline(ECATSlave slave)
        {
            // The online tab is shown only for visible slaves while the master is connected
            // online.
            bool showOnlineTab = !slave.Invisible && slave.Master.IsOnlineConnected;
            tabOnline.Visibility = Utils.Bool2Vis(showOnlineTab);

            // These pairs give the combo a state as value and its enum name as text, in this
            // order.
            cmbSlaveState.Items.Add(NewSlaveStateToStringPair(ECATSlaveState.PreOp));
            cmbSlaveState.Items.Add(NewSlaveStateToStringPair(ECATSlaveState.SafeOperational));
            cmbSlaveState.Items.Add(NewSlaveStateToStringPair(ECATSlaveState.Operational));
            cmbSlaveState.Items.Add(NewSlaveStateToStringPair(ECATSlaveState.Init));
            cmbSlaveState.Items.Add(NewSlaveStateToStringPair(ECATSlaveState.Bootstrap));
            // The label shows Unknown until the first poll report replaces it.
            lblSlaveState.Content = ECATSlaveState.Unknown;

            butOnlineRead.Visibility = Utils.Bool2Vis(showOnlineTab);
            butFoE.Visibility = Utils.Bool2Vis(slave.IsFoESupported);
            butCoE.Visibility = Utils.Bool2Vis(slave.IsCoESupported);

            ReloadOnlinePDOEntries();

            // Scrolling restarts the debounce timer, so polling follows the newly visible rows.
            Utils.ListView_SetScrollHandler(lstPDOEntry, RestartUpdateTimer);

            // The timer is created stopped; it starts only through RestartUpdateTimer.
            m_updateTimer = new DispatcherTimer();
            m_updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 500); // 500ms
            m_updateTimer.Tick += UpdateTimer_Tick;
        }

        /// <summary>
        /// Collects the entries of all PDOs that have a sync manager and skips entries with index
        /// 0, so only mapped entries are polled.
        /// </summary>
        private void ReloadOnlinePDOEntries()
        {
            var pdoEntries = new List<PDOEntryItem>();
            foreach (ECATPDO pdo in m_slave.PDOList)
            {
                if (pdo.Sm == null)
                    continue; // not used

                foreach (ECATPDOEntry pdoEntry in pdo.PDOEntriesList)
                {
                    if (pdoEntry.Index == 0)
                        continue; // unused PDO entry with dummy object

                    pdoEntries.Add(new PDOEntryItem(pdoEntry));
                }
            }

            // The key !IsInput is false for inputs, so inputs sort first. OrderBy is stable, so
            // each group keeps its PDO order.
            var pdoEntiresOrdered = pdoEntries.OrderBy(entry => (!entry.PDOEntry.IsInput));

            lstPDOEntry.ItemsSource = pdoEntiresOrdered;
        }

        /// <summary>
        /// Stop followed by Start resets the interval, so the tick comes 500 ms after the last
        /// scroll event.
        /// </summary>
        private void RestartUpdateTimer()
        {
            m_updateTimer.Stop();
            m_updateTimer.Start();
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Restarting recomputes the visible range; the stop inside also stops this timer, so
            // it ticks only once.
            StopOnlineUpdateTask();
            StartOnlineUpdateTask();
        }

        private static KeyValuePair<ECATSlaveState, string> NewSlaveStateToStringPair(ECATSlaveState state)
        {
            return new KeyValuePair<ECATSlaveState, string>(state, state.ToString());
        }

        private void butOnlineESC_Click(object sender, RoutedEventArgs e)
        {
            // Polling stops while the modal dialog works with the slave and starts again after the
            // dialog closes.
            StopOnlineUpdateTask();
            var dlg = new OnlineESCDlg(m_slave);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            dlg.ShowDialog();
            StartOnlineUpdateTask();
        }

        private void butOnlineEEPROM_Click(object sender, RoutedEventArgs e)
        {
            StopOnlineUpdateTask();
            var dlg = new OnlineEEPROMDlg(m_slave);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            dlg.ShowDialog();
            StartOnlineUpdateTask();
        }

        private void butOnlineSDO_Click(object sender, RoutedEventArgs e)
        {
            StopOnlineUpdateTask();
            var dlg = new OnlineSDODlg(m_slave);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            dlg.ShowDialog();
            StartOnlineUpdateTask();
        }

        private void cmbSlaveState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected pair's key is the requested state; an ECATException from SetSlaveState
            // is shown in a message box.
            var desiredState = (ECATSlaveState)cmbSlaveState.SelectedValue;
            try
            {
                m_slave.SetSlaveState(desiredState);
            }
            catch (ECATException ecatException)
            {
                MessageBox.Show("ERROR in SetSlaveState: " + ecatException.Message, null,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private string GetFullPDOEntryName(ECATPDOEntry pdoEntry)
        {
            // Formats index in hex and subindex in decimal, for example "0x6000.1 'In'", for log
            // messages.
            return $"0x{pdoEntry.Index:X}.{pdoEntry.SubIndex} '{pdoEntry.Name}'";
        }

        private void StartOnlineUpdateTask()
        {
            // Trace.Assert also checks in release builds; a previous task must be stopped before a
            // new one starts.
            Trace.Assert(m_onlineUpdateTask == null);

            m_cancToken = new CancellationTokenSource();
            CancellationToken cancToken = m_cancToken.Token;

            int firstVisibleItem;
            int lastVisibleItem;
            // Without the controls needed to find the visible rows, it returns without starting a
            // task.
            if (!Utils.ListView_GetVisibleItems(lstPDOEntry, out firstVisibleItem, out lastVisibleItem))
                return; // missing some controls

            // Only visible rows are polled: rows 10 to 24 give a list of 15.
            var readList = new List<PDOEntryItem>(lastVisibleItem-firstVisibleItem + 1);
            for (int i = firstVisibleItem; i <= lastVisibleItem; i++)
                readList.Add((PDOEntryItem)lstPDOEntry.Items[i]);

            ILogger log = m_slave.Master.Project.Factory.Logger;

            // Result arrays shared by the worker and the callback: the worker fills slot i and
            // each report copies all slots into the rows.
            byte[][] valueResults = new byte[readList.Count][];
            bool[] forcedResults = new bool[readList.Count];
            // Progress created on the UI thread posts its callback to that thread, so the label
            // and the rows are only changed there.
            IProgress<ECATSlaveState> progress = new Progress<ECATSlaveState>(state =>
                {
                    lblSlaveState.Content = state;
                    if (state == ECATSlaveState.Bootstrap)
                        lblSlaveState.Background = Brushes.LightGray;
                    else if (state == ECATSlaveState.Error)
                        lblSlaveState.Background = Brushes.Red;
                    else
                        lblSlaveState.Background = Brushes.Transparent;

                    for (int i=0; i<readList.Count; i++)
                    {
                        readList[i].Value    = valueResults[i];
                        readList[i].Forced = forcedResults[i];
                    }
                });

            // Each pass reads the state, reads the values only from PreOp up, reports, and then
            // waits 500 ms; cancellation ends the wait early through the token's wait handle.
            m_onlineUpdateTask = Task.Run(() =>
                {
                    while (!cancToken.IsCancellationRequested)
                    {
                        ECATSlaveState state;
                        try
                        {
                            state = m_slave.GetSlaveState();
                        }
                        catch (ECATException)
                        {
                            // A failed state read counts as Unknown, and the loop keeps running.
                            state = ECATSlaveState.Unknown;
                        }

                        for (int i = 0; i < readList.Count && !cancToken.IsCancellationRequested; i++)
                        {
                            if (state >= ECATSlaveState.PreOp)
                            {
                                var item = readList[i];
                                try
                                {
                                    // Locking on the slave serializes these reads with other code
                                    // that locks the same object.
                                    lock (m_slave)
                                    {
                                        valueResults[i] = m_slave.ReadPDOEntry_Array(item.PDOEntry, out forcedResults[i]);
                                    }
                                }
                                catch (ECATException ecatException)
                                {
                                    // A failed read is logged and leaves the previous result in
                                    // the slot.
                                    string name = GetFullPDOEntryName(item.PDOEntry);
                                    string message = $"{ecatException.Message} ({ecatException.Code})";
                                    log.PrintMessage("ERROR reading " + name + ": " + message, enuLogLevels.Error);
                                }
                            }
                            else
                            {
                                // Below PreOp no values are read and null is reported for every
                                // row.
                                valueResults[i] = null;
                            }
                        }

                        // Reports the state and the current value snapshot to the Progress
                        // callback on the UI thread.
                        progress.Report(state);
                        cancToken.WaitHandle.WaitOne(500);
                    }
                });
        }

        /// <summary>
        /// Can be called any number of times. It cancels, then blocks on Wait until the loop sees
        /// the token, so the worker no longer writes results after it returns; both fields are
        /// reset so a new start passes its assert.
        /// </summary>
        private void StopOnlineUpdateTask()
        {
            m_updateTimer.Stop();

            if (m_onlineUpdateTask != null)
            {
                Trace.Assert(m_cancToken != null);
                m_cancToken.Cancel();
                m_onlineUpdateTask.Wait();
                m_cancToken.Dispose();
                m_cancToken = null;
                m_onlineUpdateTask = null;
            }
        }

        private void butOnlineRead_Click(object sender, RoutedEventArgs e)
        {
            uint[] identList = null;
            var progress = new ProgressDlg("Detecting slave modules...");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(progress);
            // DetectModules runs through the progress dialog; a null result means no configuration
            // could be read.
            progress.SetSingleAction(0, 0, () => { identList = m_slave.DetectModules(); });
            progress.ShowDialog();

            if (identList == null)
            {
                MessageBox.Show("Error reading modules configuration from the slave", "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Identifier i goes to slot i, so the list must have at least SlotsCount entries.
                for (int i=0; i<m_slave.SlotsCount; i++)
                {
                    m_slave.Slots[i].AssignedModuleIdent = identList[i];
                }
            }
        }

        private void lstPDOEntry_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem listViewItem = Utils.FindVisualParent<ListViewItem>((DependencyObject)e.OriginalSource);
            if (listViewItem == null)
                return;
            PDOEntryItem item = (PDOEntryItem)lstPDOEntry.ItemContainerGenerator.ItemFromContainer(listViewItem);
            if (item == null)
                return;

            // A forced entry is forced again with the new value; any other entry gets a one-time
            // write.
            ECATPdoWriteMode writeMode = item.Forced ? ECATPdoWriteMode.ForceValue : ECATPdoWriteMode.WriteOnce;
            PDOEntry_Write(item, writeMode);
        }

        private void PDOEntry_Write(PDOEntryItem pdoEntryItem, ECATPdoWriteMode writeMode)
        {
            // Writes are made only when the label holds a state of at least PreOp, that is, after
            // a poll report.
            if (!(lblSlaveState.Content is ECATSlaveState) || (ECATSlaveState)lblSlaveState.Content < ECATSlaveState.PreOp)
                return;

            // A one-byte BOOL or BIT value flips in place between 0 and 1 without a dialog; other
            // types open the edit dialog with the current bytes and bit length.
            if (pdoEntryItem.IsBit())
            {
                // If this is a BOOL/BIT - just toggle it and do not ask the user
                pdoEntryItem.Value[0] = (byte)(1 - pdoEntryItem.Value[0]);
            }
            else
            {
                var dlg = new EditValueDlg(pdoEntryItem.Value, pdoEntryItem.PDOEntry.BitLen, false, "Write once value");
                ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);

                bool? dlgResult = dlg.ShowDialog();
                if (!dlgResult.HasValue || !dlgResult.Value)
                    return;

                pdoEntryItem.Value = dlg.ResultValue;
            }

            try
            {
                // An ECATException from the write is shown in a message box.
                m_slave.WritePDOEntry_Array(writeMode, pdoEntryItem.PDOEntry, pdoEntryItem.Value);
            }
            catch (ECATException ecatException)
            {
                MessageBox.Show("ERROR in WritePDOEntry_Array: " + ecatException.Message, null,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void PDOEntry_ForceValue(PDOEntryItem pdoEntryItem)
        {
            // Force asks for the value every time, starting from the last read bytes.
            var dlg = new EditValueDlg(pdoEntryItem.Value, pdoEntryItem.PDOEntry.BitLen, false, "Force value");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);

            bool? dlgResult = dlg.ShowDialog();
            if (!dlgResult.HasValue || !dlgResult.Value)
                return;

            pdoEntryItem.Value = dlg.ResultValue;
            try
            {
                m_slave.WritePDOEntry_Array(ECATPdoWriteMode.ForceValue, pdoEntryItem.PDOEntry, pdoEntryItem.Value);
            }
            catch (ECATException ecatException)
            {
                MessageBox.Show("ERROR in WritePDOEntry_Array: " + ecatException.Message, null,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void PDOEntry_ReleaseValue(PDOEntryItem pdoEntryItem)
        {
            try
            {
                // Release uses the scalar WritePDOEntry with ReleaseValue mode and a 0 value
                // argument.
                m_slave.WritePDOEntry(ECATPdoWriteMode.ReleaseValue, pdoEntryItem.PDOEntry, 0);
            }
            catch (ECATException ecatException)
            {
                MessageBox.Show("ERROR in WritePDOEntry: " + ecatException.Message, null,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void chkForced_Click(object sender, RoutedEventArgs e)
        {
            ListViewItem listViewItem = Utils.FindVisualParent<ListViewItem>((DependencyObject)e.OriginalSource);
            if (listViewItem == null)
                return;
            PDOEntryItem item = (PDOEntryItem)lstPDOEntry.ItemContainerGenerator.ItemFromContainer(listViewItem);
            if (item == null)
                return;

            // The item's Forced value when the handler runs decides the action: true asks for a
            // value and forces it, false releases.
            if (item.Forced)
                PDOEntry_ForceValue(item);
            else
                PDOEntry_ReleaseValue(item);
        }

        private void MenuItem_WriteOnce_OnClick(object sender, RoutedEventArgs e)
        {
            PDOEntryItem pdoEntryItem = (PDOEntryItem)lstPDOEntry.SelectedItem;
            if (pdoEntryItem == null)
                return;

            PDOEntry_Write(pdoEntryItem, ECATPdoWriteMode.WriteOnce);
        }

        private void MenuItem_ForceOrRelease_OnClick(object sender, RoutedEventArgs e)
        {
            PDOEntryItem pdoEntryItem = (PDOEntryItem)lstPDOEntry.SelectedItem;
            if (pdoEntryItem == null)
                return;

            // The menu item switches the state: a not-yet-forced entry is forced, a forced one is
            // released.
            if (!pdoEntryItem.Forced)
                PDOEntry_ForceValue(pdoEntryItem);
            else
                PDOEntry_ReleaseValue(pdoEntryItem);
        }

        #endregion



        private void butDiag_Click(object sender, RoutedEventArgs e)
        {
            StopOnlineUpdateTask();
            var dlg = new OnlineDiagDlg(m_slave);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            dlg.ShowDialog();
            StartOnlineUpdateTask();
        }

        private void butFoE_Click(object sender, RoutedEventArgs e)
        {
            StopOnlineUpdateTask();
            var dlg = new OnlineFoEDlg(m_slave);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            dlg.ShowDialog();
            StartOnlineUpdateTask();
        }

        private void butSlotUp_Click(object sender, RoutedEventArgs e)
        {
            ECATSlot curSlot = treeSlots.SelectedItem as ECATSlot;
            // The first slot cannot move up; after the swap the tree selects prevSlot, and a
            // failed swap is silently ignored.
            if (curSlot == null || curSlot.SlaveSlotIdx == 0)
                return;

            ECATSlot prevSlot = m_slave.Slots[curSlot.SlaveSlotIdx-1];
            try
            {
                m_slave.SwapSlots(curSlot.SlaveSlotIdx, prevSlot.SlaveSlotIdx);
                Utils.SelectItem(treeSlots, prevSlot);
            }
            catch (Exception) // already logged
            {
            }
        }

        private void butSlotDown_Click(object sender, RoutedEventArgs e)
        {
            ECATSlot curSlot = treeSlots.SelectedItem as ECATSlot;
            // The last slot cannot move down; otherwise the swap and selection mirror
            // butSlotUp_Click.
            if (curSlot == null || curSlot.SlaveSlotIdx == (m_slave.SlotsCount-1))
                return;

            ECATSlot nextSlot = m_slave.Slots[curSlot.SlaveSlotIdx + 1];
            try
            {
                m_slave.SwapSlots(curSlot.SlaveSlotIdx, nextSlot.SlaveSlotIdx);
                Utils.SelectItem(treeSlots, nextSlot);
            }
            catch (Exception) // already logged
            {
            }
        }

        /// <summary>
        /// Returns false when the online tab is not available. Otherwise it selects that tab; with
        /// hideOthers the other tabs are set to Hidden, not Collapsed.
        /// </summary>
        public bool GotoOnlineTab(bool hideOthers)
        {
            if (tabOnline.Visibility != Visibility.Visible)
                return false;

            if (hideOthers)
            {
                tabGeneral.Visibility = Visibility.Hidden;
                tabInvisible.Visibility = Visibility.Hidden;
                tabStartup.Visibility = Visibility.Hidden;
                tabMapping_in.Visibility = Visibility.Hidden;
                tabMapping_out.Visibility = Visibility.Hidden;
                tabMailbox.Visibility = Visibility.Hidden;
                tabDC.Visibility = Visibility.Hidden;
                tabSlots.Visibility = Visibility.Hidden;
            }

            tabOnline.IsSelected = true;

            return true;
        }

        private void RadDictFromESI_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the EDS file name makes the slave use the dictionary from the ESI.
            m_slave.EDSFileName = null;
        }

        private void RadDictFromEDS_Click(object sender, RoutedEventArgs e)
        {
            // Calling the browse handler with null arguments is enough because it uses neither;
            // afterwards UpdateTarget resets the radio button to the bound value, so a cancelled
            // dialog does not leave it wrongly checked.
            butBrowseEDS_Click(null, null);
            // show Dictionary as EDS-Version when the browsing dialog was canceled, but EDS was loaded successfully before
            radDictFromEDS.GetBindingExpression(ToggleButton.IsCheckedProperty).UpdateTarget();
        }

        private void butBrowseEDS_Click(object sender, RoutedEventArgs e)
        {
            // Without a work path there is no folder to copy the EDS into, so browsing is not
            // possible.
            ECATPrj prj = m_slave.Master.Project;

            // must happen after a successful import
            if (prj.WorkPath == null)
                return;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.CheckFileExists = true;
            dlg.Filter = "EDS files (*.EDS)|*.EDS";
            bool? dlgResult = dlg.ShowDialog();
            if (dlgResult.HasValue && dlgResult.Value)
            {
                // A file outside the work folder is first copied into it, asking before it
                // overwrites an existing file of the same name; for example dev.eds from another
                // folder becomes dev.eds in WorkPath.
                if (!ECATCfg.Utils.ComparePaths(Path.GetDirectoryName(dlg.FileName), prj.WorkPath))
                {
                    string copiedEDSPath = Path.Combine(prj.WorkPath, Path.GetFileName(dlg.FileName));
                    if (File.Exists(copiedEDSPath) && MessageBox.Show("EDS file already exists:\n" + copiedEDSPath + "\nOverwrite it?",
                                                                "", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
                        {
                            return;
                        }

                    try
                    {
                        // Overwriting is allowed here because the user either confirmed it or no
                        // such file existed.
                        File.Copy(dlg.FileName, copiedEDSPath, true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("ERROR copying EDS file to " + copiedEDSPath + "\n" + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                try
                {
                    // Only the file name is stored, so the file must be in WorkPath; setting it
                    // loads the EDS, and any exception is shown as a load error.
                    m_slave.EDSFileName = Path.GetFileName(dlg.FileName);
                }
                catch (Exception ex) // already logged
                {
                    MessageBox.Show("ERROR loading EDS file\n" + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
