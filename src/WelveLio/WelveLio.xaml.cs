/*
 * A page that shows parsed modem data: it starts the modem reader on arrival and stops it on
 * leaving, and keeps the module picked in ModuleList in m_nCurModule. Each block from the modem
 * goes to the parser, and the text changes only when GetStringInfo returns 1; otherwise the
 * previous text stays.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace WelveLio
{
    public partial class WelveLio : PhoneApplicationPage
    {
        public int m_nCurModule;
        WelveLio_ParseString m_Parse;
        ModemEngineeringMode m_Modem;

        // Constructor
        public WelveLio()
        {
            InitializeComponent();
            m_Parse = new WelveLio_ParseString(this);
            m_Modem = new ModemEngineeringMode(OnModemData);
            // m_nCurModule is still 0 here, so the first module is selected at start.
            ModuleList.SelectedIndex = m_nCurModule;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            m_Modem.Start();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            m_Modem.Stop();
        }

        private void ModuleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_nCurModule = ModuleList.SelectedIndex;
        }

        // A block from the modem: shown when it is the current module's
        private void OnModemData(WelveLio_ParseString.DataInfo info)
        {
            m_Parse.m_DataInfo = info;
            if (m_Parse.GetStringInfo() == 1)
            {
                InfoText.Text = m_Parse.m_strResult;
            }
        }
    }
}
