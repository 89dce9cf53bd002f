/*
 * A page that lists two folder-tester modes, automatic and manual, and opens the matching page
 * when an entry is tapped. On arrival it takes its title and heading from the query string, binds
 * App._Folder_Tester_ViewModel once, and numbers the visible list entries. The heading is the
 * LabelName of the main-page item at the passed index. The selection is reset to -1 whenever the
 * page is left or a tap does not navigate, so the same entry can be tapped again.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Folder_Tester : PhoneApplicationPage
    {
        public Folder_Tester()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clears the selection on leaving, so tapping the same entry after coming back raises
            // SelectionChanged again.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                this.ApplicationTitle.Text = pageName;
            }

            string selectedItem = "";
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // int.Parse throws on a non-numeric value, and the parsed index must lie within
                // App._MainPageViewModel.Items.
                int itemselectedIndex = int.Parse(selectedItem);
                ListTitle.Text = App._MainPageViewModel.Items[itemselectedIndex].LabelName;
            }

            // The page is bound only once; later visits keep the DataContext it already has.
            if (this.DataContext == null)
            {
                this.DataContext = App._Folder_Tester_ViewModel;
            }

            // Visible entries get consecutive numbers and a hidden entry repeats the last number,
            // e.g. visible, hidden, visible gives 1., 1., 2., and a leading hidden entry gets 0.
            int labelcount = 0;
            foreach (ItemViewModel item_new in MainListBox.Items)
            {
                // count visible items only
                if (item_new.LabelVisibility == Visibility.Visible)
                {
                    labelcount++;
                }
                item_new.LabelCount = labelcount.ToString() + ".";
            }
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool PageIsnavigated = false;
            // Setting SelectedIndex to -1 elsewhere in this class re-enters this handler;
            // returning here ends that pass.
            if (this.MainListBox.SelectedIndex == -1)
            {
                return;
            }

            // navigate only when the selected item is enabled
            if (((ItemViewModel)(MainListBox.SelectedItem)).LabelOpacity == FactoryMenu.ItemViewModel.dbEnabledOpacity)
            {
                int index = this.MainListBox.SelectedIndex;
                // The list position is matched against StateMenuList, so entry 0 is automatic and
                // entry 1 is manual; other positions do not navigate.
                switch (index)
                {
                    case (int)StateMenuList.Automatic_Mode:
                        // The selected index and the heading are passed to the next page in the
                        // query string.
                        PageIsnavigated = NavigationService.Navigate(new Uri(FactoryMenu.App.MainFolderName + "/7.Folder Tester/Automatic_Folder_Tester.xaml?" + "selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Manual_Mode:
                        PageIsnavigated = NavigationService.Navigate(new Uri(FactoryMenu.App.MainFolderName + "/7.Folder Tester/2.Manual/Manual_Folder_Tester.xaml?" + "selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                this.MainListBox.SelectedIndex = -1;
            }

            // Resets the selection when no navigation happened, as with a disabled entry, an
            // unknown position or Navigate returning false.
            if (!PageIsnavigated)
            {
                this.MainListBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The values 0 and 1 must follow the order of the list entries.
        /// </summary>
        private enum StateMenuList
        {
            Automatic_Mode,
            Manual_Mode
        }
    }
}
