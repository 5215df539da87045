/*
 * Shows a dialog where the user either picks one object from a supplied dictionary list or chooses
 * an empty entry, and exposes that choice through ChosenDictObj after the dialog closes with a
 * true result. The constructor binds the list and installs a text filter on its default collection
 * view. It also looks up the previously chosen object inside the supplied array. Once the list has
 * loaded, that object is scrolled into view, selected and focused. OK and double-click share one
 * confirmation path.
 */
using ECATCfg;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for AddDictObjectDlg.xaml
    /// </summary>
    internal partial class AddDictObjectDlg : Window
    {
        private ECATDictObject m_ChosenDictObj;
        private CollectionView m_collView;

        /// <summary>
        /// An element of the supplied array, not the caller's object, so the list can select it as
        /// one of its own items; null when nothing earlier was chosen or no item matched.
        /// </summary>
        private readonly ECATDictObject m_lastChosenDictObject;

        public AddDictObjectDlg(ECATDictObject[] dictObjects, ECATDictObject lastChosenDictObject)
        {
            InitializeComponent();

            // With a null or empty array the list stays unbound and m_collView stays null, and the
            // dialog can only confirm the empty choice.
            if (dictObjects != null && dictObjects.Length > 0)
            {
                radFromDict.IsChecked = true;

                lstDictObjects.ItemsSource = dictObjects;

                m_collView = (CollectionView)CollectionViewSource.GetDefaultView(lstDictObjects.ItemsSource);
                m_collView.Filter = UserFilter;

                // The match is by Index and SubIndexAsInt, not by reference; Array.Find gives null
                // when no item matches.
                if (lastChosenDictObject != null)
                    m_lastChosenDictObject = Array.Find(dictObjects, item => item.Index == lastChosenDictObject.Index
                        && item.SubIndexAsInt == lastChosenDictObject.SubIndexAsInt);

            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The empty choice closes the dialog with a null result; otherwise a list selection is
            // required, and without one the dialog stays open after the message.
            if (radEmpty.IsChecked.HasValue && radEmpty.IsChecked.Value == true)
                m_ChosenDictObj = null;
            else
            {
                m_ChosenDictObj = (ECATDictObject)lstDictObjects.SelectedItem;
                if (m_ChosenDictObj == null)
                {
                    MessageBox.Show("Please a Dictionary object", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            DialogResult = true;
        }

        public ECATDictObject ChosenDictObj
        {
            get { return m_ChosenDictObj; }
        }

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // m_collView is only set when objects were supplied, so with an empty list there is
            // nothing to refresh.
            if (m_collView != null)
                m_collView.Refresh();
        }

        /// <summary>
        /// Keeps every item while the filter is empty; otherwise keeps items whose name, or whose
        /// index in hex without leading zeros, contains the text, ignoring case. For example, index
        /// 0x1A00 becomes "1A00", so typing "a0" keeps it.
        /// </summary>
        private bool UserFilter(object item)
        {
            if (string.IsNullOrEmpty(txtFilter.Text))
                return true;
            else
            {
                ECATDictObject dictObj = (ECATDictObject)item;
                return (dictObj.Name.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    || (dictObj.Index.ToString("X").IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        private void lstDictObjects_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstDictObjects.SelectedItem != null)
                ButtonOK_Click(null, null);
        }

        private void LstDictObjects_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_lastChosenDictObject != null)
            {
                lstDictObjects.ScrollIntoView(m_lastChosenDictObject);

                lstDictObjects.SelectedItem = m_lastChosenDictObject;
                lstDictObjects.Focus();

                // The row container can be null if it has not been generated yet; focusing it
                // gives keyboard focus to the selected row rather than to the list as a whole.
                ListViewItem lvitem = lstDictObjects.ItemContainerGenerator.ContainerFromItem(lstDictObjects.SelectedItem) as ListViewItem;
                if (lvitem != null)
                    lvitem.Focus();
            }
        }
    }
}
