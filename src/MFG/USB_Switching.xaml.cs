/*
 * Lets the user pick the default USB client driver by reading and writing the DefaultClientDriver
 * value under \Drivers\USB\FunctionDrivers through a COM object. The constructor registers the COM
 * DLL, creates the object, casts it to the port-setting interface and then ticks the checkbox
 * matching the current value. Each button handler writes its driver name only if it is not already
 * set. It then reads the value back to verify, and once the user confirms it asks the interface to
 * reset the port. Every path checks testInterface for null first, since any setup step may leave
 * it unset.
 */
#pragma warning disable 1591

namespace MFG
{
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.InteropServices;
    using MagnetometerTestApp;
    using FactoryMenu;
    using Microsoft.Phone.Shell;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Text;
    using System.Runtime.InteropServices;

    public partial class USB_Switching : PhoneApplicationPage
    {
        /// <summary>
        /// The COM object and its interface view. Both stay null if DLL registration returns
        /// nonzero, because the constructor returns before creating them.
        /// </summary>
        private CTestComObject testComObject;
        private IWp7Com1_PortSetting testInterface;

        public USB_Switching()
        {
            InitializeComponent();
            uint nRet;

            try
            {
                nRet = ComBridge.RegisterComDll("Wp7Com_PortSetting.dll", new Guid("7A5557CF-5A90-45b0-90D8-5F9FE6E33336"));
                // A nonzero result ends setup early, so testInterface stays null and every handler
                // returns at once.
                if (nRet != 0) return;
            }
            catch (System.Exception ex)
            {
                // Errors are only written to the console, and setup continues with the next step.
                System.Console.WriteLine("ComBridge.RegisterComDll failed\r\n" + ex.Message);
            }
            // instance
            try
            {
                testComObject = new CTestComObject();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed\r\n" + ex.Message);
            }

            // interface
            try
            {
                // If object creation failed, testComObject is null and the cast yields null rather
                // than throwing; the null checks later handle that.
                testInterface = (IWp7Com1_PortSetting)testComObject;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("typecast failed\r\n" + ex.Message);
            }

            // Runs last so the checkboxes are only set from the registry once the interface
            // exists.
            SelectionUSBfromRegistry();
        }

        //-----------------------------------------------------------------------------------------
        private void BTN_GALRALIO_EM_PORT_MICROSOFT_DEFAULT_Click(object sender, RoutedEventArgs e)
        {
            if (this.testInterface == null) return;
            int testResult;
            int SetRegistryResult = 0;
            String strRegKeyTemp = "DefaultClientDriver";
            String strRegPathTemp = "\\Drivers\\USB\\FunctionDrivers";
            // Output buffer for GetRegistry, giving 128 characters of room for the value read.
            StringBuilder strOutDataTemp = new StringBuilder(128);
            String strSendDataTemp = "CompositeFN";

            this.testInterface.GetRegistry(strRegKeyTemp, strRegPathTemp, strOutDataTemp, out testResult);
            // Writing is skipped when the value already matches; in that case only the
            // already-loaded message is shown.
            if (strOutDataTemp.ToString() != "CompositeFN")
            {
                this.testInterface.SetRegistry(strRegKeyTemp, strRegPathTemp, strSendDataTemp, out SetRegistryResult);
                if (SetRegistryResult == 0)
                {
                    // Reads back into the same buffer to check that the write took effect.
                    this.testInterface.GetRegistry(strRegKeyTemp, strRegPathTemp, strOutDataTemp, out testResult);
                    if (strOutDataTemp.ToString() == "CompositeFN")
                    {
                        MessageBoxResult result = MessageBox.Show("Succcessfully set USB driver to CompositeFN for ZUNE software.\n\nYou may need to reboot the phone for these changes to take effect.", "USB Switching", MessageBoxButton.OK);
                        if (result == MessageBoxResult.OK)
                        {
                            // The port reset is requested only after the user taps OK on the
                            // success message.
                            testInterface.PortForReset();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to set USB driver to CompositeFN for ZUNE software.", "USB Switching", MessageBoxButton.OK);
                    }

                }
                else if (SetRegistryResult != 0)
                {
                    MessageBox.Show("ZUNE SET FAIL", "USB Switching", MessageBoxButton.OK);
                }

            }
            else
            {
                MessageBox.Show("USB driver to CompositeFN for ZUNE software already Loaded.", "USB Switching", MessageBoxButton.OK);
            }
        }

        //-----------------------------------------------------------------------------------------
        private void BTN_GALRALIO_EM_PORT_QC_COMPOSITE_Click(object sender, RoutedEventArgs e)
        {
            if (this.testInterface == null) return;
            int testResult;
            int SetRegistryResult = 0;
            String strSendDataTemp = "CompositeFN_QCOM";

            String strRegKeyTemp1 = "DefaultClientDriver";
            String strRegPathTemp1 = "\\Drivers\\USB\\FunctionDrivers";

            StringBuilder strOutDataTemp = new StringBuilder(128);

            this.testInterface.GetRegistry(strRegKeyTemp1, strRegPathTemp1, strOutDataTemp, out testResult);
            // Follows the same read, write, verify and reset sequence as the CompositeFN handler,
            // with CompositeFN_QCOM as the target.
            if (strOutDataTemp.ToString() != "CompositeFN_QCOM")
            {
                this.testInterface.SetRegistry(strRegKeyTemp1, strRegPathTemp1, strSendDataTemp, out SetRegistryResult);
                if (SetRegistryResult == 0)
                {
                    this.testInterface.GetRegistry(strRegKeyTemp1, strRegPathTemp1, strOutDataTemp, out testResult);
                    if (strOutDataTemp.ToString() == "CompositeFN_QCOM")
                    {
                        MessageBoxResult result = MessageBox.Show("Succcessfully set USB driver to LGComposite Driver for Modem diag..\n\nYou may need to reboot the phone for these changes to take effect.", "USB Switching", MessageBoxButton.OK);
                        if (result == MessageBoxResult.OK)
                        {
                            testInterface.PortForReset();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Failed to set USB driver to LGComposite Driver for Modem diag..", "USB Switching", MessageBoxButton.OK);
                    }
                }
                else if (SetRegistryResult != 0)
                {
                    // A failed write and a failed verification show the same message here.
                    MessageBox.Show("Failed to set USB driver to LGComposite Driver for Modem diag..", "USB Switching", MessageBoxButton.OK);
                }

            }
            else
            {
                MessageBox.Show("USB driver to LGComposite Driver for Modem diag. already Loaded.", "USB Switching", MessageBoxButton.OK);
            }
        }

        // ---------------------------------------------------
        private void SelectionUSBfromRegistry()
        {
            if (this.testInterface == null) return;
            int testResult;
            String strRegKeyTemp = "DefaultClientDriver";
            String strRegPathTemp = "\\Drivers\\USB\\FunctionDrivers";
            StringBuilder strOutDataTemp = new StringBuilder(128);

            this.testInterface.GetRegistry(strRegKeyTemp, strRegPathTemp, strOutDataTemp, out testResult);

            // Any value other than the two known names leaves both checkboxes as they were.
            if (strOutDataTemp.ToString() == "CompositeFN")
            {
                ZUNE_checkbox.IsChecked = true;
                Composite_checkbox.IsChecked = false;
            }
            else if (strOutDataTemp.ToString() == "CompositeFN_QCOM")
            {
                ZUNE_checkbox.IsChecked = false;
                Composite_checkbox.IsChecked = true;
            }

        }

    }
}
