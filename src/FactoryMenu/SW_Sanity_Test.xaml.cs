/*
 * Shows a numbered list of software sanity tests and opens the page for a chosen entry.
 * OnNavigatedTo takes the page title and list heading from the query string, binds the shared view
 * model and renumbers the entries. MainListBox_SelectionChanged navigates only for enabled entries
 * that have a target page, passing the index and heading along. In every other case it clears the
 * selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using System.Windows.Threading;

namespace FactoryMenu
{
    public partial class SW_Sanity_Test : PhoneApplicationPage
    {
        /// <summary>
        /// Values match MainListBox indexes, so this order must follow the order of the bound
        /// items.
        /// </summary>
        private enum StateMenuList
        {
            FPRI_Test = 0,
            SW_CRC_Check,
            E_Serial_NO,
            UA_String,
            Unlock_SIM
        };

        public SW_Sanity_Test()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing the selection on leaving lets the same entry be picked again on return.
            // Selecting the already selected item would not raise SelectionChanged.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName;
            if (this.NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                this.ApplicationTitle.Text = pageName;
            }

            string selectedItem;
            if (this.NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // selectedItem indexes the main page's item list, and int.Parse throws if it is
                // not a number.
                int index = int.Parse(selectedItem);
                this.ListTitle.Text = App._MainPageViewModel.Items[index].LabelName;
            }

            // Binds the shared view model only when no data context is set yet, keeping any
            // existing one.
            if (base.DataContext == null)
            {
                base.DataContext = App._SW_Sanity_Test_ViewModel;
            }

            // Hidden items take the number of the last visible item without advancing it. For
            // example, visible, hidden, visible gives "1.", "1.", "2.".
            int itemCount = 0;
            foreach (ItemViewModel item in this.MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    itemCount++;
                }
                item.LabelCount = itemCount.ToString() + ".";
            }
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            // Resetting SelectedIndex to -1 below raises this handler again, which then returns
            // here.
            if (this.MainListBox.SelectedIndex == -1)
            {
                return;
            }

            // Only items at the enabled opacity can be opened. Dimmed items just drop the
            // selection.
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                // SW_CRC_Check, UA_String and Unlock_SIM have no case, so navResult stays false
                // and the selection is cleared.
                switch (this.MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.FPRI_Test:
                        navResult = base.NavigationService.Navigate(new Uri(App.MainFolderName + "/3.SW Sanity Test/1.FPRI Test/FPRI.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.E_Serial_NO:
                        navResult = base.NavigationService.Navigate(new Uri(App.MainFolderName + "/3.SW Sanity Test/3.E Serial NO/E_Serial_NO.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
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
