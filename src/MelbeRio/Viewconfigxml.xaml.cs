/*
 * Shows the device configuration XML, queried through the COM bridge when the page loads, split by
 * characteristic type into up to ten text boxes. The bridge is initialized before the query on
 * every load, and the info text is hidden afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;

namespace MelbeRio
{
    public partial class GALRALIO_EM_VIEWPROV : PhoneApplicationPage
    {
        public GALRALIO_EM_VIEWPROV()
        {
            InitializeComponent();
            // Hooking Loaded here runs the query each time the page is loaded.
            this.Loaded += new RoutedEventHandler(EM_Other_Page_Loaded);
        }

        private void EM_Other_Page_Loaded(object sender, RoutedEventArgs e)
        {
            GALRALIO_EM_OTHER_COMBridge.Initialize();
            GetConfigXml();
            InfoTB.Visibility = Visibility.Collapsed;
        }

        private void GetConfigXml()
        {   
            string sprovxml;            
            GALRALIO_EM_OTHER_COMBridge.MfgTestInterface.QueryConfigXML(out sprovxml);
            
            // A line break after every > puts each tag end on its own line; the later searches
            // still match because they end with the > that now comes before the break.
            string xmldisplay = sprovxml.Replace(">", ">\r\n");
            // A | before each of six characteristic types marks a section start, so every
            // occurrence opens a new section: XML with one NAPDEF and one Registry block splits
            // into the leading text, the NAPDEF block and the Registry block, shown in TB0 to TB2.
            xmldisplay = xmldisplay.Replace("<characteristic type=\"CM_ProxyEntries\">", "|<characteristic type=\"CM_ProxyEntries\">");
            xmldisplay = xmldisplay.Replace("<characteristic type=\"CMPolicy\">", "|<characteristic type=\"CMPolicy\">");
            xmldisplay = xmldisplay.Replace("<characteristic type=\"NAPDEF\">", "|<characteristic type=\"NAPDEF\">");
            xmldisplay = xmldisplay.Replace("<characteristic type=\"PXLOGICAL\">", "|<characteristic type=\"PXLOGICAL\">");
            xmldisplay = xmldisplay.Replace("<characteristic type=\"Registry\">", "|<characteristic type=\"Registry\">");
            xmldisplay = xmldisplay.Replace("<characteristic type=\"SecurityPolicy\">", "|<characteristic type=\"SecurityPolicy\">");
            
            // A | already present in the XML also splits here; sections past the tenth are not
            // shown, and text boxes beyond the last section keep their earlier text.
            string[] SplitString = xmldisplay.Split('|');
            for (int i = 0; i < SplitString.Length; i++)
            {
                if (i == 0)
                {
                    TB0.Text = SplitString[0];
                }
                else if (i == 1)
                {
                    TB1.Text = SplitString[1];
                }
                else if (i == 2)
                {
                    TB2.Text = SplitString[2];
                }
                else if (i == 3)
                {
                    TB3.Text = SplitString[3];
                }
                else if (i == 4)
                {
                    TB4.Text = SplitString[4];
                }
                else if (i == 5)
                {
                    TB5.Text = SplitString[5];
                }
                else if (i == 6)
                {
                    TB6.Text = SplitString[6];
                }
                else if (i == 7)
                {
                    TB7.Text = SplitString[7];
                }
                else if (i == 8)
                {
                    TB8.Text = SplitString[8];
                }
                else if (i == 9)
                {
                    TB9.Text = SplitString[9];
                }

            }
        }

        private void BTN_GALRALIO_EM_OTHER_Close(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

    }
}
