/*
 * Reads and writes registry values through a COM bridge. The constructor builds two drop-down
 * lists, one for the root key and one for the data type. Both start with nothing selected. The
 * bridge's static Initialize runs when the page is loaded. Query reads the value named by the root
 * key, sub-path and key text boxes and shows it. Set writes the data box's value, then reads it
 * back so the result area shows what was stored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using FactoryMenu;
using System.Windows.Resources;
using System.Text;

namespace MelbeRio
{
    public partial class GALRALIO_EM_EDITREG : PhoneApplicationPage
    {
        /// <summary>
        /// Its cominterface member carries every Reg* call on this page.
        /// </summary>
        GALRALIO_EM_OTHER_EGMCOMBridge bootMenuComDll;
        UserComboBox RegKeyCB_RootKey;
        UserComboBox RegKeyCB_DataType;

        /// <summary>
        /// Kept as fields so that GetRegistryKey and SetRegistryKey can look up display names by
        /// the selected index.
        /// </summary>
        List<string> RootKey_Items;
        List<string> DataType_Items;

        public GALRALIO_EM_EDITREG()
        {
            InitializeComponent();

            //UserCombobox 
            Create_UserCB_RootKey();
            Create_UserCB_DataType();

            // While the root index is -1, no switch case matches, so the root number stays 0 and
            // the display name stays empty. While the type index is -1, neither data branch runs,
            // so nothing is read or written.
            RegKeyCB_RootKey.SelectedIndex = -1;
            RegKeyCB_DataType.SelectedIndex = -1;

            //DLL
            bootMenuComDll = new GALRALIO_EM_OTHER_EGMCOMBridge();

            this.Loaded += new RoutedEventHandler(SecurityPolicy_Page_Loaded);
        }


        void SecurityPolicy_Page_Loaded(object sender, RoutedEventArgs e)
        {
            GALRALIO_EM_OTHER_COMBridge.Initialize();
        }
        private void Create_UserCB_RootKey()
        {
            StackPanel sPanel = new StackPanel();

            RootKey_Items = new List<string>();
            RootKey_Items.Add("HKEY_CLASSES_ROOT");
            RootKey_Items.Add("HKEY_CURRENT_USER");
            RootKey_Items.Add("HKEY_LOCAL_MACHINE");
            RootKey_Items.Add("HKEY_USERS");

            RegKeyCB_RootKey = new UserComboBox(RootKey_Items,sPanel, 5, 430,false);
            RegKeyCB_RootKey.StaticCanvas.Background = new SolidColorBrush(Colors.DarkGray);
            // The shared handler is empty; both selections are read directly when Query or Set is
            // pressed.
            RegKeyCB_RootKey.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);

            sPanel.Margin = new Thickness(10, 10, 0, 0);
            sPanel.HorizontalAlignment = HorizontalAlignment.Left;
            sPanel.VerticalAlignment = VerticalAlignment.Top;
            sPanel.Children.Add(RegKeyCB_RootKey);

            // SP_Rootkey and SP_Type are panels declared in the page markup that host the built
            // lists.
            SP_Rootkey.Children.Add(sPanel);
        }

        private void Create_UserCB_DataType()
        {
            StackPanel sPanel = new StackPanel();

            DataType_Items = new List<string>();
            DataType_Items.Add("STRING");
            DataType_Items.Add("DWORD");

            RegKeyCB_DataType = new UserComboBox(DataType_Items, sPanel, 3, 130, false);
            RegKeyCB_DataType.StaticCanvas.Background = new SolidColorBrush(Colors.DarkGray);
            RegKeyCB_DataType.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);

            sPanel.Margin = new Thickness(0, 10, 0, 0);
            sPanel.HorizontalAlignment = HorizontalAlignment.Left;
            sPanel.VerticalAlignment = VerticalAlignment.Top;
            sPanel.Children.Add(RegKeyCB_DataType);

            SP_Type.Children.Add(sPanel);
        }
        void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void QueryBT_Click(object sender, RoutedEventArgs e)
        {
            GetRegistryKey();
        }
        private void SetBT_Click(object sender, RoutedEventArgs e)
        {
            // Reading back right after the write fills the result area, because SetRegistryKey
            // shows nothing itself.
            SetRegistryKey();
            GetRegistryKey();
        }

        private void GetRegistryKey()
        {
            int iStatus = 1;
            int dwRootKey = 0;
            string rootkey_string = "";

            // Each index maps to the same root number and its display name. For example, index 2
            // gives 2 and "HKEY_LOCAL_MACHINE".
            switch (RegKeyCB_RootKey.SelectedIndex)		// SelectedIndex
            {
                case 0:
                    dwRootKey = 0;
                    rootkey_string = RootKey_Items[0];
                    break;
                case 1:
                    dwRootKey = 1;
                    rootkey_string = RootKey_Items[1];
                    break;
                case 2:
                    dwRootKey = 2;
                    rootkey_string = RootKey_Items[2];
                    break;
                case 3:
                    dwRootKey = 3;
                    rootkey_string = RootKey_Items[3];
                    break;
            }

            string path = SUBPATH_TB.Text;
            string key = KEY_TB.Text;

            if (RegKeyCB_DataType.SelectedIndex == 0)
            {
                uint KeyLength;
                // Strings are read in two steps: first the length, which sizes the buffer's
                // capacity, then the value itself.
                bootMenuComDll.cominterface.RegGetLengthSZ(out dwRootKey, path, key, out KeyLength, out iStatus);

                StringBuilder strValue = new StringBuilder("", (int)KeyLength);

                bootMenuComDll.cominterface.RegGetValueSZ(out dwRootKey, path, key, out KeyLength, strValue, out iStatus);

                // iStatus is not examined here; an empty string is reported as failure.
                if ((strValue.Length == 0))
                {
                    ResultBlock_PATH.Text = "Fail :";
                    ResultBlock_DATA.Text = "Please check above input values or data type";
                }
                else
                {
                    ResultBlock_PATH.Text = "[ " + rootkey_string + "\\" + path + " ]";
                    ResultBlock_DATA.Text = "\"" + key + "\" = " + strValue;
                }
            }
            else if (RegKeyCB_DataType.SelectedIndex == 1)
            {
                UInt32 KeyValue;

                bootMenuComDll.cominterface.RegGetValueDWORD(out dwRootKey, path, key, out KeyValue, out iStatus);

                // A returned value equal to this constant is reported as failure. Any other value,
                // including 0, is shown as the result in decimal.
                if ((KeyValue == 0x4408C0A4))
                {
                    ResultBlock_PATH.Text = "Fail :";
                    ResultBlock_DATA.Text = "Please check above input values or data type";
                }
                else
                {
                    ResultBlock_PATH.Text = "[ " + rootkey_string + "\\" + path + " ]";
                    ResultBlock_DATA.Text = "\"" + key + "\" = " + KeyValue;
                }
            }
        }
        /// <summary>
        /// Uses the same index-to-root mapping as GetRegistryKey and reports nothing to the user.
        /// </summary>
        private void SetRegistryKey()
        {
            int iStatus;
            int dwRootKey = 0;
            string rootkey_string = "";

            switch (RegKeyCB_RootKey.SelectedIndex)		// SelectedIndex
            {
                case 0:
                    dwRootKey = 0;
                    rootkey_string = RootKey_Items[0];
                    break;
                case 1:
                    dwRootKey = 1;
                    rootkey_string = RootKey_Items[1];
                    break;
                case 2:
                    dwRootKey = 2;
                    rootkey_string = RootKey_Items[2];
                    break;
                case 3:
                    dwRootKey = 3;
                    rootkey_string = RootKey_Items[3];
                    break;
            }
            string path = SUBPATH_TB.Text;
            string key = KEY_TB.Text;

            if (RegKeyCB_DataType.SelectedIndex == 0)
            {
                string data = DATA_TB.Text;
                bootMenuComDll.cominterface.RegSetValueSZ(out dwRootKey, path, key, data, out iStatus);
            }
            else if (RegKeyCB_DataType.SelectedIndex == 1)
            {
                UInt32 data;
                // The text must parse as an unsigned decimal 32-bit number. For example, "42"
                // writes 42, while "-1" or "0x10" fails to parse and nothing is written.
                if (UInt32.TryParse(DATA_TB.Text, out data))
                    bootMenuComDll.cominterface.RegSetValueDWORD(out dwRootKey, path, key, out data, out iStatus);
            }
        }
    }
}
