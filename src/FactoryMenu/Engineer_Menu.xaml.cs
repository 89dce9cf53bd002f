/*
 * Serves the engineer menu, a list of sub-menus that each open on tapping an enabled row. On
 * arrival it sets its title and heading from the query string, binds the menu view model once and
 * numbers the visible rows. A tap navigates to the sub-page and passes the row index and this
 * list's heading, which the sub-page shows as its own title. The selection is cleared if the row
 * is disabled or navigation does not start.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Engineer_Menu : PhoneApplicationPage
    {
        public Engineer_Menu()
        {
            InitializeComponent();
        }


        // Select Index None
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing on leave lets the same row be tapped again on return, since reselecting a
            // selected row raises no SelectionChanged.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            string strItemPosition = "";

            // Retrieve the page name param from query string
            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }

            // Retrieve the selectedItem param from query string
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out strItemPosition))
            {
                // The index picks the heading from the main page list, so it must be a valid row
                // of App._MainPageViewModel; int.Parse throws on text that is not a number.
                int itemPositon = int.Parse(strItemPosition);
                ListTitle.Text = App._MainPageViewModel.Items[itemPositon].LabelName;
            }


            // Set the data context of the listbox control to the sample data
            if (DataContext == null)
            {
                // Bound only while empty, so a revisited page keeps its context.
                DataContext = App._Engineer_Menu_ViewModel;
            }

            #region AUTO NUMBER LISTING
            // Numbers shown rows from 1; a hidden row repeats the last number, or gets "0." before
            // the first shown row.
            int itemCount = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    itemCount++;
                }
                item.LabelCount = itemCount.ToString() + ".";
            }
            #endregion
        }

        /// <summary>
        /// Values equal row positions in the engineer menu list, and the switch compares
        /// SelectedIndex with them, so reordering the rows needs the same reordering here.
        /// </summary>
        enum StateMenuList
        {
            Version_Info, // 0
            Device_Test, // 1
            Port_Setting, // 2
            Modem_Setting, // 3
            Call_Test, // 4
            Other_Setting, // 5
            PVK_Setting, // 6
            DM_Account, // 7
            ERS_Settings, // 8
            RTC_Setting // 9
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            // Guards against the re-entry caused by setting SelectedIndex to -1 further down.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            // Panel Enable
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                // Reached only for rows whose opacity equals dbEnabledOpacity; a disabled row goes
                // to the else branch and is deselected.
                int nMainStateMenu = this.MainListBox.SelectedIndex;
                switch (nMainStateMenu)
                {
                    case (int)StateMenuList.Version_Info:
                        // Every target gets selectedItem and pageName; for example, row 0 under
                        // heading H yields Version_Info.xaml?selectedItem=0&pageName=H below
                        // App.MainFolderName.
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/1.Version Info/Version_Info.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Device_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/Device_Test_Engineer.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Port_Setting:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/3.Port Setting/Port_Setting.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Modem_Setting:
                        // The text in ListTitle becomes the title shown by the sub-page, as
                        // Band_Setting does with its pageName value.
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/4.Modem Setting/Modem_Setting.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Call_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/5.Call Test/Call_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Other_Setting:
                        // This row opens GALRALIO_EM_OTHER.xaml, not a page named after the row.
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/6.Other Setting/GALRALIO_EM_OTHER.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.PVK_Setting:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/7.PVK Setting/PVK_Setting.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.DM_Account:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/8.DM Account/DM_Account.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.ERS_Settings:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/9.ERS Settings/Settings.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.RTC_Setting:
                        // The folder prefixes run 1 to 10 in row order, but only the enum value
                        // decides which case runs.
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/10.RTC Setting/RTC_Setting.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                }
            }
            else
            {
                this.MainListBox.SelectedIndex = -1;
            }

            // Navigate returns false when navigation does not start, and disabled rows leave
            // navResult false; either way the selection is cleared here, while a started
            // navigation leaves it for OnNavigatedFrom.
            if (!navResult)
            {
                this.MainListBox.SelectedIndex = -1;
            }
        }
    }
}
