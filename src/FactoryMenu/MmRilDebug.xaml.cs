/*
 * Switches the RIL driver between a debug build and the normal one by keeping two registry values
 * in step: the Dll value under Drivers\BuiltIn\RIL and the DebugZones DWORD of mmrildbg. The
 * constructor reads both values and checks the matching radio button. Each radio handler writes
 * the pair for its state and shows a confirmation when both writes report 0. A failed read or a
 * mixed pair is forced back to the off pair, so the page starts in one of two known states.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;

namespace FactoryMenu
{
    public partial class MmRILDebug : PhoneApplicationPage
    {
        UtilTestCVB m_UtilTestCVB = UtilTestCVB.Default;
        string caption = "MmRIL Debug";

        /// <summary>
        /// Status codes from the registry helper, where 0 means success. The constructor and both
        /// handlers share them, so each call overwrites the last result.
        /// </summary>
        int nReturn = 0;
        int nReturn2 = 0;
        //-----------------------------------------------------------------------------------------
        public MmRILDebug()
        {
            InitializeComponent();

            string val_dll = "";
            string val_zones = "";

            m_UtilTestCVB.GetRegistry("Dll", (int)CCmdDef.HKEY_LOCAL_MACHINE, "Drivers\\BuiltIn\\RIL", out val_dll, out nReturn);
            m_UtilTestCVB.GetRegistryDWORD("mmrildbg", (int)CCmdDef.HKEY_LOCAL_MACHINE, "DebugZones", out val_zones, out nReturn2);

            // A nonzero status from either read means the values are unusable, so the off pair is
            // written to give a known baseline.
            if (nReturn != 0 || nReturn2 != 0)
            {
                m_UtilTestCVB.SetRegistry("Dll", "Drivers\\BuiltIn\\RIL", "MmRil.dll", out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("mmrildbg", "DebugZones", 0x00000000, out nReturn);
                RADIO_OFF.IsChecked = true;
            }
            else if (val_dll == "MmRilDbg.dll" && val_zones == "2147483647")
            {
                RADIO_ON.IsChecked = true;
            }
            else if (val_dll == "MmRil.dll" && val_zones == "0")
            {
                RADIO_OFF.IsChecked = true;
            }
            else
            {
                m_UtilTestCVB.SetRegistry("Dll", "Drivers\\BuiltIn\\RIL", "MmRil.dll", out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("mmrildbg", "DebugZones", 0x00000000, out nReturn);
                RADIO_OFF.IsChecked = true;
            }
        }

        //-----------------------------------------------------------------------------------------
        private void RADIO_ON_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btnSender = sender as RadioButton;
            string btnName = btnSender.Name;

            // Only acts when the sender is the RADIO_ON button itself. The other button is also
            // unchecked explicitly.
            if (btnName == "RADIO_ON")
            {
                RADIO_OFF.IsChecked = false;
                RADIO_ON.IsChecked = true;

                m_UtilTestCVB.SetRegistry("Dll", "Drivers\\BuiltIn\\RIL", "MmRilDbg.dll", out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("mmrildbg", "DebugZones", 0x7fffffff, out nReturn2);

                // The confirmation appears only when both writes return 0, so a failed write shows
                // no message.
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

                // Restores MmRil.dll and zeroes the debug zones, the same pair the constructor
                // uses as its fallback.
                m_UtilTestCVB.SetRegistry("Dll", "Drivers\\BuiltIn\\RIL", "MmRil.dll", out nReturn);
                m_UtilTestCVB.SetRegistryDWORD("mmrildbg", "DebugZones", 0x00000000, out nReturn2);

                if (nReturn == 0 && nReturn2 == 0)
                {
                    MessageBox.Show("Disable State", "MmRILDebug", MessageBoxButton.OK);
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
