/*
 * Page for reading and writing a per-device receive volume calibration pair (a max and a min)
 * through the shared SoundComm instance. The constructor builds a device-type combo box, selects
 * its first entry and loads that device's current values. Each later selection change or Get press
 * loads them again. Set checks both new-value boxes, writes the values for the selected index,
 * then reloads so the current fields show what the device reports.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class GALRALIO_EM_DV_SND_AUDIO_RX_VOL_CAL : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        /// <summary>
        /// Shared SoundComm instance. Every read, write and input check on this page goes through
        /// it.
        /// </summary>
        private SoundComm cSoundComm = SoundComm.Default;
        private UserComboBox cbDeviceType;

        public GALRALIO_EM_DV_SND_AUDIO_RX_VOL_CAL()
        {
            InitializeComponent();

            Create_UserCB_DeviceType();
            // Set before GetData so that the first read is for the first entry, Headset Media.
            cbDeviceType.SelectedIndex = 0;
            GetData();
        }

        private void Create_UserCB_DeviceType()
        {
            StackPanel sp = new StackPanel();

            // The selected position in this list is passed as the device index to
            // GetRxDeviceVolCAL and SetRxDeviceVolCAL. Reordering the entries therefore changes
            // which device each entry addresses.
            List<string> InputData = new List<string>(new string[] { "Headset Media", "Spkr Media", "BT SCO", "BT A2DP", "TTY", "Ring_SPKR_Headset", "Ring_SPKR" });
            cbDeviceType = new UserComboBox(InputData, sp, 8, 300, false);
            cbDeviceType.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);
            sp.Margin = new Thickness(200, 50, 40, 0);
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            sp.Children.Add(cbDeviceType);

            SubGrid.Children.Add(sp);
        }

        private void BTN_GALRALIO_EM_DV_SND_AUDIO_Close(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetData();
        }

        private void btnSet_Click(object sender, RoutedEventArgs e)
        {
            int NewMax = 0;
            // Max is checked before min, so if both boxes are bad only the max message appears.
            // Text for which IsIgnoreChar is true gets the prompt to enter a value. Text that
            // int.TryParse rejects, such as "12a" or a number beyond int range, gets the
            // numbers-only prompt.
            if (cSoundComm.IsIgnoreChar(txtNewMax.Text))
            {
                MessageBox.Show("Enter to New Max", "Error", MessageBoxButton.OK);
                txtNewMax.Focus();
                return;
            }
            if (!int.TryParse(txtNewMax.Text, out NewMax))
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtNewMax.Focus();
                return;
            }

            int NewMin = 0;
            if (cSoundComm.IsIgnoreChar(txtNewMin.Text))
            {
                MessageBox.Show("Enter to New Min", "Error", MessageBoxButton.OK);
                txtNewMin.Focus();
                return;
            }
            if (!int.TryParse(txtNewMin.Text, out NewMin))
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtNewMin.Focus();
                return;
            }

            // GetData runs after the write whether it succeeded or not. It refreshes the current
            // values and, on a good read, clears the new-value boxes.
            if (!cSoundComm.SetRxDeviceVolCAL(cbDeviceType.SelectedIndex, NewMax, NewMin))
            {
                MessageBox.Show("SetRxDeviceVolCAL() failed", "Error", MessageBoxButton.OK);
            }
            GetData();
        }

        /// <summary>
        /// Checks the entry as soon as the box loses focus, before Set is pressed, and puts focus
        /// back so the entry can be corrected. Text for which IsIgnoreChar is true passes here and
        /// is reported by btnSet_Click instead.
        /// </summary>
        private void txtNewMax_LostFocus(object sender, RoutedEventArgs e)
        {
            if (cSoundComm.IsIgnoreChar(txtNewMax.Text))
            {
                return;
            }
            if (!cSoundComm.AreAllValidNumericChars(txtNewMax.Text))
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtNewMax.Focus();
            }
        }

        private void txtNewMin_LostFocus(object sender, RoutedEventArgs e)
        {
            if (cSoundComm.IsIgnoreChar(txtNewMin.Text))
            {
                return;
            }
            if (!cSoundComm.AreAllValidNumericChars(txtNewMin.Text))
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtNewMin.Focus();
            }
        }

        private void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// The new-value boxes are cleared only after a successful read. A failed read leaves the
        /// typed values and the previous current values on screen.
        /// </summary>
        private void GetData()
        {
            int max = 0, min = 0;
            if (cSoundComm.GetRxDeviceVolCAL(cbDeviceType.SelectedIndex, ref max, ref min))
            {
                txtCurMax.Text = max.ToString();
                txtCurMin.Text = min.ToString();
                txtNewMax.Text = "";
                txtNewMin.Text = "";
            }
            else
            {
                MessageBox.Show("GetRxDeviceVolCAL() failed", "Error", MessageBoxButton.OK);
            }
        }
    }
}
