/*
 * Lists software version rows. When an enabled row is tapped, it fetches that version through the
 * UtilTestCVB singleton and shows it in a MessageBox, using an OS query, HKEY_LOCAL_MACHINE
 * registry values or an RPC call. OnNavigatedTo fills the titles from the query string, binds the
 * shared view model once and numbers the visible rows. The selection handler maps the row index
 * onto StateMenuList and clears the selection after every tap, so the same row can be tapped
 * again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class SW_Version_Info : PhoneApplicationPage
    {
        UtilTestCVB m_UtilTestCVB = UtilTestCVB.Default;
        public SW_Version_Info()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The values equal row positions in MainListBox: row 0 is the OS version and row 4 the
        /// touch firmware. If the bound items are reordered without changing this enum, a tap shows
        /// the wrong version.
        /// </summary>
        private enum StateMenuList
        {
            OS_Version = 0,
            ROM_Version = 1,
            Bootloader_Version = 2,
            Modem_Version = 3,
            Touch_firmware_Version = 4
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clears the selection on leaving, so no row is highlighted on return.
            MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            // Both query values are optional. A missing key leaves the XAML text unchanged.
            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }

            string selectedItem = "";
            int intSelectedItem;
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // The index picks a caption from App._Version_Info_ViewModel, not from this page's
                // own view model.
                intSelectedItem = int.Parse(selectedItem);
                ListTitle.Text = App._Version_Info_ViewModel.Items[intSelectedItem].LabelName;
            }

            // The view model is assigned only when no DataContext is set, so an existing one is
            // kept on later visits.
            if (this.DataContext == null)
            {
                this.DataContext = App._SW_Version_Info_ViewModel;
            }

            // Only visible rows advance the counter, yet every row is labelled with the current
            // count. Rows that are visible, hidden, visible get "1.", "1.", "2.", and a hidden
            // first row gets "0.".
            int i = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == System.Windows.Visibility.Visible)
                {
                    i++;
                }
                item.LabelCount = i.ToString() + ".";
            }

        }

        // When a selection is made, navigate to the detail screen.
        private void MainListBox_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            bool main_state = false;
            // Clearing the selection below raises this event again with -1, and this return ends
            // that second call.
            if (MainListBox.SelectedIndex == -1) return;
            
            // Rows whose opacity differs from dbEnabledOpacity are treated as disabled and only
            // have their selection cleared.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int tmpEnum = MainListBox.SelectedIndex;

                switch (tmpEnum)
                {
                    case (int)StateMenuList.OS_Version: 
                        string m_DllName = "Windows Phone 7";
                        string m_OS_Version = "";
                        m_UtilTestCVB.MsgOSVersion(m_DllName, out m_OS_Version);
                        MessageBox.Show(m_OS_Version, "OS Version", MessageBoxButton.OK);
                        break;
                    case (int)StateMenuList.ROM_Version:
                        string m_sValueStringROMVersion = "";
                        int m_nResultROMVersion;
                        m_UtilTestCVB.GetRegistry("VersionNameWM", (int)CCmdDef.HKEY_LOCAL_MACHINE, "Software\\GALRALIO\\SystemMetaData", out m_sValueStringROMVersion, out m_nResultROMVersion);
                        // An empty value counts as failure, and the result code from GetRegistry
                        // is shown instead.
                        if (m_sValueStringROMVersion.ToString() == "") MessageBox.Show("GetRegistry Reg Error =>" + m_nResultROMVersion, "ROM Version_warning", MessageBoxButton.OK);
                        else MessageBox.Show(m_sValueStringROMVersion, "ROM Version", MessageBoxButton.OK);
                        break;
                    case (int)StateMenuList.Bootloader_Version:
                        string m_sValueStringBootloaderVersion = "";
                        int m_nResultBootloaderVersion;
                        m_UtilTestCVB.GetRegistry("BootloaderVersion", (int)CCmdDef.HKEY_LOCAL_MACHINE, "System\\Platform\\DeviceTargetingInfo", out m_sValueStringBootloaderVersion, out m_nResultBootloaderVersion);
                        if (m_sValueStringBootloaderVersion.ToString() == "") MessageBox.Show("GetRegistry Reg Error =>" + m_nResultBootloaderVersion, "BootloaderVersion_warning", MessageBoxButton.OK);
                        else MessageBox.Show(m_sValueStringBootloaderVersion, "BootloaderVersion", MessageBoxButton.OK);
                        break;
                    case (int)StateMenuList.Modem_Version:
                        string m_sValueStringModemVersion = "";
                        m_UtilTestCVB.GetRPCVersion(1, out m_sValueStringModemVersion);   // the modem's own version; VersionNameWM is the ROM's
                        if (m_sValueStringModemVersion.ToString() == "") MessageBox.Show("GetRPCVersion Error", "Modem Version_warning", MessageBoxButton.OK);
                        else MessageBox.Show(m_sValueStringModemVersion, "Modem Version", MessageBoxButton.OK);
                        break;
                    case (int)StateMenuList.Touch_firmware_Version:
                        string m_sValueStringtouchfirmwareversion = "";
                        int m_nResulttouchfirmwareversion;
                        // The DWORD arrives as decimal text and is shown in hex, so "4660" is
                        // displayed as "0x1234".
                        m_UtilTestCVB.GetRegistryDWORD("TouchFWrev", (int)CCmdDef.HKEY_LOCAL_MACHINE, "System\\Platform\\DeviceTargetingInfo", out m_sValueStringtouchfirmwareversion, out m_nResulttouchfirmwareversion);
                        if (m_sValueStringtouchfirmwareversion.ToString() == "") MessageBox.Show("GetRegistry Reg Error =>" + m_nResulttouchfirmwareversion, "Touch firmware Version", MessageBoxButton.OK);
                        else
                        {
                            int t_decimal = int.Parse(m_sValueStringtouchfirmwareversion);
                            string t_hex = string.Format("0x{0:X}", t_decimal);
                            MessageBox.Show(t_hex, "Touch firmware Version", MessageBoxButton.OK);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                MainListBox.SelectedIndex = -1;
            }

            // main_state is never set to true in this method, so every tap that reaches here ends
            // with no selection.
            if (main_state == false) MainListBox.SelectedIndex = -1;
        }
    }
}
