/*
 * Turns RIL proxy logging on or off by writing the DebugZones DWORD under both rillog and
 * k.rillog. The constructor reads both values and checks the radio button for the state they agree
 * on. If a read fails or the values disagree, it rewrites both to 0 and shows off. The two radio
 * handlers write 0x7fffffff or 0 to both keys and show a confirmation only when both writes report
 * 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;

namespace FactoryMenu
{
    public partial class RILProxyDebug : PhoneApplicationPage
    {
        UtilTestCVB m_UtilTestCVB = UtilTestCVB.Default;
        /// <summary>
        /// Registry helper status codes, where 0 means success. Every call in the constructor and
        /// the handlers overwrites them.
        /// </summary>
        int nReturn = 0;
        string caption = "RILProxy Debug";
        int nReturn2 = 0;
        //-----------------------------------------------------------------------------------------
        public RILProxyDebug()
        {
            InitializeComponent();

            string val_rillog = "";
            string val_k_rillog = "";

            m_UtilTestCVB.GetRegistryDWORD("rillog", (int)CCmdDef.HKEY_LOCAL_MACHINE, "DebugZones", out val_rillog, out nReturn);
            m_UtilTestCVB.GetRegistryDWORD("k.rillog", (int)CCmdDef.HKEY_LOCAL_MACHINE, "DebugZones", out val_k_rillog, out nReturn2);
            
            // If either read fails its value cannot be trusted, so both keys are zeroed to start
            // from a known off state.
            if (nReturn != 0 || nReturn2 != 0)
            {
                m_UtilTestCVB.SetRegistryDWORD("rillog", "DebugZones", 0x00000000, out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("k.rillog", "DebugZones", 0x00000000, out nReturn);
                RADIO_OFF.IsChecked = true;
            }
            else if (val_rillog == "2147483647" && val_k_rillog == "2147483647")
            {
                RADIO_ON.IsChecked = true;
            }
            else if (val_rillog == "0" && val_k_rillog == "0")
            {
                RADIO_OFF.IsChecked = true;
            }
            else
            {
                m_UtilTestCVB.SetRegistryDWORD("rillog", "DebugZones", 0x00000000, out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("k.rillog", "DebugZones", 0x00000000, out nReturn);
                RADIO_OFF.IsChecked = true;
            }
        }

        //-----------------------------------------------------------------------------------------
        private void RADIO_ON_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btnSender = sender as RadioButton;
            string btnName = btnSender.Name;

            // Acts only when the sender is RADIO_ON. The other button is unchecked explicitly as
            // well.
            if (btnName == "RADIO_ON")
            {
                RADIO_OFF.IsChecked = false;
                RADIO_ON.IsChecked = true;

                m_UtilTestCVB.SetRegistryDWORD("rillog", "DebugZones", 0x7fffffff, out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("k.rillog", "DebugZones", 0x7fffffff, out nReturn2);

                // No message is shown if either write returned nonzero.
                if (nReturn == 0 && nReturn2 == 0)
                {
                    MessageBox.Show("Enable State", caption, MessageBoxButton.OK);
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        private void RADIO_OFF_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btnSender = sender as RadioButton;
            string btnName = btnSender.Name;

            if (btnName == "RADIO_OFF")
            {
                RADIO_ON.IsChecked = false;
                RADIO_OFF.IsChecked = true;

                // Zero on both keys is the same off pair the constructor falls back to.
                m_UtilTestCVB.SetRegistryDWORD("rillog", "DebugZones", 0x00000000, out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("k.rillog", "DebugZones", 0x00000000, out nReturn2);

                if (nReturn == 0 && nReturn2 == 0)
                {
                    MessageBox.Show("Disable State", "RILProxyDebug", MessageBoxButton.OK);
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
