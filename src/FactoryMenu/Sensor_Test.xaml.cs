/*
 * Shows the sensor-test submenu and opens the matching test page when an enabled item is tapped.
 * OnNavigatedTo sets the titles from the query string, binds the shared sensor view model once and
 * numbers the visible items. The selection handler maps the tapped index to a page URI and passes
 * the index and list title along, plus FactoryMenu=1 for GPS. The selection is kept only while a
 * navigation is under way and is cleared when the page is left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class Sensor_Test : PhoneApplicationPage
    {
        // Constructor
        public Sensor_Test()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invoked immediately before the Page is unloaded and is no longer the current source of a parent frame.
        /// </summary>
        /// <param name="e">
        /// An EventArgs that contains the event data.
        /// </param>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // Clears the selection so returning to the page shows nothing highlighted and the same
            // item can be tapped again.
            MainListBox.SelectedIndex = -1;
        }

        /// <summary>
        /// Invoked when the Page becomes the current source of a parent frame.
        /// </summary>
        /// <param name="e">
        /// An EventArgs that contains the event data.
        /// </param>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageTitle = "";
            if (this.NavigationContext.QueryString.TryGetValue("pageName", out pageTitle))
            {
                this.ApplicationTitle.Text = pageTitle;
            }
            string SelectedItem = "";
            int nSelectedItem;
            if (this.NavigationContext.QueryString.TryGetValue("selectedItem", out SelectedItem))
            {
                // int.Parse throws on a non-numeric value, and the index must be valid for
                // Device_Test_Engineer's Items.
                nSelectedItem = int.Parse(SelectedItem);
                ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[nSelectedItem].LabelName;
            }

            // Assigned only on the first visit, so later visits keep the same bound view model.
            if (this.DataContext == null)
            {
                this.DataContext = App._Sensor_Test_ViewModel;
            }

            int nAvailableMenuCount = 0;

            // Each item gets the count of visible items so far, so hidden items share the number
            // of the last visible one.
            foreach (ItemViewModel iItems in this.MainListBox.Items)
            {
                if (iItems.LabelVisibility == Visibility.Visible)
                {
                    nAvailableMenuCount++;
                }

                iItems.LabelCount = nAvailableMenuCount.ToString() + ".";

            }
        }

        /// <summary>
        /// Members follow MainListBox order; the switch relies on that to map SelectedIndex to a
        /// page.
        /// </summary>
        private enum StateMenuList
        {
            ALS_Proximity,
            Accelerometer,
            Compass,
            GPS_Test
        };

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bFlag = false;

            if (MainListBox.SelectedIndex == -1)
            {
                return;
            }

            // Items not at the enabled opacity are treated as disabled and only deselected.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int nState = MainListBox.SelectedIndex;

                switch (nState)
                {
                    case (int)StateMenuList.ALS_Proximity:
                        // Navigate's result becomes bFlag; the query carries this index and the
                        // list title for the next page's headers.
                        bFlag = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/6.Sensor Test/ALSPROXISensor.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.Accelerometer:
                        bFlag = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/6.Sensor Test/Accelerometer.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.Compass:
                        bFlag = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/6.Sensor Test/CompassSensor.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.GPS_Test:
                        // GPS_Test is the only target that also receives FactoryMenu=1.
                        bFlag = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/GPS_Test.xaml?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text + "&FactoryMenu=1", UriKind.Relative));
                        break;
                }
            }
            else
            {
                MainListBox.SelectedIndex = -1;
            }

            // Deselects when navigation was refused or the index matched no case, so the item can
            // be tapped again.
            if (bFlag == false)
            {
                MainListBox.SelectedIndex = -1;
            }
        }
    }
}
