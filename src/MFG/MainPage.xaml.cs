/*
 * The MFG start page lists Factory Menu, OP Test and System Info from App.ViewModel, numbers the
 * visible entries each time it is shown, and navigates when an enabled entry is picked. Selection
 * is cleared on leaving, on a disabled pick and on a failed navigation, so the same entry can be
 * picked again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using FactoryMenu;

namespace MFG
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Values are list positions and must follow the order MainViewModel passes to
        /// MenuViewModel.
        /// </summary>
        enum StateMenuList
        {
            Factory_Menu, // 0
            OP_Test, // 1
            System_Info // 2
        }

        public MainPage()
        {
            InitializeComponent();
        }

        // Select Index None
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Without this, returning and tapping the same entry would not change the selection
            // and would raise no event.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (DataContext == null)
            {
                DataContext = App.ViewModel;
            }

            #region AUTO NUMBER LISTING
            // Hidden entries take the last visible number: visible, hidden, visible get "1.",
            // "1.", "2.".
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

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            // The resets to -1 below re-enter this handler; this return stops them.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                switch (this.MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.Factory_Menu:
                        // The index sent as selectedItem is always 0 in this case.
                        navResult = this.NavigationService.Navigate(new Uri(FactoryMenu.App.MainFolderName + "/MainPage.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ApplicationTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.OP_Test:
                        navResult = this.NavigationService.Navigate(new Uri("/OPTest_MainPage.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.System_Info:
                        navResult = this.NavigationService.Navigate(new Uri("/SystemInfo/SysInfoMain.xaml", UriKind.Relative));
                        break;
                }
            }
            else
            {
                this.MainListBox.SelectedIndex = -1;
            }

            if (!navResult)
            {
                this.MainListBox.SelectedIndex = -1;
            }
        }
    }
}
