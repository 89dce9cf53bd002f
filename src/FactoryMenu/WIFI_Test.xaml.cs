/*
 * Shows the Wi-Fi test menu of the engineer section and opens one of eight test pages. Each page
 * gets the selected index and the list title as selectedItem and pageName. The list title is
 * looked up in the engineer device test view model, so arriving with a numeric selectedItem
 * assumes that list's item order. Visible items are renumbered on every arrival. A tap navigates
 * only when the item has the enabled opacity; otherwise the selection is cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;




namespace FactoryMenu
{
    public partial class WIFI_Test : PhoneApplicationPage
    {
        /// <summary>
        /// Values 0 to 7 are the ListBox indices, so the view model's item order must match this
        /// order, with Net_Info first and Saved_Net last.
        /// </summary>
        enum StateMenuList
        {
            Net_Info,
            FTM_Test,
            TxRx_Test,
            WMM_PS_Test,
            Chariot,
            OtaSettings,
            Avail_Net,
            Saved_Net,


        }
        // Constructor
        public WIFI_Test()
        {
            InitializeComponent();


        }
        /// <summary>
        /// Clearing the selection on leaving lets the same entry raise SelectionChanged again when
        /// the user returns.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Set the ListBox to the unselected state
            MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            String strTitleName;

            if (NavigationContext.QueryString.TryGetValue("pageName", out strTitleName))
            {
                ApplicationTitle.Text = strTitleName;
            }

            String selectedIndex;

            // Unlike the other menu pages, the index is looked up in
            // App._Device_Test_Engineer_ViewModel. A non-numeric value makes int.Parse throw.
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedIndex))
            {
                int iIndex = int.Parse(selectedIndex);
                ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[iIndex].LabelName;
            }

            // Set on the first visit only, so the same view model stays bound afterwards.
            if (this.DataContext == null)
            {
                this.DataContext = App._WIFI_Test_ViewModel;
            }
            // Every item gets a label, but only visible items advance the count, so visible,
            // hidden, visible gives 1., 1., 2.
            int iListCount = 0;
            foreach (ItemViewModel itemobj in MainListBox.Items)
            {
                if (itemobj.LabelVisibility == Visibility.Visible)
                {
                    iListCount++;
                }
                itemobj.LabelCount = iListCount + ".";
            }
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bRet = false;
            // If selected index is -1 (no selection) do nothing
            if (MainListBox.SelectedIndex == -1)
                return;
            // Items at any other opacity are treated as disabled and never navigate.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int nSelected = MainListBox.SelectedIndex;

                // Each case builds a path under the engineer menu's Wi-Fi folder; for example,
                // index 2 opens 3.TxRx_Test/TxRxTest.xaml with selectedItem=2.
                switch (nSelected)
                {
                    case (int)StateMenuList.Net_Info:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/1.Net_Info/NetInfo.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.FTM_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/2.FTM_Test/FTMTest.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.TxRx_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/3.TxRx_Test/TxRxTest.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.WMM_PS_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/4.WMM_PS_Test/WMMPSTest.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Chariot:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/5.Chariot/Chariot.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.OtaSettings:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/6.OtaSettings/OtaSettings.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Avail_Net:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/7.Avail_Net/AvailNet.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Saved_Net:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/8.Saved_Net/SavedNet.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                }

            }
            else
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }

            // bRet is false when navigation fails, when no case matches, or after a disabled tap.
            // The selection is then reset so the same item can be chosen again.
            if (bRet == false)
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }
        }


    }
}
