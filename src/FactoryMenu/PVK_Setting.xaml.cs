/*
 * Factory page for writing DPP.bin. On load it asks the DeviceTest_COM singleton whether DPP
 * exists and whether it has been written, and shows Yes or No for each. Any other status text
 * appears in a message box. The write button stays disabled unless the existence check returned
 * true, and pressing it asks for confirmation before calling SetDPPWrite, since the device
 * reboots.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Text;

using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public partial class PVK_Setting : PhoneApplicationPage
    {
        public PVK_Setting()
        {
            InitializeComponent();
            btnDPPWrite.IsEnabled = false;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            bool bDPPExists = false;
            bool bDPPIsWritten = false;

            DeviceTest_COM obj = DeviceTest_COM.Default;
            // Each call fills its own 256-character buffer, and only the exact text "OK" counts as
            // success; anything else is shown to the user as the error.
            StringBuilder errMsg = new StringBuilder(256);
            obj.GetDPPExists(out bDPPExists, errMsg);
            if (errMsg.ToString() == "OK")
            {
                if (bDPPExists == true)
                    tbExistsResult.Text = "Yes";
                else
                    tbExistsResult.Text = "No";
            }
            else
            {
                MessageBox.Show(errMsg.ToString());
            }
            StringBuilder errMsg1 = new StringBuilder(256);
            obj.GetDPPIsWritten(out bDPPIsWritten, errMsg1);
            if (errMsg1.ToString() == "OK")
            {
                if (bDPPIsWritten == true)
                    tbWrittenResult.Text = "Yes";
                else
                    tbWrittenResult.Text = "No";
            }
            else
            {
                MessageBox.Show(errMsg1.ToString());
            }
            // Writing is enabled on the existence flag alone, after both checks have run.
            if (bDPPExists == true)
                btnDPPWrite.IsEnabled = true;
        }

        private void btnDPPWrite_Click(object sender, RoutedEventArgs e)
        {
            bool bReturn = false;
            DeviceTest_COM obj = DeviceTest_COM.Default;
            StringBuilder errMsg = new StringBuilder(256);

            MessageBoxResult mbResult =
                MessageBox.Show("Device will reboot.\nDon't remove battery!",
                "DPP.bin Write!", MessageBoxButton.OKCancel);

            // Cancel leaves the device untouched; only OK goes on to the write.
            if (mbResult == MessageBoxResult.OK)
            {
                obj.SetDPPWrite(out bReturn, errMsg);
                if (errMsg.ToString() == "OK")
                {
                    // Even with status "OK", a false return value is still reported to the user.
                    if (bReturn != true)
                        MessageBox.Show("DeviceIOControl Return = False");
                }
                else
                {
                    MessageBox.Show(errMsg.ToString());
                }
            }
        }
    }
}
