/*
 * Lists the device tests and opens the page for the chosen one, taking the items from a shared
 * view model and the titles from the query string. Each StateMenuList value is the ListBox index
 * of its item, so the enum order must match the order of the view model's items. A tap navigates
 * only when the item shows the enabled opacity; otherwise, or when navigation fails, the selection
 * is cleared. The constructor calls AllKeys(true) and Exit reverses it with AllKeys(false) before
 * going back. The exit button keeps the focus so the Escape key reaches its KeyDown handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Device_Test : PhoneApplicationPage
    {
        /// <summary>
        /// Values are list positions 0 to 11, from Auto_All_Test at 0 to Loopback_Test at 11.
        /// </summary>
        enum StateMenuList
        {
            Auto_All_Test,
            Auto_All_Test_Result,
            Key_Press_Test,
            RGB_Display,
            Sound_Test,
            Vibrator_Test,    
            GPS_Test,
            Touch_Test,
            Camera_Test,
            Video_Test,
            Accelerometer_Test,
            Loopback_Test,
     
        }
        private Keybd_event myKeybd_event = Keybd_event.Default;
        // Constructor
        public Device_Test()
        {
            // Paired with AllKeys(false) in Exit, the only place in this page that calls it.
            myKeybd_event.AllKeys(true);
            InitializeComponent();

        }
        /// <summary>
        /// Clearing the selection lets the same item be chosen again on return, since
        /// SelectionChanged fires only when the index changes.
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

            // When pageName is present, it becomes the application title.
            if (NavigationContext.QueryString.TryGetValue("pageName", out strTitleName))
            {
                ApplicationTitle.Text = strTitleName;
            }

            String selectedIndex;

            // selectedItem must be a decimal index into the main page's items, or int.Parse or the
            // indexer throws. That item's label becomes the list title.
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedIndex))
            {
                int iIndex = int.Parse(selectedIndex);
                ListTitle.Text = App._MainPageViewModel.Items[iIndex].LabelName;
            }


            // Assigned only on the first visit, so later visits to this instance keep the same
            // bound view model.
            if (this.DataContext == null)
            {
                this.DataContext = App._Device_Test_ViewModel;
            }

        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bRet = false;
            // If selected index is -1 (no selection) do nothing
            if (MainListBox.SelectedIndex == -1)
                return;
            // Items at any other opacity count as disabled: the tap is ignored and the highlight
            // removed.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                // Navigate to the new page
                switch (MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.Auto_All_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Auto All Test/Auto_All_Test.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Auto_All_Test_Result:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Auto All Test Result/Auto_All_Test_Result.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Key_Press_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Key Press Test/KeyPage_QTest.xaml", UriKind.Relative));
                        break;
                    // The RGB test page sits under the engineer menu folder and is opened with
                    // Allkey=True.
                    case (int)StateMenuList.RGB_Display:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/1.LCD Test/LCDRGBAuto.xaml?Allkey=True", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Sound_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Sound Test/MP3Test.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Vibrator_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Vibrator Test/MotorTest.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.GPS_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/GPS Test/GPSTest.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Touch_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Touch Test/SingleTouchTest.xaml", UriKind.Relative));
                        break;
                    // Camera_Test (index 8) and Video_Test (index 9) open the same page, told
                    // apart by cameraMode=photo or cameraMode=video.
                    case (int)StateMenuList.Camera_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Camera Test/CameraQtest.xaml?cameraMode=photo", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Video_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Camera Test/CameraQtest.xaml?cameraMode=video", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Accelerometer_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Accelerometer Test/AccelerometerTest.xaml", UriKind.Relative));
                        break;
                    case (int)StateMenuList.Loopback_Test:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Loopback Test/DeviceTest_DSP.xaml", UriKind.Relative));
                        break;
                }
            }
            else
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }
            // bRet stays false when Navigate fails or no case matches. Clearing the selection lets
            // the item be tapped again.
            if (bRet == false)
            {
                // Set the ListBox to the unselected state
                MainListBox.SelectedIndex = -1;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The exit button takes the focus on load so its KeyDown handler receives key presses.
            btnExit.Focus();
        }

        /// <summary>
        /// Focus is taken back whenever the button loses it.
        /// </summary>
        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
        }

        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the platform Escape key code leaves the page; other keys are ignored.
            if (e.PlatformKeyCode == (int)KeyCode.VK_ESCAPE)
            {
                Exit();
            }
        }

        private void Exit()
        {
            // Undoes the constructor's AllKeys(true) and clears App.bIdleReset before returning to
            // the previous page.
            myKeybd_event.AllKeys(false);
            App.bIdleReset = false;
            NavigationService.GoBack();
        }

    }
}
