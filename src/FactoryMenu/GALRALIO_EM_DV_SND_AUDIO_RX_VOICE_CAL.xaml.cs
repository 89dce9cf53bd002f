/*
 * Lets the user read and write the receive voice calibration gain kept by SoundComm for a chosen
 * output device and volume level. Two UserComboBox controls pick the device index (0
 * Handset_Voice, 1 Headset_Voice, 2 Spkr_Voice) and the level index 0 to 5. Each selection change,
 * the Get button, and every Set attempt that passes input checking re-read the gain into
 * txtSetGain through GetData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

using System.Collections.Generic;



namespace FactoryMenu
{
    public partial class GALRALIO_EM_DV_SND_AUDIO_RX_VOICE_CAL : PhoneApplicationPage
    {
        SoundComm cSoundComm;

        /// <summary>
        /// Both combo boxes must exist before their indexes are set and GetData runs, because
        /// GetData reads the SelectedIndex of each.
        /// </summary>
        public GALRALIO_EM_DV_SND_AUDIO_RX_VOICE_CAL()
        {
            cSoundComm = SoundComm.Default;
            InitializeComponent();
            Create_UserCB_VolLevel();
            Create_UserCB_DeviceType();

            cbVolLevel.SelectedIndex = 0;
            cbDeviceType.SelectedIndex = 0;

            GetData();
        }

        #region User ComboBox Create Group
        // CB = ComboBox

        UserComboBox cbDeviceType;
        private void Create_UserCB_DeviceType()
        {
            StackPanel myStackPanel = new StackPanel();

            // A device's position in this list is the index passed straight to SoundComm, so
            // reordering the items changes which device is read or written.
            List<string> cbItemList = new List<string>()
            {
                "Handset_Voice",
                "Headset_Voice",
                "Spkr_Voice",
            };

            // UserComboBox cbDeviceType 생성
            cbDeviceType = new UserComboBox(cbItemList, myStackPanel, 4, 300, false);
            cbDeviceType.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);
            myStackPanel.Margin = new System.Windows.Thickness(180, 60, 40, 0);
            myStackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            myStackPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            myStackPanel.Children.Add(cbDeviceType);

            SubGrid.Children.Add(myStackPanel);
        }


        UserComboBox cbVolLevel;
        private void Create_UserCB_VolLevel()
        {
            StackPanel myStackPanel = new StackPanel();

            // Each level's text equals its index, and the index, not the text, is what SoundComm
            // receives.
            List<string> cbItemList = new List<string>()
            {
                "0",
				"1",
				"2",
				"3",
				"4",
				"5",
            };

            // UserComboBox cbVolLevel 생성
            cbVolLevel = new UserComboBox(cbItemList, myStackPanel, 7, 300, false);
            cbVolLevel.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);
            myStackPanel.Margin = new System.Windows.Thickness(180, 170, 40, 0);
            myStackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            myStackPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            myStackPanel.Children.Add(cbVolLevel);

            SubGrid.Children.Add(myStackPanel);
        }

        #endregion

        private void BTN_GALRALIO_EM_DV_SND_AUDIO_Close(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Rejects text that IsIgnoreChar flags or that int.TryParse cannot read, and returns focus
        /// to the box. For example, "12" sets gain 12, while "1a" shows an error and writes
        /// nothing. The band count is always sent as 0, and GetData then shows the value read back.
        /// </summary>
        private void btnSet_Click(object sender, RoutedEventArgs e)
        {
            int nGain = 0;

            if (cSoundComm.IsIgnoreChar(txtSetGain.Text))
            {
                MessageBox.Show("Enter to Set Gain", "Error", MessageBoxButton.OK);
                txtSetGain.Focus();
                return;
            }
            if (!int.TryParse(txtSetGain.Text, out nGain))
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtSetGain.Focus();
                return;
            }

            int nBands = 0;

            if (cSoundComm.SetRxVoiceCAL(cbDeviceType.SelectedIndex, nGain, nBands, cbVolLevel.SelectedIndex) == false)
            {
                MessageBox.Show("SetRxVoiceCAL() failed", "Error", MessageBoxButton.OK);
            }

            GetData();
        }

        /// <summary>
        /// Only warns, when the box loses focus, about text that AreAllValidNumericChars rejects.
        /// Text flagged by IsIgnoreChar passes silently, and btnSet_Click checks the text again.
        /// </summary>
        private void txtSetGain_LostFocus(object sender, RoutedEventArgs e)
        {
            if (cSoundComm.IsIgnoreChar(txtSetGain.Text))
            {
                return;
            }

            if (cSoundComm.AreAllValidNumericChars(txtSetGain.Text) == false)
            {
                MessageBox.Show("Enter to only number", "Error", MessageBoxButton.OK);
                txtSetGain.Focus();
            }
        }

        /// <summary>
        /// Shows the stored gain for the current device and level. When the read fails, the
        /// previous text stays in place. The band count read back is not displayed.
        /// </summary>
        private void GetData()
        {
            int nGain = 0;
            int nBands = 0;
            if (cSoundComm.GetRxVoiceCAL(cbDeviceType.SelectedIndex, ref nGain, ref nBands, cbVolLevel.SelectedIndex) == true)
            {
                txtSetGain.Text = nGain.ToString();
            }
            else
            {
                MessageBox.Show("GetRxVoiceCAL() failed", "Error", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Shared by both combo boxes, so changing either selection refreshes the displayed gain.
        /// </summary>
        private void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetData();
        }
    }
}
