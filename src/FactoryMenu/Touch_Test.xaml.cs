/*
 * A phone page that lists the touch tests and opens the one picked. On arrival it takes its title
 * and list header from the query string, binds App._Touch_Test_ViewModel when no DataContext is
 * set yet, and numbers the visible items. Choosing an enabled item opens the grid test or the
 * touch key test page, passing the list index and the header. A dimmed item, an unknown index or a
 * navigation that does not start clears the selection, so the same item can be picked again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Touch_Test : PhoneApplicationPage
    {
        public Touch_Test()
        {
            InitializeComponent();
        }

        private enum StateMenuList
        {
            Grid_Test = 0,
            Touch_Key_Test = 1
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing the selection on leaving lets the same item raise SelectionChanged again
            // when the page is shown once more.
            MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }

            string selectedItem = "";
            int intSelectedItem;
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // The index picks the entry of the engineer device-test list whose label becomes
                // this page's header.
                intSelectedItem = int.Parse(selectedItem);
                ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[intSelectedItem].LabelName;
            }

            if (this.DataContext == null)
            {
                this.DataContext = App._Touch_Test_ViewModel;
            }

            // Only visible items advance the count, yet every item gets a label: visible, hidden,
            // visible gives "1.", "1.", "2.".
            int i = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == System.Windows.Visibility.Visible)
                {
                    i++;
                }
                item.LabelCount = i.ToString() + ".";
            }
            
        }

        // When a selection is made, navigate to the detail screen.
        private void MainListBox_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            bool main_state = false;
            // Setting SelectedIndex to -1 below raises this handler again; returning here ends
            // that second pass.
            if (MainListBox.SelectedIndex == -1) return;

            // Only an item at the enabled opacity navigates; any other opacity counts as disabled.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int tmpEnum = MainListBox.SelectedIndex;

                switch (tmpEnum)
                {
                    case (int)StateMenuList.Grid_Test:
                        main_state = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/10.Touch Test/1.Grid Test/TouchTestRectangle.xaml" + "?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Touch_Key_Test:
                        main_state = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/10.Touch Test/2.Touch Key Test/TouchKeyTest.xaml" + "?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                MainListBox.SelectedIndex = -1;
            }

            // main_state is true only when Navigate started, so a failed navigation or the default
            // case leaves the list unselected.
            if (main_state == false) MainListBox.SelectedIndex = -1;
        }
    }
}
