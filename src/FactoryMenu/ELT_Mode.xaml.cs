/*
 * Shows the ELT mode menu with two entries, automatic and manual, and opens the chosen mode's
 * page. It passes the selected index and the list title in the query string. Arriving sets
 * App.bIdleReset to true, and the back key sets it to false again. Each visit renumbers the items
 * so the visible ones count 1, 2 and so on in list order.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;



using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class ELT_Mode : PhoneApplicationPage
    {
        /// <summary>
        /// Values are the ListBox indices of the items: Automatic_Mode is 0 and Manual_Mode is 1.
        /// </summary>
        enum StateMenuList
        {
            Automatic_Mode,
            Manual_Mode,

        }
        // Constructor
        public ELT_Mode()
        {
            InitializeComponent();


        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Set the ListBox to the unselected state
            MainListBox.SelectedIndex = -1;
        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            App.bIdleReset = true;
            String strTitleName;

            if (NavigationContext.QueryString.TryGetValue("pageName", out strTitleName))
            {
                ApplicationTitle.Text = strTitleName;
            }

            String selectedIndex;

            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedIndex))
            {
                int iIndex = int.Parse(selectedIndex);
                ListTitle.Text = App._MainPageViewModel.Items[iIndex].LabelName;
            }

            if (this.DataContext == null)
            {
                this.DataContext = App._ELT_Mode_ViewModel;
            }
            // Hidden items keep the number of the last visible item before them. For example,
            // visible, hidden, visible gives 1., 1., 2., and a hidden first item gets 0.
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

            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int nSelected = MainListBox.SelectedIndex;


                switch (nSelected)
                {
                    case (int)StateMenuList.Automatic_Mode:
                        // The target page gets this list's index and title as selectedItem and
                        // pageName, the same query keys this page reads on arrival.
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/1.Automatic Mode/Automatic_ELT_Mode.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Manual_Mode:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/Manual_ELT_Mode.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                }

            }
            else
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }

            // Covers both a failed navigation and an index outside the two cases.
            if (bRet == false)
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// The back navigation is not cancelled; only the idle flag set on arrival is cleared.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            App.bIdleReset = false;
        }


    }
}
