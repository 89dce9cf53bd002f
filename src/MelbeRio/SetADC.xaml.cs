/*
 * Engineering page that shows and changes the RunADC setting under System\AutoDataConfig. On the
 * first Loaded event it initializes the COM bridge, adds a Disable/Enable combo and reads the
 * current value from the configuration XML returned by QueryConfigXML. Only after that does it set
 * InitializeFinished, so the selection changes made during setup write nothing. From then on, each
 * user selection writes 0 or 1 as a DWORD through the bridge's cominterface.
 */
namespace MelbeRio
{
    using System;
    using System.Collections.Generic;
    using System.IO.IsolatedStorage;
    using System.IO;
    using System.Xml;
    using System.Windows;
    using System.Windows.Controls;
    using FactoryMenu;
    using Microsoft.Phone.Controls;
    using MelbeRio;

    public partial class GALRALIO_EM_SETADC : PhoneApplicationPage
    {
        UserComboBox ADCCB;
        bool InitializeFinished;
        GALRALIO_EM_OTHER_EGMCOMBridge bootMenuComDll;

        public GALRALIO_EM_SETADC()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(EM_Other_Page_Loaded);
        }

        void EM_Other_Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the page is shown again; this flag limits setup,
            // including creating the combo and the COM bridge, to a single run.
            if (InitializeFinished)
                return;

            GALRALIO_EM_OTHER_COMBridge.Initialize();

            bootMenuComDll = new GALRALIO_EM_OTHER_EGMCOMBridge();

            Create_UserCB();
            GetADCValue();
            this.InfoTB.Visibility = System.Windows.Visibility.Collapsed;

            InitializeFinished = true;
        }
        void Create_UserCB()
        {
            StackPanel userComboBoxHolder = new StackPanel();
            List<string> itemList = new List<string>()
            {
                "Disable",
                "Enable",
            };

            ADCCB = new UserComboBox(itemList, userComboBoxHolder, 3, 450, false);
            ADCCB.SelectedIndexChanged += cbUser_SelectedIndexChanged;
            userComboBoxHolder.Margin = new Thickness(5, 10, 5, 0);
            userComboBoxHolder.HorizontalAlignment = HorizontalAlignment.Left;
            userComboBoxHolder.VerticalAlignment = VerticalAlignment.Top;
            userComboBoxHolder.Children.Add(ADCCB);

            CurrentADC.Children.Add(userComboBoxHolder);

            ADCCB.SelectedIndex = 0;
        }

        void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            int u = 2;   // HKEY_LOCAL_MACHINE
            uint pin = 1;
            uint val0 = 0;
            int eResult = 0;

            // Skips writes during setup, when Create_UserCB and GetADCValue set SelectedIndex.
            if (InitializeFinished)
            {
                // Index 0 (Disable) writes 0 and index 1 (Enable) writes 1; any other index writes
                // nothing.
                if (ADCCB.SelectedIndex == 0)
                {
                    bootMenuComDll.cominterface.RegSetValueDWORD(out u, "System\\AutoDataConfig", "RunADC", out val0, out eResult);
                }
                else if (ADCCB.SelectedIndex == 1)
                {
                    bootMenuComDll.cominterface.RegSetValueDWORD(out u, "System\\AutoDataConfig", "RunADC", out pin, out eResult);
                }
            }
        }
        void GetADCValue()
        {
            string strXMLfile;
            GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.QueryConfigXML(out strXMLfile);

            IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication();

            // FileMode.Create replaces any existing "ADC" file in isolated storage.
            using (IsolatedStorageFileStream xmlFile = new IsolatedStorageFileStream("ADC", FileMode.Create, isoFile))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(xmlFile, settings))
                {
                    using (XmlReader reader = XmlReader.Create(new StringReader(strXMLfile.ToString())))
                    {
                        reader.MoveToContent();

                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                int attlength = reader.AttributeCount;

                                if (attlength > 0)
                                {
                                    reader.MoveToFirstAttribute();
                                }

                                for (; attlength > 0; attlength--)
                                {
                                    // When an attribute's value is "RunADC", the reader moves two
                                    // attributes further on and parses that attribute's value as
                                    // the setting. A value of "1" selects Enable. If parsing
                                    // fails, u stays 0 and Disable is selected. Precondition: the
                                    // parsed value must be 0 or 1 to match the combo's two items.
                                    if (reader.Value == "RunADC")
                                    {
                                        Int32 u = 0;

                                        reader.MoveToNextAttribute();
                                        reader.MoveToNextAttribute();

                                        Int32.TryParse(reader.Value, out u);

                                        ADCCB.SelectedIndex = u;
                                    }
                                    reader.MoveToNextAttribute();
                                }
                            }
                        }
                        writer.Flush();
                    }
                }
            }
        }
        private void BTN_GALRALIO_EM_OTHER_Close(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
