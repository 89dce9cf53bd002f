using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class Device_Test_Engineer : PhoneApplicationPage
    {
        public Device_Test_Engineer()
        {
            InitializeComponent();
        }

        // Select Index None
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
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
                int itemPositon = int.Parse(strItemPosition);
                ListTitle.Text = App._Engineer_Menu_ViewModel.Items[itemPositon].LabelName;
            }

            // Set the data context of the listbox control to the sample data
            if (DataContext == null)
            {
                DataContext = App._Device_Test_Engineer_ViewModel;
            }

            #region AUTO NUMBER LISTING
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

        enum StateMenuList
        {
            LCD_Test, // 0
            LED_Test, // 1
            Camera_Test, // 2
            Sound_Test, // 3
            Key_Test, // 4
            Sensor_Test, // 5
            DSP_Loopback_Test, // 6
            WIFI_Test, // 7
            Touch_Test // 8
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            if (this.MainListBox.SelectedIndex == -1)
                return;

            // Panel Enable
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int nMainStateMenu = (int)this.MainListBox.SelectedIndex;
                switch (nMainStateMenu)
                {
                    case (int)StateMenuList.LCD_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/1.LCD Test/LCD_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.LED_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/2.LED Test/LED_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Camera_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/3.Camera Test/CameraDevice.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Sound_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/4.Sound Test/Sound_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Key_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/5.Key Test/KeyPage2.xaml?KeyTestMode=KeyTestAll&selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Sensor_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/6.Sensor Test/Sensor_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.DSP_Loopback_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/4.Sound Test/DSP_Loopback_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.WIFI_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/8.WIFI Test/WIFI_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Touch_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/10.Touch Test/Touch_Test.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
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
