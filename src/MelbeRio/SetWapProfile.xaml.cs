/*
 * Lets the user view, add, edit, delete and select the device's cellular APN entries through
 * wap-provisioningdoc XML. On load it queries the configuration XML through
 * GALRALIO_EM_OTHER_COMBridge and filters the CM_CellularEntries profiles into parallel Temp_
 * lists, also writing a filtered copy to WapSetting.xml. It then builds a combo box from the APN
 * names of entries whose UseRequiresMappingsPolicy is "0". Each change is written as a document to
 * isolated storage, read back as text and passed to ChangeConfigXML. On success the configuration
 * is re-queried, the combo box is rebuilt, and a second document enables the selected entry and
 * disables the rest; current_process tells the shared code which index to select and which message
 * to show.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Resources;
using FactoryMenu;

using MFG;

namespace MelbeRio
{
    public partial class GALRALIO_EM_SETWAP : PhoneApplicationPage
    {
        /// <summary>
        /// Action codes kept as an int in current_process. Update_UserCB uses them to choose the
        /// entry to select after a rebuild, SaveBT_Click uses them to choose the profile type to
        /// write, and Check_result_errorcodes uses them to choose the success wording.
        /// </summary>
        enum processcodes : int
        {
            PROCESS_EDIT,
            PROCESS_ADD,
            PROCESS_DELETE,
            PROCESS_CHANGEINDEX,
            PROCESS_SET
        }; 
        /// <summary>
        /// Despite its name, this holds the full XML text read back from a generated file, and that
        /// text is what is passed to ChangeConfigXML.
        /// </summary>
        string inputfilename = "";
        /// <summary>
        /// Isolated-storage file that receives the filtered copy of the queried configuration;
        /// FileMode.Create replaces it on every query.
        /// </summary>
        string filename_WapSetting = "WapSetting.xml";

        /// <summary>
        /// Last code returned by the bridge. SaveBT_Click, DeleteTB_Click and SetDisableAllapns
        /// compare it against CONFIG_E_NOERROR or hand it to Check_result_errorcodes.
        /// </summary>
        int result;
        /// <summary>
        /// Result codes the bridge calls can return; only their names are used, to pick the message
        /// in Check_result_errorcodes.
        /// </summary>
        enum errorcodes : int
        {
            CONFIG_E_NOERROR = 0x00000000,
            CONFIG_E_OBJECTBUSY = 0x00000001,
            CONFIG_E_CANCELTIMEOUT = 0x00000002,
            CONFIG_E_ENTRYNOTFOUND = 0x00000004,
            CONFIG_S_PROCESSINGCANCELED = 0x00000005,
            CONFIG_E_CSPEXCEPTION = 0x00000007,
            CONFIG_E_TRANSACTIONINGFAILURE = 0x00000008,
            CONFIG_E_BAD_XML = 0x00000009,
            CONFIG_E_INVALIDPOLICYGROUP = 0x0000000a,
            CONFIG_E_UPDATEERROR = 0x0000000b,
            CONFIG_E_UNKNOWNERROR = 0x0000000c

        };

        /// <summary>
        /// True while the parser is inside the CM_CellularEntries characteristic, which is the only
        /// branch whose attributes are copied and collected.
        /// </summary>
        bool IsGprsSetting;
        /// <summary>
        /// Set at the end of the Loaded handler; SetTB_Click does nothing until it is true.
        /// </summary>
        bool InitializeFinished;

        /// <summary>
        /// One-shot flags set when a matching "name" attribute is seen. The next "value" attribute
        /// consumes one of them, so the value is added to the list for that parameter.
        /// </summary>
        bool isAPNName;
        bool isUserName;
        bool isAuthenticationType;
        bool isEnabled;
        bool isUseRequiresMappingsPolicy;

        /// <summary>
        /// Rebuilt on every Create_UserCB or Update_UserCB call. Its SelectedIndex is the shared
        /// index into mItems, apnnames, usernames, authenticationtype and profilenames.
        /// </summary>
        FactoryMenu.UserComboBox WapListCB;
        StackPanel spUser;

        /// <summary>
        /// Filtered parallel lists: the same index refers to the same profile in each. mItems holds
        /// the APN names shown in the combo box, and profilenames holds the characteristic type
        /// used to address that profile in provisioning documents.
        /// </summary>
        List<string> mItems = new List<string>();
        List<string> usernames = new List<string>();
        List<string> apnnames = new List<string>();
        List<string> profilenames = new List<string>();
        List<string> authenticationtype = new List<string>();
        List<string> UseRequiresMappingsPolicy = new List<string>();

        /// <summary>
        /// Unfiltered parallel lists filled by Save_cmcellularentries, one entry per profile in
        /// document order; Create_UserCB and Update_UserCB copy from them by index.
        /// </summary>
        List<string> Temp_usernames = new List<string>();
        List<string> Temp_apnnames = new List<string>();
        List<string> Temp_profilenames = new List<string>();
        List<string> Temp_authtype = new List<string>();
        List<string> Temp_UseRequiresMappingsPolicy = new List<string>();

        /// <summary>
        /// Holds a processcodes value as an int. It is set by the Add, Edit, Delete and Set
        /// handlers before any shared code runs.
        /// </summary>
        int current_process;

        public GALRALIO_EM_SETWAP()
        {
            InitializeComponent();
            // All setup waits for Loaded so that the named controls and SPWapList exist before the
            // combo box is added.
            this.Loaded += new RoutedEventHandler(EM_Other_Page_Loaded);
        }

        /// <summary>
        /// The order matters: the bridge is initialised before the query, the query fills the Temp_
        /// lists that Create_UserCB reads, and only then is the Set action unlocked.
        /// </summary>
        private void EM_Other_Page_Loaded(object sender, RoutedEventArgs e)
        {
            GALRALIO_EM_OTHER_COMBridge.Initialize();
            GetProvInformation();
            Create_UserCB();
            InitializeFinished = true;
            // The first entries of both list boxes are selected, and the info text is hidden once
            // loading finishes.
            InfoTB.Visibility = Visibility.Collapsed;
            apnsetLB.SelectedIndex = 0;
            AuthLB.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the profiles whose UseRequiresMappingsPolicy is "0" from the Temp_ lists into the
        /// filtered lists. For example, with policies "1","0","0" only the entries at indices 1 and
        /// 2 are kept, and they become indices 0 and 1. It then builds the combo box, or disables
        /// Set, Edit and Delete when nothing is kept.
        /// </summary>
        private void Create_UserCB()
        {
            // The loop walks the Temp_ lists by the profile-name count, so every Temp_ list needs
            // at least that many entries in the same profile order, or the indexing throws.
            int temp_count = Temp_profilenames.Count;

            for (int i = 0; i < temp_count; i++)
            {
                if (Temp_UseRequiresMappingsPolicy[i] == "0")
                {
                    profilenames.Add(Temp_profilenames[i]);
                    apnnames.Add(Temp_apnnames[i]);
                    usernames.Add(Temp_usernames[i]);
                    authenticationtype.Add(Temp_authtype[i]);
                    mItems.Add(Temp_apnnames[i]);
                    }
            }

            if (mItems.Count != 0)
            {
                spUser = new StackPanel();
                // The combo box is built from mItems and placed inside spUser. Its selection is
                // then read directly through SelectedIndex elsewhere.
                WapListCB = new FactoryMenu.UserComboBox(mItems, spUser, mItems.Count + 1, 450, false);
                WapListCB.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);

                spUser.Margin = new Thickness(5, 10, 5, 0);
                spUser.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                spUser.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                spUser.Children.Add(WapListCB);
                SPWapList.Children.Add(spUser);

                // The first kept entry is selected by default, so Edit, Delete and Set have a
                // valid index as soon as their buttons are enabled.
                WapListCB.SelectedIndex = 0;

                SetTB.IsEnabled = true;
                EditTB.IsEnabled = true;
                DeleteTB.IsEnabled = true;
            }
            else
            {
                SetTB.IsEnabled = false;
                EditTB.IsEnabled = false;
                DeleteTB.IsEnabled = false;
            }
    }

        /// <summary>
        /// Rebuilds the filtered lists and the combo box after a change. It relies on
        /// Save_cmcellularentries having just cleared the filtered lists; otherwise the entries
        /// would be appended twice.
        /// </summary>
        private void Update_UserCB()
        {
            int temp_count = Temp_profilenames.Count;

            for (int i = 0; i < temp_count; i++)
            {
                if (Temp_UseRequiresMappingsPolicy[i] == "0")
                {
                    profilenames.Add(Temp_profilenames[i]);
                    apnnames.Add(Temp_apnnames[i]);
                    usernames.Add(Temp_usernames[i]);
                    authenticationtype.Add(Temp_authtype[i]);
                    mItems.Add(Temp_apnnames[i]);
                }
            }

            if (mItems.Count != 0)
            {

                // The old panel is removed before a new one is created so that only one combo box
                // stays in SPWapList.
                SPWapList.Children.Remove(spUser);
                spUser = new StackPanel();

                WapListCB = new FactoryMenu.UserComboBox(mItems, spUser, mItems.Count + 1, 450, false);
                WapListCB.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);

                spUser.Margin = new Thickness(5, 10, 5, 0);
                spUser.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                spUser.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                spUser.Children.Add(WapListCB);

                SPWapList.Children.Add(spUser);

                // After Add or Edit, this selects the first entry whose APN equals the text just
                // saved; a duplicate APN name therefore resolves to the earlier entry. It must run
                // before apnnameTB is cleared below, and SetDisableAllapns then enables whatever
                // is selected here.
                int i = 0;
                if (current_process == (int)processcodes.PROCESS_ADD || current_process == (int)processcodes.PROCESS_EDIT)
                {
                    foreach (string temp_apnname in apnnames)
                    {
                        if (temp_apnname == apnnameTB.Text)
                            break;
                        i++;
                    }
                    WapListCB.SelectedIndex = i;
                }

                else if (current_process == (int)processcodes.PROCESS_DELETE)
                {
                    // After a delete, the first remaining entry is selected, so SetDisableAllapns
                    // enables that one.
                    WapListCB.SelectedIndex = 0;
                }


                // Leaves edit mode: the form is locked and cleared, and the action buttons are
                // enabled again.
                apnsetLB.IsEnabled = false;
                apnnameTB.Text = "";
                usernameTB.Text = "";
                passwordTB.Text = "";
                PAPRB.IsChecked = false;
                CHAPRB.IsChecked = false;

                SetTB.IsEnabled = true;
                EditTB.IsEnabled = true;
                DeleteTB.IsEnabled = true;
            }
            else
            {
                // When no entry survives the filter, the combo box panel is taken off the page.
                SPWapList.Children.Remove(spUser);
            }
        }

        /// <summary>
        /// Selection changes need no handling, because every action reads WapListCB.SelectedIndex
        /// at the moment it runs.
        /// </summary>
        void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Fetches the current configuration XML through the bridge and reparses it, which
        /// refreshes every list and WapSetting.xml.
        /// </summary>
        private void GetProvInformation()
        {
            string xml_outstring_temp;
            GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.QueryConfigXML(out xml_outstring_temp);
            Save_cmcellularentries(xml_outstring_temp);
        }


        private void BTN_GALRALIO_EM_OTHER_Close(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// Shows one message box for a bridge result. On CONFIG_E_NOERROR the wording depends on
        /// current_process, and both PROCESS_ADD and PROCESS_SET use the "set" text. Codes without
        /// a case, CONFIG_E_UNKNOWNERROR among them, fall to the default message.
        /// </summary>
        private void Check_result_errorcodes(int result)
        {
            switch (result)
            {
                case (int)errorcodes.CONFIG_E_NOERROR:
                    if (current_process == (int)processcodes.PROCESS_EDIT)
                        MessageBox.Show("Network apn has been edit successfully", "SUCCESS", MessageBoxButton.OK);
                    else if (current_process == (int)processcodes.PROCESS_ADD || current_process == (int)processcodes.PROCESS_SET)
                        MessageBox.Show("Network apn has been set successfully", "SUCCESS", MessageBoxButton.OK);
                    else if (current_process == (int)processcodes.PROCESS_DELETE)
                        MessageBox.Show("Network apn has been delete successfully", "SUCCESS", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_OBJECTBUSY:
                    MessageBox.Show("Setting was failed (OBJECTBUSY)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_CANCELTIMEOUT:
                    MessageBox.Show("Setting was failed (CANCELTIMEOUT)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_ENTRYNOTFOUND:
                    MessageBox.Show("Setting was failed (ENTRYNOTFOUND)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_S_PROCESSINGCANCELED:
                    MessageBox.Show("Setting was failed (PROCESSINGCANCELED)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_CSPEXCEPTION:
                    MessageBox.Show("Setting was failed (CSPEXCEPTION)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_TRANSACTIONINGFAILURE:
                    MessageBox.Show("Setting was failed (TRANSACTIONINGFAILURE)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_BAD_XML:
                    MessageBox.Show("Setting was failed (BAD_XML)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_INVALIDPOLICYGROUP:
                    MessageBox.Show("Setting was failed (INVALID POLICY GROUP)", "FAILED", MessageBoxButton.OK);
                    break;
                case (int)errorcodes.CONFIG_E_UPDATEERROR:
                    MessageBox.Show("Setting was failed (WINDOWS UPDATE ERROR)", "FAILED", MessageBoxButton.OK);
                    break;
                default:
                    MessageBox.Show("Setting was failed (Access denied or Invalid argument)", "FAILED", MessageBoxButton.OK);
                    break;
            }
        }
    
        /// <summary>
        /// Only the combo box is disabled here; the buttons and list boxes keep their state.
        /// </summary>
        private void allcomponentdisabled()
        {

            WapListCB.IsEnabled = false;
         
        }
        /// <summary>
        /// Sends the given text through ProcessConfigXML. The main result goes into the result
        /// field, and the method returns the extended code from the out parameter.
        /// </summary>
        private int SetDMProcessConfigXML(string inputfilename)
        {
            int Extended;
            result = GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ProcessConfigXML(inputfilename, out Extended);
            return Extended;
        }

        /// <summary>
        /// Streams the queried XML and rebuilds two things at once: a filtered copy in
        /// WapSetting.xml and the Temp_ lists. XmlReader gives an attribute a Depth one greater
        /// than its element. So an attribute at Depth 2 belongs to a characteristic directly under
        /// the root and decides IsGprsSetting, and one at Depth 3 is checked for "MMSAPN@WAP".
        /// Elements are written in the order their attributes are met, and the code emits end tags
        /// itself to close them.
        /// </summary>
        public void Save_cmcellularentries(string Resultxml)
        {
            // Every list is cleared first, so each query replaces the previous data instead of
            // adding to it.
            mItems.Clear();
            usernames.Clear();
            apnnames.Clear();
            profilenames.Clear();
            authenticationtype.Clear();
            UseRequiresMappingsPolicy.Clear();

            Temp_usernames.Clear();
            Temp_apnnames.Clear();
            Temp_profilenames.Clear();
            Temp_authtype.Clear();
            Temp_UseRequiresMappingsPolicy.Clear();


            bool is_findCant = false;
            bool is_findcant_mms = false;
            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            // FileMode.Create truncates any earlier WapSetting.xml, so the file always reflects
            // only the latest query.
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename_WapSetting, FileMode.Create, isolatedStorage))
            {
               

                    //use to filtering specific apn setting
                    is_findCant = false;
                    is_findcant_mms = false;

               
                System.Xml.XmlWriterSettings xmlsettings = new System.Xml.XmlWriterSettings();
                xmlsettings.Indent = true;
                
                    using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, xmlsettings))
                    {
                        using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(Resultxml.ToString())))
                        {
                            // MoveToContent positions the reader on the root element, so the loop
                            // below starts from its descendants.
                            reader.MoveToContent();
                            // The output root is written by hand because the source root carries
                            // no attribute and never reaches the attribute loop.
                            writer.WriteStartElement("wap-provisioningdoc");
                            int attrib_count;
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    string elementTagName = reader.Name;
                                    attrib_count = reader.AttributeCount;
                                    if (attrib_count > 0)
                                    {
                                        reader.MoveToFirstAttribute();
                                    }
                                    // The loop visits each attribute of the current element once,
                                    // using the count captured before the reader moved onto the
                                    // attributes.
                                    while (attrib_count > 0)
                                    {
                                        // A Depth 2 attribute sets IsGprsSetting to true only when
                                        // its value is "CM_CellularEntries", so parameters outside
                                        // that branch are skipped.
                                        if (reader.Depth == 2)
                                        {
                                            if (reader.Value == "CM_CellularEntries")
                                            {
                                                IsGprsSetting = true;// WAP settings for WAP start
                                            }
                                            else
                                            {
                                                IsGprsSetting = false;
                                            }
                                        }
                                        else if (reader.Depth == 3)
                                        {
                                            // Every attribute at Depth 3 recomputes the MMS flag,
                                            // so it is true only while the current Depth 3
                                            // attribute is "MMSAPN@WAP".
                                            if (reader.Value == "MMSAPN@WAP")
                                            {
                                                is_findcant_mms = true;
                                            }
                                            else
                                            {
                                                is_findcant_mms = false;
                                            }
                                        }

                                        // A "name" attribute opens a copied element only for the
                                        // five listed parameters. Other parameters, Password among
                                        // them, are neither copied nor collected, so Edit cannot
                                        // prefill a password.
                                        if (reader.Name == "name")
                                        {
                                            if (IsGprsSetting == true && is_findcant_mms == false)
                                            {
                                                if (reader.Value == "Enabled" || reader.Value == "GPRSInfoAccessPointName"
                                                 || reader.Value == "UserName" || reader.Value == "UseRequiresMappingsPolicy"
                                                 || reader.Value == "AuthType")
                                                {
                                                    is_findCant = true;

                                                    // The element is opened here and closed when its
                                                    // matching "value" attribute arrives in the branch
                                                    // below.
                                                    writer.WriteStartElement(elementTagName);
                                                    writer.WriteAttributeString(reader.Name, reader.Value);
                                                    if (reader.Value == "UserName")
                                                        isUserName = true;
                                                    else if (reader.Value == "GPRSInfoAccessPointName")
                                                        isAPNName = true;
                                                    else if (reader.Value == "UseRequiresMappingsPolicy")
                                                        isUseRequiresMappingsPolicy = true;
                                                    else if (reader.Value == "AuthType")
                                                        isAuthenticationType = true;
                                                }
                                            }
                                        }
                                        else if (reader.Name == "value")
                                        {
                                            // A "value" attribute is used only if the preceding
                                            // "name" was accepted, which is signalled by
                                            // is_findCant; both flags are reset so that each name
                                            // pairs with exactly one value.
                                            if (IsGprsSetting == true)
                                            {
                                                if (is_findCant == true && is_findcant_mms == false)
                                                {
                                                    is_findCant = false;
                                                    is_findcant_mms = false;

                                                    // The value attribute is written, and then the
                                                    // element opened for the name is closed.
                                                    writer.WriteAttributeString(reader.Name, reader.Value);
                                                    writer.WriteEndElement();

                                                    if (isUserName == true)
                                                    {
                                                        isUserName = false;
                                                        Temp_usernames.Add(reader.Value);
                                                    }
                                                    else if (isAPNName == true)
                                                    {
                                                        isAPNName = false;
                                                        Temp_apnnames.Add(reader.Value);
                                                        // The APN name is the last parameter inside
                                                        // DevSpecificCellular, so two extra end tags close
                                                        // that characteristic and the enclosing profile
                                                        // characteristic. For example, CM_CellularEntries >
                                                        // profile > DevSpecificCellular > parm closes back
                                                        // out to the CM_CellularEntries level.
                                                        writer.WriteEndElement();
                                                        writer.WriteEndElement();
                                                    }
                                                    else if (isUseRequiresMappingsPolicy == true)
                                                    {
                                                        isUseRequiresMappingsPolicy = false;
                                                        Temp_UseRequiresMappingsPolicy.Add(reader.Value);
                                                    }
                                                    else if (isAuthenticationType == true)
                                                    {
                                                        isAuthenticationType = false;
                                                        Temp_authtype.Add(reader.Value);
                                                    }
                                                }

                                            }
                                        }
                                        else if (IsGprsSetting == true && is_findcant_mms == false && reader.Value != "MMSAPN@WAP")
                                        {
                                            // Any other attribute inside the cellular branch, such
                                            // as a characteristic's type, opens a copied element
                                            // of the same name with that attribute.
                                            is_findcant_mms = false;

                                            // A type that is neither the branch name nor
                                            // DevSpecificCellular is taken as a profile name, so
                                            // Temp_profilenames gains one entry per profile
                                            // characteristic.
                                            string profilename = reader.Value;
                                            int val_length = profilename.Count();
                                            writer.WriteStartElement(elementTagName);
                                            writer.WriteAttributeString(reader.Name, reader.Value);

                                            // this node is profile name
                                            if (profilename != "CM_CellularEntries" && profilename != "DevSpecificCellular")
                                                Temp_profilenames.Add(reader.Value);
                                        }

                                        // Moves to the next attribute until the captured count
                                        // runs out.
                                        attrib_count--;
                                        reader.MoveToNextAttribute();
                                    }//wap settings for WAP end                                  
                                }
                            }
                            // Flush pushes buffered output to the stream before the using blocks
                            // dispose the writer and the file.
                            writer.Flush();
                        }
                    }
                }
            }
        
        /// <summary>
        /// Leaves edit mode without applying anything and clears the form. Set, Edit and Delete are
        /// re-enabled only when there is an entry they can act on.
        /// </summary>
        private void CancelBT_Click(object sender, RoutedEventArgs e)
        {
            apnsetLB.IsEnabled = false;
            if (mItems.Count != 0)
            {
                SetTB.IsEnabled = true;
                EditTB.IsEnabled = true;
                DeleteTB.IsEnabled = true;

            }

            PAPRB.IsChecked = false;
            CHAPRB.IsChecked = false;
            apnnameTB.Text = "";
            usernameTB.Text = "";
            passwordTB.Text = "";
        }

        /// <summary>
        /// Applies an Add or Edit. It writes one profile characteristic under CM_CellularEntries
        /// with UserName, Password, AuthType, Enabled and a nested DevSpecificCellular holding the
        /// APN name, then sends that text to ChangeConfigXML. On success it re-queries, rebuilds
        /// the combo box so the saved entry is selected, and enables only that entry. The success
        /// message for Add and Edit comes from SetDisableAllapns.
        /// </summary>
        private void SaveBT_Click(object sender, RoutedEventArgs e)
        {
            // An empty APN is rejected before anything is written or sent.
            if (apnnameTB.Text == "")
            {
                MessageBox.Show("Apn is empty. Please check your input field", "FAIL", MessageBoxButton.OK);
                return;
            }

            apnsetLB.IsEnabled = false;
            // Ten random letters become the characteristic type of a newly added profile, so the
            // profile gets a new name.
            string Temp = GetRandomString(10);
            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            // The document is built in isolated storage with FileMode.Create and read back as text
            // below, so each save replaces the previous newapn.xml.
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("newapn.xml", FileMode.Create, isolatedStorage))
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;

                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, settings))
                {
                    writer.WriteStartElement("wap-provisioningdoc");
                    writer.WriteStartElement("characteristic");
                    writer.WriteAttributeString("type", "CM_CellularEntries");
                    writer.WriteStartElement("characteristic");
                    // Edit addresses the existing profile by its stored characteristic type at the
                    // selected index; Add uses the random name.
                    if (current_process == (int)processcodes.PROCESS_EDIT)
                        writer.WriteAttributeString("type", profilenames[WapListCB.SelectedIndex]);	//edit		
                    else if (current_process == (int)processcodes.PROCESS_ADD)
                        writer.WriteAttributeString("type", Temp);						// add

                    writer.WriteStartElement("parm");
                    writer.WriteAttributeString("name", "UserName");
                    writer.WriteAttributeString("value", usernameTB.Text);						// recieve from UI User Name
                    writer.WriteEndElement();
                    writer.WriteStartElement("parm");
                    writer.WriteAttributeString("name", "Password");
                    writer.WriteAttributeString("value", passwordTB.Text);						// recieve from UI User Password
                    writer.WriteEndElement();
                    writer.WriteStartElement("parm");
                    writer.WriteAttributeString("name", "AuthType");
                    // With no user name, AuthType is sent empty; otherwise the checked radio
                    // button supplies "pap" or "chap".
                    if (usernameTB.Text == "")
                    {
                        writer.WriteAttributeString("value", "");
                    }
                    else
                    {
                        if (PAPRB.IsChecked == true) writer.WriteAttributeString("value", "pap");				//  radio button
                        else if (CHAPRB.IsChecked == true) writer.WriteAttributeString("value", "chap");      //  radio button
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("parm");
                    writer.WriteAttributeString("name", "Enabled");
                    writer.WriteAttributeString("value", "1");				//Always setting enable must be 1 when creating new apn
                    writer.WriteEndElement();

                    // The APN name sits in a nested DevSpecificCellular characteristic inside the
                    // profile, the same layout Save_cmcellularentries parses.
                    writer.WriteStartElement("characteristic");
                    writer.WriteAttributeString("type", "DevSpecificCellular");
                    writer.WriteStartElement("parm");
                    writer.WriteAttributeString("name", "GPRSInfoAccessPointName");
                    writer.WriteAttributeString("value", apnnameTB.Text);					// recieve from UI APN SETTING NAME

                    // The five end tags close the parm, DevSpecificCellular, the profile
                    // characteristic, CM_CellularEntries and the root, in that order.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }

            // The file just written is read back whole, because ChangeConfigXML takes the XML text
            // rather than a path.
            isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream("newapn.xml", FileMode.Open, isolatedStorage))
            using (StreamReader reader = new StreamReader(isoStream))
           

                    inputfilename = reader.ReadToEnd();
     
            // The bridge result decides between refreshing the lists and reporting the failure.
            result = GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ChangeConfigXML(inputfilename);

            if (result == (int)errorcodes.CONFIG_E_NOERROR)
            {
                GetProvInformation();
            }
            else
            {
                // On failure the code reports the failure, resets the form through the Cancel
                // handler and skips the refresh and enable steps.
                Check_result_errorcodes(result);
                CancelBT_Click(sender, e);
                return;
            }

            // Update_UserCB must run before SetDisableAllapns, because it sets the selection that
            // decides which entry is enabled.
            Update_UserCB();
            SetDisableAllapns();
        }

        /// <summary>
        /// Sends one document that sets Enabled to "1" for the selected filtered entry and "0" for
        /// every other filtered entry. For example, with three entries and SelectedIndex 1 it
        /// writes 0, 1, 0. Profiles excluded by the UseRequiresMappingsPolicy filter are not
        /// included. The bridge outcome is kept in result and shown through
        /// Check_result_errorcodes.
        /// </summary>
        public int SetDisableAllapns()
        {
            int result_value = 0;
             int apn_num = mItems.Count;  

            IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("disableapn.xml", FileMode.Create, isolatedStorage))
            {
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;

                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, settings))
                {
                    writer.WriteStartElement("wap-provisioningdoc");
                    writer.WriteStartElement("characteristic");
                    writer.WriteAttributeString("type", "CM_CellularEntries");

                    // Each profile is addressed by its characteristic type from profilenames,
                    // which is parallel to the combo box items.
                    for (int i = 0; i < apn_num; i++)
                    {
                        writer.WriteStartElement("characteristic");
                        writer.WriteAttributeString("type", profilenames[i]);

                        writer.WriteStartElement("parm");
                        writer.WriteAttributeString("name", "Enabled");

                        if (i == WapListCB.SelectedIndex)
                            writer.WriteAttributeString("value", "1");				// Always setting enable must be 1 when creating new apn
                        else
                            writer.WriteAttributeString("value", "0");
                        writer.WriteEndElement();
                        writer.WriteEndElement();

                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }

            // The document is read back as text for ChangeConfigXML, in the same way as in
            // SaveBT_Click.
            isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream("disableapn.xml", FileMode.Open, isolatedStorage))
            using (StreamReader reader = new StreamReader(isoStream))
            {
                inputfilename = reader.ReadToEnd();
            }
            // This call is the final step of Set, Add, Edit and Delete, so its message box is the
            // success or failure report for all four.
            result = GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ChangeConfigXML(inputfilename);
            Check_result_errorcodes(result);
            return result_value;
        }

        /// <summary>
        /// Builds a string of the requested length from the 52 ASCII letters. NextDouble lies in
        /// [0, 1), so the index stays between 0 and 51.
        /// </summary>
        public String GetRandomString(int length)
        {
            // A new Random is created on each call and is seeded from the clock.
            Random rnd = new Random();

            const string pool = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            var builder = new System.Text.StringBuilder();

            while (length-- > 0)
            {
                builder.Append(pool[(int)(rnd.NextDouble() * pool.Length)]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Set enables only the selected entry and disables the rest. It runs only after loading
        /// has finished and when at least one entry exists.
        /// </summary>
        private void SetTB_Click(object sender, RoutedEventArgs e)
        {	
            if (mItems.Count != 0)
            {
                if (InitializeFinished == true)
                {
                    current_process = (int)processcodes.PROCESS_SET;
                    SetDisableAllapns();
                }
            }
        }

        /// <summary>
        /// Enters edit mode and prefills the form from the parallel lists at the selected index.
        /// The action buttons stay disabled until Save or Cancel.
        /// </summary>
        private void EditTB_Click(object sender, RoutedEventArgs e)
        {
            if (mItems.Count != 0)
            {
                SetTB.IsEnabled = false;
                EditTB.IsEnabled = false;
                DeleteTB.IsEnabled = false;
                
                current_process = (int)processcodes.PROCESS_EDIT;
                apnsetLB.IsEnabled = true;
                apnnameTB.Text = apnnames[WapListCB.SelectedIndex];
                usernameTB.Text = usernames[WapListCB.SelectedIndex];
                // Authentication can be chosen only when a user name exists, which matches
                // SaveBT_Click sending an empty AuthType when there is none.
                if (usernameTB.Text == "")
                {
                    AuthLB.IsEnabled = false;
                }
                else
                {
                    AuthLB.IsEnabled = true;
                }

                // Only the stored values "pap" and "chap" check a radio button; any other value
                // leaves both as they were.
                if (authenticationtype[WapListCB.SelectedIndex] == "pap")
                {
                    PAPRB.IsChecked = true;
                }
                else if (authenticationtype[WapListCB.SelectedIndex] == "chap")
                {
                    CHAPRB.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Deletes the selected profile with a nocharacteristic element under CM_CellularEntries.
        /// On success it re-queries, rebuilds the list with the first entry selected, and enables
        /// that entry while disabling the rest.
        /// </summary>
        private void DeleteTB_Click(object sender, RoutedEventArgs e)
        {
            if (mItems.Count != 0)
            {
                SetTB.IsEnabled = false;
                EditTB.IsEnabled = false;
                DeleteTB.IsEnabled = false;
                
                current_process = (int)processcodes.PROCESS_DELETE;
                IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("deleteapn.xml", FileMode.Create, isolatedStorage))
                {
                    System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                    settings.Indent = true;

                    using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, settings))
                    {
                        writer.WriteStartElement("wap-provisioningdoc");
                        writer.WriteStartElement("characteristic");
                        writer.WriteAttributeString("type", "CM_CellularEntries");
                        // The profile is addressed by its stored characteristic type, not by the
                        // APN name shown in the combo box.
                        writer.WriteStartElement("nocharacteristic");
                        writer.WriteAttributeString("type", profilenames[WapListCB.SelectedIndex]);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                }

                isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication();
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream("deleteapn.xml", FileMode.Open, isolatedStorage))
                using (StreamReader reader = new StreamReader(isoStream))
                {
                   

                    inputfilename = reader.ReadToEnd();
                }

                // The outcome is handled in the same way as in SaveBT_Click: refresh on success,
                // otherwise report and reset the form.
                result = GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.ChangeConfigXML(inputfilename);

                if (result == (int)errorcodes.CONFIG_E_NOERROR)
                {
                    GetProvInformation();
                }
                else
                {
                    Check_result_errorcodes(result);
                    CancelBT_Click(sender, e);
                    return;
                }

                // current_process is PROCESS_DELETE at this point, so the rebuild selects index 0.
                Update_UserCB();

                SetDisableAllapns();
            }
        }

        /// <summary>
        /// Enters add mode with an empty form. Authentication starts disabled because there is no
        /// user name yet, and the profile name is generated only when Save runs.
        /// </summary>
        private void AddTB_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            apnsetLB.IsEnabled = true;
            SetTB.IsEnabled = false;
            EditTB.IsEnabled = false;
            DeleteTB.IsEnabled = false;
           
            current_process = (int)processcodes.PROCESS_ADD;
            apnsetLB.IsEnabled = true;
            apnnameTB.Text = "";
            usernameTB.Text = "";
            passwordTB.Text = "";
            PAPRB.IsChecked = false;
            CHAPRB.IsChecked = false;
            AuthLB.IsEnabled = false;

        }

        /// <summary>
        /// Keeps the authentication choice consistent with the user name: clearing the name
        /// disables AuthLB and unchecks both radio buttons, so no stale PAP or CHAP choice is
        /// saved.
        /// </summary>
        private void usernameTB_LostFocus(object sender, RoutedEventArgs e)
        {
            if (usernameTB.Text == "")
            {
                AuthLB.IsEnabled = false;
                PAPRB.IsChecked = false;
                CHAPRB.IsChecked = false;
            }
            else
                AuthLB.IsEnabled = true;
        }
    }//GALRALIO_EM_SETWAP
}
