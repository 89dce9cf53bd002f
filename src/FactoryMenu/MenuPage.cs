/*
 * Base class for the menu pages: a subclass passes getters for its parent's and its own view
 * model, plus one page path per list item. On arrival the page titles itself from the query
 * string, binds the list and numbers the visible items. Tapping an enabled item navigates to the
 * matching path, and the selection is cleared if it cannot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    /// <summary>
    /// A menu page as Engineer_Menu is one: title from pageName, list title from the parent's
    /// Items[selectedItem], the list from its view model, numbered; each item opens its page
    /// with ?selectedItem=N&amp;pageName=ListTitle.
    /// </summary>
    public class MenuPage : PhoneApplicationPage
    {
        private readonly Func<MenuViewModel> parentViewModel;
        private readonly Func<MenuViewModel> viewModel;
        /// <summary>
        /// Entry i must be the page for the view model's Items[i]; a selection past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        private readonly string[] itemPages;

        protected MenuPage(Func<MenuViewModel> parentViewModel, Func<MenuViewModel> viewModel, params string[] itemPages)
        {
            this.parentViewModel = parentViewModel;
            this.viewModel = viewModel;
            this.itemPages = itemPages;
        }

        private TextBlock ApplicationTitle { get { return (TextBlock)FindName("ApplicationTitle"); } }
        private TextBlock ListTitle { get { return (TextBlock)FindName("ListTitle"); } }
        private ListBox MainListBox { get { return (ListBox)FindName("MainListBox"); } }

        // Select Index None
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing the selection lets the same item be tapped again after coming back.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            string strItemPosition = "";

            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }

            if (NavigationContext.QueryString.TryGetValue("selectedItem", out strItemPosition))
            {
                // int.Parse throws on a non-numeric value, and the index must lie inside the
                // parent's Items.
                int itemPositon = int.Parse(strItemPosition);
                ListTitle.Text = parentViewModel().Items[itemPositon].LabelName;
            }

            // Bound only once, so the view model the getter returns on the first visit stays the
            // page's data.
            if (DataContext == null)
            {
                DataContext = viewModel();
            }

            #region AUTO NUMBER LISTING
            int itemCount = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    itemCount++;
                }
                // Hidden items still get a label, the count of visible items so far: the sequence
                // visible, hidden, visible gives "1.", "1.", "2.".
                item.LabelCount = itemCount.ToString() + ".";
            }
            #endregion
        }

        protected void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            // Setting SelectedIndex to -1 below raises this handler again, and this return ends
            // that second call.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            // Panel Enable
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                string page = itemPages[this.MainListBox.SelectedIndex];
                // For example, USB_Switching.xaml at index 0 with list title "Port Setting"
                // becomes App.MainFolderName + "/6.Engineer Menu/3.Port
                // Setting/USB_Switching.xaml?selectedItem=0&pageName=Port Setting".
                navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + page + (page.Contains("?") ? "&" : "?") + "selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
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
