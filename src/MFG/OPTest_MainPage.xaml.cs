/*
 * Shows and changes four phone test settings: a cellular always-on flag, a proxy enable flag, an
 * automatic-update setting kept in the registry, and a boot-menu code. On load, GetProvInformation
 * fetches a provisioning query result through GALRALIO_EM_OTHER_COMBridge and has
 * Save_cmcellularentries write two ready-made XML copies of the cellular entries into isolated
 * storage, one with AlwaysOn 1 and one with AlwaysOn 0. It then parses the same result into
 * currentOptions, whose three slots feed the pickers CB1 to CB3. Each change handler applies the
 * opposite of the state held in currentOptions, disables the controls behind a wait animation, and
 * calls GetProvInformation again to re-read the state. InitializeFinished gates every change
 * handler, so filling the pickers from code does not apply settings, and CB4 goes through
 * bootMenuComDll with a confirmation prompt that can roll the selection back.
 */
using Microsoft.Phone.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml;
using MelbeRio;

namespace MFG
{
    public partial class OPTest_MainPage : PhoneApplicationPage
    {
        public OPTest_MainPage()
        {
            InitializeComponent();
            // Creates the bridge object whose cominterface carries the boot-menu and registry
            // calls; the Loaded handler already depends on it.
            bootMenuComDll = new HybridApp.ComBridgeClass();
            this.SupportedOrientations = SupportedPageOrientation.Portrait;
        }

        #region paremeter
        /// <summary>
        /// Path of the file applied by the latest change handler; alwayson_changed,
        /// proxyenable_changed and reverttodefault_clicked all set it.
        /// </summary>
        string inputfilename = "";
        /// <summary>
        /// Isolated-storage names of the two copies that Save_cmcellularentries rewrites on every
        /// refresh and alwayson_changed reads back.
        /// </summary>
        string filename_alwaysON_ON = "SetAlwaysOn_1.xml";
        string filename_alwaysON_OFF = "SetAlwaysOn_0.xml";
        /// <summary>
        /// Registry root indexes; HKEY_LOCAL_MACHINE is the one Autoupdate_SetRegistry uses.
        /// </summary>
        const Int32 HKEY_CLASSES_ROOT = 0;
        const Int32 HKEY_CURRENT_USER = 1;
        const Int32 HKEY_LOCAL_MACHINE = 2;
        const Int32 HKEY_USERS = 3;
        /// <summary>
        /// Return code of the latest apply call; the handlers test it before refreshing.
        /// </summary>
        private int result;
        private int errorcode;
        /// <summary>
        /// The CB4 index last read from the device or confirmed with OK, restored when the reboot
        /// prompt is cancelled.
        /// </summary>
        private int old_select_UART;
        /// <summary>
        /// bootMenuValue holds the boot-menu code chosen from the CB4 index; bootMenuFlag is filled
        /// by BootMenuSettings and used as the CB4 index.
        /// </summary>
        private int bootMenuValue;
        private int bootMenuFlag;
        /// <summary>
        /// Picker indexes in the order always-on, proxy, auto-update; in every slot 0 means on and
        /// 1 means off, as the parsers set them.
        /// </summary>
        List<int> currentOptions;
        /// <summary>
        /// IsGprsSetting and IsProxySetting record whether the attribute being read lies under the
        /// CM_CellularEntries or CM_ProxyEntries characteristic; Found_EnableParam records that a
        /// proxy Enable parameter was seen.
        /// </summary>
        bool IsGprsSetting;
        bool IsProxySetting;
        bool Found_EnableParam;

        /// <summary>
        /// InitializeFinished is false until the first load ends and while reverttodefault_clicked
        /// refills the pickers. IsAlreadychecked keeps a seen AlwaysOn value of 1 from being
        /// overwritten by a later 0. IsUartSelectCancel silences the CB4 prompt during a rollback.
        /// </summary>
        bool InitializeFinished;
        bool IsAlreadychecked;
        bool IsUartSelectCancel;
        bool IsMMSProxy;
        bool IsDefaultProxySetting;
        HybridApp.ComBridgeClass bootMenuComDll;
        #endregion

        #region Loading
        private void OPTest_MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Slots 0 and 2 keep 0 (on) when the query result holds no AlwaysOn or
            // ShowNotification value; slot 1 is settled at the end of GetProvInformation.
            currentOptions = new List<int> { 0, 0, 0 };
            // The bridge is initialized before GetProvInformation, which calls through it.
            GALRALIO_EM_OTHER_COMBridge.Initialize();
            GetProvInformation();

            CB1.SelectedIndex = this.currentOptions[0];
            CB2.SelectedIndex = this.currentOptions[1];
            CB3.SelectedIndex = this.currentOptions[2];

            bootMenuValue = 1;
            // The call fills bootMenuValue, bootMenuFlag and errorcode through out parameters;
            // bootMenuFlag then becomes the CB4 index.
            bootMenuComDll.cominterface.BootMenuSettings(out bootMenuValue, out bootMenuFlag, out errorcode);
            CB4.SelectedIndex = bootMenuFlag;
            // Remembered so that a cancelled boot-menu change can restore this selection.
            old_select_UART = CB4.SelectedIndex;
            // Set last, so the picker assignments above do not run the apply code in the change
            // handlers.
            InitializeFinished = true;
        }

        /// <summary>
        /// Queries the current configuration, rewrites the always-on files from it, then walks the
        /// same XML attribute by attribute to fill slots 1 and 2 of currentOptions.
        /// </summary>
        private void GetProvInformation()
        {
            string queryString;
            GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.QueryConfigXML(out queryString);
            // Save_cmcellularentries also sets currentOptions[0] while copying, so the always-on
            // state comes from this call and not from the loop below.
            Save_cmcellularentries(queryString);

            using (XmlReader reader = XmlReader.Create(new StringReader(queryString)))
            {
                reader.MoveToContent();

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            #region skip the attribute
                            // Only elements with attributes are examined, and the inner loop runs
                            // AttributeCount times instead of stopping when MoveToNextAttribute
                            // fails, because some branches move ahead on their own.
                            int count = reader.AttributeCount;
                            if (count > 0)
                            {
                                reader.MoveToFirstAttribute();
                            }
                            #endregion
                            while (count > 0)
                            {
                                #region proxy , default on
                                // An attribute is one level deeper than its element, so depth 2 is
                                // an attribute of a characteristic directly under the root; its
                                // value decides whether the attributes up to the next such
                                // characteristic count as proxy entries.
                                if (reader.Depth == 2)
                                {
                                    if (reader.Value == "CM_ProxyEntries")
                                    {
                                        IsProxySetting = true;
                                    }
                                    else
                                    {
                                        IsProxySetting = false;
                                    }
                                }
                                if (reader.Name == "name")
                                {
                                    // For a proxy outside the MMS proxy, the attribute after
                                    // name="Enable" holds its value: "1" gives slot 1 = 0 (on),
                                    // and anything else gives 1 (off).
                                    if (IsProxySetting && IsMMSProxy == false && reader.Value == "Enable")
                                    {
                                        reader.MoveToNextAttribute();
                                        Found_EnableParam = true;
                                        if (reader.Value == "1")
                                        {
                                            currentOptions[1] = 0;
                                        }
                                        else
                                        {
                                            currentOptions[1] = 1;
                                        }
                                    }
                                    else if (IsProxySetting && IsMMSProxy == false && reader.Value == "ConnectionName")
                                    {
                                        // Notes a proxy whose connection name is Internet@WAP;
                                        // after the walk this decides slot 1 when no Enable value
                                        // was found.
                                        reader.MoveToNextAttribute();
                                        if (reader.Value == "Internet@WAP")
                                        {
                                            IsDefaultProxySetting = true;
                                        }
                                    }
                                }
                                else if (IsProxySetting && reader.Value == "PROXY1@MMSPROXY@MMSAPN")
                                {
                                    // A value of PROXY1@MMSPROXY@MMSAPN inside the proxy entries
                                    // marks the MMS proxy so its Enable parameter is ignored; the
                                    // next other non-name attribute clears the mark.
                                    IsMMSProxy = true;
                                }
                                else
                                {
                                    IsMMSProxy = false;
                                }
                                #endregion
                                #region auto update
                                // ShowNotification is matched under any characteristic; its value
                                // is read two attributes after name, skipping the one between, and
                                // "1" gives slot 2 = 0 (on).
                                if (reader.Name == "name" && reader.Value == "ShowNotification")
                                {
                                    reader.MoveToNextAttribute();
                                    reader.MoveToNextAttribute();
                                    if (reader.Value == "1")
                                    {
                                        currentOptions[2] = 0;
                                    }
                                    else
                                    {
                                        currentOptions[2] = 1;
                                    }
                                }
                                #endregion
                                // Advances even when a branch has already moved, so the count, not
                                // the position, decides when the element's attributes end.
                                reader.MoveToNextAttribute();
                                count--;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Text:
                            break;
                        case XmlNodeType.CDATA:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                    }
                }
            }
            #region proxy
            // A default Internet@WAP proxy with no Enable parameter counts as on (0); otherwise a
            // missing Enable parameter counts as off (1) and a found one keeps its parsed value.
            // IsDefaultProxySetting is cleared on both paths, but Found_EnableParam is cleared
            // only by proxyenable_changed when enabling.
            if (IsDefaultProxySetting == true && Found_EnableParam == false)
            {
                IsDefaultProxySetting = false;
                currentOptions[1] = 0;
            }
            else
            {
                IsDefaultProxySetting = false;
                if (Found_EnableParam == false)
                {
                    currentOptions[1] = 1;
                }
            }
            #endregion
        }

        private void OPTest_Close(object sender, RoutedEventArgs e)
        {
            // Closes the page by going back in the navigation history.
            NavigationService.GoBack();
        }

        private void OPTest_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        #endregion

        #region Control Function
        /// <summary>
        /// Applies the opposite of the always-on state in slot 0 by sending one of the two files
        /// that Save_cmcellularentries wrote, e.g. slot 0 = 0 (on) selects SetAlwaysOn_0.xml.
        /// </summary>
        private void alwayson_changed(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // Cleared before the refresh so the next copy pass records slot 0 afresh.
            IsAlreadychecked = false;
            if (InitializeFinished)
            {
                // Shows the busy ellipse and disables every control until waitanimation_completed
                // runs.
                this.ellipse.Visibility = Visibility.Visible;
                Short_WaitAnimation.Begin();
                this.allcomponentdisabled();

                if (currentOptions[0] == 0)
                {
                    inputfilename = filename_alwaysON_OFF;
                }
                else
                {
                    inputfilename = filename_alwaysON_ON;
                }
                #region GrabXML
                IsolatedStorageFile fileSystem = IsolatedStorageFile.GetUserStoreForApplication();
                string filecontents;
                // OpenOrCreate creates a missing file empty, and an empty string is then sent on.
                using (var fileStream = new IsolatedStorageFileStream(inputfilename, FileMode.OpenOrCreate, fileSystem))
                {
                    using (var reader = new StreamReader(fileStream))
                    {
                        filecontents = reader.ReadToEnd();
                    }
                }
                #endregion

                // A result of 0 triggers the refresh that reads the new state back into
                // currentOptions.
                result = GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ChangeConfigXML(filecontents);

                if (result == 0)
                {
                    GetProvInformation();
                }
            }
        }

        /// <summary>
        /// Applies the opposite of the proxy state in slot 1 from a fixed provisioning file: 0 (on)
        /// selects the disable file.
        /// </summary>
        private void proxyenable_changed(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (InitializeFinished)
            {
                if (currentOptions[1] == 0)
                {
                    inputfilename = "\\windows\\SetProxyDisable.xml";
                }
                else
                {
                    // Cleared when enabling so that the next walk decides slot 1 only from what it
                    // finds.
                    Found_EnableParam = false;
                    inputfilename = "\\windows\\SetProxyEnable.xml";
                }
                this.ellipse.Visibility = Visibility.Visible;
                Short_WaitAnimation.Begin();
                this.allcomponentdisabled();

                // SetDMProcessConfigXML returns 0 in every case, so the refresh below always
                // follows.
                result = SetDMProcessConfigXML(inputfilename);

                if (result == 0)
                {
                    GetProvInformation();
                }
            }
        }

        /// <summary>
        /// Writes the registry values for the opposite of the auto-update state in slot 2; slot 2 =
        /// 0 (on) selects Disable.
        /// </summary>
        private void autoupdate_changed(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (InitializeFinished)
            {
                if (currentOptions[2] == 0)
                {
                    result = Autoupdate_SetRegistry("Disable");
                }
                else
                {
                    result = Autoupdate_SetRegistry("Enable");
                }
                this.ellipse.Visibility = Visibility.Visible;
                Long_WaitAnimation.Begin();
                this.allcomponentdisabled();

                // The refresh runs only when Autoupdate_SetRegistry returns 1.
                if (result == 1)
                {
                    GetProvInformation();
                }
            }
        }

        /// <summary>
        /// Enable and RevertDefault write the same server strings, set ShowNotification,
        /// UseDataNetwork and UploadEnabled to 1 and PushDisabled to 0; Disable writes empty
        /// strings and the opposite DWORDs. The return is errorcode as the last call left it, and
        /// any other mode writes nothing and returns the previous errorcode.
        /// </summary>
        private int Autoupdate_SetRegistry(string mode)
        {
            Int32 hkey = unchecked(HKEY_LOCAL_MACHINE);
            string strValue = "";
            // uiValue1 and uiValue2 hold the DWORDs 0 and 1 written below.
            uint uiValue1 = 0;
            uint uiValue2 = 1;
            string sPath1 = "Software\\Microsoft\\Windows\\DeviceUpdate\\Agent\\Protocol";
            string sPath2 = "Software\\Microsoft\\Windows\\DeviceUpdate\\Agent\\Client";
            string sPath3 = "System\\DeviceFeedback";
            string sPath4 = "software\\microsoft\\pushclient\\globalconfig";
            if (mode == "Enable" || mode == "RevertDefault")
            {
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "ClientServerUrl", "https://www.update.microsoft.com/v6", out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "ReportingServerUrl", "http://test.stats.update.microsoft.com", out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl3", "http://www.update.microsoft.com/WM/MicrosoftUpdate/Redir/duredir.cab", out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl2", "http://download.microsoft.com/WM/MicrosoftUpdate/redir/duredir.cab", out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl1", "http://download.windowsupdate.com/WM/MicrosoftUpdate/redir/duredir.cab", out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath2, "ShowNotification", out uiValue2, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath2, "UseDataNetwork", out uiValue2, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath3, "PushDisabled", out uiValue1, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath4, "UploadEnabled", out uiValue2, out errorcode);
                
            }
            else if (mode == "Disable")
            {
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "ClientServerUrl", strValue, out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "ReportingServerUrl", strValue, out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl3", strValue, out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl2", strValue, out errorcode);
                bootMenuComDll.cominterface.RegSetValueSZ(out hkey, sPath1, "MuReDirCabUrl1", strValue, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath2, "ShowNotification", out uiValue1, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath2, "UseDataNetwork", out uiValue1, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath3, "PushDisabled", out uiValue2, out errorcode);
                bootMenuComDll.cominterface.RegSetValueDWORD(out hkey, sPath4, "UploadEnabled", out uiValue1, out errorcode);
            }

            return errorcode;
        }

        /// <summary>
        /// Maps the CB4 index to a boot-menu code and a caption, e.g. index 2 gives code 3, then
        /// asks for confirmation. Indexes outside 0 to 3 leave bootMenuValue unchanged and the
        /// caption empty.
        /// </summary>
        private void BootMenu_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (InitializeFinished)
            {
                string strGuideMsg = "";
                // Skipped while the Cancel branch below resets CB4, so that reset does not prompt
                // again.
                if (!IsUartSelectCancel)
                {
                    switch (this.CB4.SelectedIndex)
                    {
                        case 0: //default
                            bootMenuValue = 5;
                            strGuideMsg = "Default";
                            break;
                        case 1: //qxdm enable
                            bootMenuValue = 2;
                            strGuideMsg = "QXDM Enable";
                            break;
                        case 2: //Tp dm enable
                            bootMenuValue = 3;
                            strGuideMsg = "QXDM(tp) Enable";
                            break;
                        case 3: //at command
                            bootMenuValue = 4;
                            strGuideMsg = "AT Command";
                            break;

                    }

                    MessageBoxResult result = MessageBox.Show("You may need to reboot the phone for these changes to take effect.", strGuideMsg, MessageBoxButton.OKCancel);

                    if (result == MessageBoxResult.OK)
                    {
                        // On OK the BootMenuSettings call is made and errorcode receives its code.
                        bootMenuComDll.cominterface.BootMenuSettings(out bootMenuValue, out bootMenuFlag, out errorcode);
                        // Stored only after OK, so a later Cancel returns to the last confirmed
                        // choice.
                        old_select_UART = this.CB4.SelectedIndex;
                        return;
                    }
                    else if (result == MessageBoxResult.Cancel)
                    {
                        // The flag is raised around the assignment so that a change handler it
                        // triggers returns without prompting.
                        IsUartSelectCancel = true;
                        this.CB4.SelectedIndex = this.old_select_UART;
                        IsUartSelectCancel = false;
                    }

                }
            }
        }

        /// <summary>
        /// Restores the page after an apply by hiding the busy ellipse and re-enabling the five
        /// controls that allcomponentdisabled turned off.
        /// </summary>
        private void waitanimation_completed(object sender, EventArgs e)
        {
            this.ellipse.Visibility = Visibility.Collapsed;
            this.CB1.IsEnabled = true;
            this.CB2.IsEnabled = true;
            this.CB3.IsEnabled = true;
            this.BT1.IsEnabled = true;
            this.CB4.IsEnabled = true;
        }

        /// <summary>
        /// Applies the fixed network provisioning file and then the RevertDefault registry values.
        /// It re-reads the state, refills CB1 to CB3, and resets the boot menu when it is not at
        /// index 0.
        /// </summary>
        private void reverttodefault_clicked(object sender, RoutedEventArgs e)
        {
            this.ellipse.Visibility = Visibility.Visible;
            Long_WaitAnimation.Begin();
            this.allcomponentdisabled();

            inputfilename = "\\windows\\NetworkProvision_ELDEVAN.provxml";
            result = SetDMProcessConfigXML(inputfilename);

            // SetDMProcessConfigXML always returns 0, so the registry step always runs.
            if (result == 0)
            {
                result = Autoupdate_SetRegistry("RevertDefault");
            }

            // The refresh runs whatever the registry step returned.
            GetProvInformation();
            // Lowered while the pickers are refilled so the change handlers do not apply the new
            // values a second time.
            InitializeFinished = false;
            this.CB1.SelectedIndex = this.currentOptions[0];
            this.CB2.SelectedIndex = this.currentOptions[1];
            this.CB3.SelectedIndex = this.currentOptions[2];
            InitializeFinished = true;

            // bootMenuFlag, last filled by BootMenuSettings, is the CB4 index; a nonzero value is
            // any entry other than Default.
            if (bootMenuFlag != 0)
            {
                MessageBoxResult result = MessageBox.Show("You may need to reboot the phone for these changes to take effect.", "Deafult setting", MessageBoxButton.OK);

                if (result == MessageBoxResult.OK)
                {
                    // Code 5 is what the CB4 handler uses for its Default entry at index 0.
                    bootMenuValue = 5;
                    bootMenuComDll.cominterface.BootMenuSettings(out bootMenuValue, out bootMenuFlag, out errorcode);
                }
            }
        }
        #endregion

        #region Source

        /// <summary>
        /// Provisioning query asking for the cellular entries, the proxy entries and the
        /// ShowNotification registry value, the same items the parsers look for.
        /// </summary>
        private static string Queryxml = @"
                   <wap-provisioningdoc>
                        <characteristic-query type=""CM_CellularEntries""/>
                        <characteristic-query type=""CM_ProxyEntries""/>
                        <characteristic type=""Registry"">
                        <characteristic type=""HKLM\Software\Microsoft\Windows\DeviceUpdate\Agent\Client"">
                        <parm-query name=""ShowNotification""/>
                        </characteristic>
                        </characteristic>
                    </wap-provisioningdoc>";



        /// <summary>
        /// Disables the same five controls that waitanimation_completed re-enables; each apply
        /// calls it first.
        /// </summary>
        private void allcomponentdisabled()
        {
            this.CB1.IsEnabled = false;
            this.CB2.IsEnabled = false;
            this.CB3.IsEnabled = false;
            this.CB4.IsEnabled = false;
            this.BT1.IsEnabled = false;
        }


        /// <summary>
        /// Hands the file path to ProcessConfigXML and returns 0 whatever the outcome.
        /// </summary>
        private int SetDMProcessConfigXML(string inputfilename)
        {
            GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ProcessConfigXML(inputfilename);
            return 0;
        }

        /// <summary>
        /// Builds two copies of the cellular entries from the query result, one with every copied
        /// AlwaysOn value written as 1 and one as 0, for alwayson_changed to send later. Only the
        /// first pass sets currentOptions[0]. Both passes open an element for each short attribute
        /// under CM_CellularEntries and close two levels after an AlwaysOn value.
        /// </summary>
        public void Save_cmcellularentries(string Resultxml)
        {

            #region alwayson off
            IsolatedStorageFile myIsolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();

            #region alway on
            // FileMode.Create replaces the previous copy on every refresh.
            using (IsolatedStorageFileStream locfile = new IsolatedStorageFileStream(filename_alwaysON_ON, FileMode.Create, myIsolatedStorage))
            {
                bool isAlwaysON = false;
                bool isInsideMMS = false;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(locfile, settings))
                {
                    using (XmlReader reader = XmlReader.Create(new StringReader(Resultxml)))
                    {
                        reader.MoveToContent();
                        // Root of the written document; the nested elements come from the
                        // attribute walk below.
                        writer.WriteStartElement("wap-provisioningdoc");

                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string elementName = reader.Name;

                                #region skip the attribute
                                int count = reader.AttributeCount;
                                if (count > 0)
                                {
                                    reader.MoveToFirstAttribute();
                                }
                                #endregion

                                while (count > 0)
                                {
                                    // Depth 2 is an attribute of a characteristic directly under
                                    // the root, so IsGprsSetting holds for everything up to the
                                    // next such characteristic.
                                    if (reader.Depth == 2)
                                    {
                                        if (reader.Value == "CM_CellularEntries")
                                        {
                                            IsGprsSetting = true;
                                        }
                                        else
                                        {
                                            IsGprsSetting = false;
                                        }
                                    }
                                    if (reader.Name == "name")
                                    {
                                        // The AlwaysOn parameter of a cellular entry outside the
                                        // MMS APN is opened in the output with its name attribute;
                                        // the value attribute that follows closes it.
                                        if (IsGprsSetting && isInsideMMS == false && reader.Value == "AlwaysOn")
                                        {
                                            isAlwaysON = true;

                                            #region WriteData
                                            writer.WriteStartElement(elementName);
                                            #endregion
                                            writer.WriteAttributeString(reader.Name, reader.Value);
                                        }
                                    }
                                    else if (reader.Name == "value")
                                    {
                                        if (IsGprsSetting)
                                        {
                                            if (isAlwaysON && isInsideMMS == false)
                                            {
                                                isAlwaysON = false;
                                                isInsideMMS = false;

                                                // A value of 1 sets slot 0 to 0 (on) and locks it
                                                // through IsAlreadychecked, so entries reading 1
                                                // then 0, or 0 then 1, both end as on.
                                                if (reader.Value == "1")
                                                {
                                                    this.currentOptions[0] = 0;
                                                    IsAlreadychecked = true;
                                                }
                                                else if (IsAlreadychecked == false && reader.Value == "0")
                                                {
                                                    this.currentOptions[0] = 1;
                                                }
                                                #region WriteData
                                                // The copy gets value 1 whatever the source held;
                                                // then the parameter element and the entry element
                                                // around it are both closed.
                                                writer.WriteAttributeString(reader.Name, "1");
                                                writer.WriteEndElement();

                                                #endregion
                                                writer.WriteEndElement();
                                            }
                                        }
                                    }
                                    else if (IsGprsSetting && reader.Value != "MMSAPN@WAP" && reader.Value != "DevSpecificCellular")
                                    {
                                        // Other attributes in cellular entries reset the MMS mark,
                                        // except the MMSAPN@WAP and DevSpecificCellular values.
                                        // When a value is shorter than 36 characters, they also
                                        // open an element carrying only that attribute.
                                        isInsideMMS = false;
                                        if (reader.Value.Count() < 36)
                                        {
                                            #region WriteData
                                            writer.WriteStartElement(elementName);
                                            #endregion
                                            writer.WriteAttributeString(reader.Name, reader.Value);
                                        }
                                    }
                                    else if (reader.Value == "MMSAPN@WAP")
                                    {
                                        // Marks the MMS APN entry so its AlwaysOn parameter is
                                        // left out of the copy.
                                        isInsideMMS = true;
                                    }

                                    count--;
                                    // Advances after counting down; AttributeCount alone bounds
                                    // the loop.
                                    reader.MoveToNextAttribute();
                                }
                            }
                        }
                        // Pushes the written XML to the file before the writer and stream are
                        // disposed.
                        writer.Flush();
                    }
                }
            }
            #endregion

            #region alwayson off
            // Second pass: the same walk, but AlwaysOn is written as 0 and currentOptions is left
            // alone.
            using (IsolatedStorageFileStream locfile = new IsolatedStorageFileStream(filename_alwaysON_OFF, FileMode.Create, myIsolatedStorage))
            {
                bool isAlwaysOFF = false;
                bool isInsideMMS = false;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(locfile, settings))
                {
                    using (XmlReader reader = XmlReader.Create(new StringReader(Resultxml)))
                    {
                        reader.MoveToContent();
                        writer.WriteStartElement("wap-provisioningdoc");

                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string elementName = reader.Name;

                                #region skip the attribute
                                int count = reader.AttributeCount;
                                if (count > 0)
                                {
                                    reader.MoveToFirstAttribute();
                                }
                                #endregion

                                while (count > 0)
                                {
                                    // Unlike the first pass, the depth-2 test sits in the last
                                    // branch, so it sees only attributes other than name and
                                    // value.
                                    if (reader.Name == "name")
                                    {
                                        if (IsGprsSetting && isInsideMMS == false && reader.Value == "AlwaysOn")
                                        {
                                            isAlwaysOFF = true;

                                            #region WriteData
                                            writer.WriteStartElement(elementName);
                                            #endregion
                                            writer.WriteAttributeString(reader.Name, reader.Value);
                                        }
                                    }
                                    else if (reader.Name == "value")
                                    {
                                        if (IsGprsSetting)
                                        {
                                            if (isAlwaysOFF && isInsideMMS == false)
                                            {
                                                isAlwaysOFF = false;
                                                isInsideMMS = false;
                                                #region WriteData
                                                // Writes 0 whatever the source value was, then
                                                // closes the parameter and its entry.
                                                writer.WriteAttributeString(reader.Name, "0");
                                                writer.WriteEndElement();
                                                #endregion
                                                writer.WriteEndElement();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (reader.Depth == 2)
                                        {
                                            if (reader.Value == "CM_CellularEntries")
                                            {
                                                IsGprsSetting = true;
                                            }
                                            else
                                            {
                                                IsGprsSetting = false;
                                            }
                                        }
                                        if (IsGprsSetting && reader.Value != "MMSAPN@WAP" && reader.Value != "DevSpecificCellular")
                                        {
                                            isInsideMMS = false;
                                            if (reader.Value.Count() < 36)
                                            {
                                                #region WriteData
                                                writer.WriteStartElement(elementName);
                                                #endregion
                                                writer.WriteAttributeString(reader.Name, reader.Value);
                                            }
                                        }
                                        else if (reader.Value == "MMSAPN@WAP")
                                        {
                                            isInsideMMS = true;
                                        }
                                    }

                                    count--;
                                    reader.MoveToNextAttribute();
                                }
                            }
                        }
                        writer.Flush();
                    }
                }
            }
            #endregion
            #endregion
        }

        #endregion
    }
}
