/*
 * Engineer-menu page with three actions chosen by list position: backlight dimming, a link to the
 * backlight level page, and continuous vibration. The toggle flags are static, so they outlive a
 * page instance; exit_process undoes whatever is still active, both on the Back key (then
 * navigating back) and when navigation leaves the app (staying on the page). The list selection is
 * cleared after each handled tap so the same item can be chosen again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Devices;
using System.Windows.Threading;

namespace FactoryMenu
{
    public partial class LED_Test : PhoneApplicationPage
    {
        /// <summary>
        /// Values match MainListBox indexes, so the items must stay in this order in the list.
        /// </summary>
        enum StateMenuList
        {
            Backlight_On_Off,
            BL_Level_Test,
            Vibrator_On_Off,

        }

        VibrateController mVib = VibrateController.Default;
        DispatcherTimer DisVibrateTimer = new DispatcherTimer();

        BacklightComIF mBacklight = BacklightComIF.Default;

        /// <summary>
        /// True while the backlight is held at the low level; flips on every Backlight_On_Off tap.
        /// </summary>
        static bool bBacklightState = false;
        /// <summary>
        /// Set by either backlight item; tells exit_process that the backlight must be restored.
        /// </summary>
        static bool bBacklightActive = false;

        /// <summary>
        /// True while vibration runs and DisVibrateTimer has OnTimedEvent attached.
        /// </summary>
        static bool bVibratoryState = false;

        public LED_Test()
        {
            InitializeComponent();

        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clears a selection left by a successful navigation, so the item fires again after
            // return.
            MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageTitle = "";
            if (this.NavigationContext.QueryString.TryGetValue("pageName", out pageTitle))
            {
                ApplicationTitle.Text = pageTitle;
            }


            string selectedItem = "";
            int selectedIndex;
            if (this.NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // int.Parse throws if the query value is not an integer; the value indexes the
                // parent page's view model items.
                selectedIndex = int.Parse(selectedItem);
                ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[selectedIndex].LabelName;
            }

            /* This is how to binding between Main.xaml.cs and Main.xaml */
            if (this.DataContext == null)
            {
                this.DataContext = App._LED_Test_ViewModel;
            }

            /*          Hidden Menu Index Generater        */
            //===============================================
            int cnt = 0;
            // Hidden items are not counted but still labelled, so they repeat the last visible
            // number: visible, hidden, visible gives "1.", "1.", "2.".
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    cnt += 1;
                }
                item.LabelCount = cnt.ToString() + ".";
            }
            //==============================================
        }


        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stays false except after a successful navigation; false makes the selection clear at
            // the end.
            bool bRetValue = false;

            // Clearing the selection raises this event again with index -1; this return ends that
            // second call.
            if (MainListBox.SelectedIndex == -1) return;

            // Only items at the enabled opacity act; others are just deselected.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                switch (MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.Backlight_On_Off:
                        bBacklightActive = true;

                        // A non-zero driver return counts as failure; the message is shown but the
                        // state flag still flips.
                        if (bBacklightState)
                        {
                            //Backlight is ON.
                            if (mBacklight.BacklightLevelDrv((int)(BacklightComIF.BACKLIGHT_LEVEL.Current)) != 0)
                            {
                                MessageBox.Show("[BTN_GALRALIO_EM_DV_LED_Backlight_Click]Backlight on Fail");
                            }

                            bBacklightState = false;
                        }
                        else
                        {
                            if (mBacklight.BacklightLevelDrv((int)(BacklightComIF.BACKLIGHT_LEVEL.Default1percent)) != 0)
                            {
                                MessageBox.Show("[BTN_GALRALIO_EM_DV_LED_Backlight_Click]Backlight Off Fail");
                            }

                            // Blacklight Off State
                            bBacklightState = true;
                        }
                        break;

                    case (int)StateMenuList.BL_Level_Test:
                        bBacklightActive = true;
                        // The current index and list title go along as query strings for the level
                        // page.
                        bRetValue = NavigationService.Navigate(new System.Uri(App.MainFolderName + @"/6.Engineer Menu/2.Device Test/2.LED Test/2.BL Level Test/BacklightLevel.xaml" + "?selectedItem=" + MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;

                    case (int)StateMenuList.Vibrator_On_Off:
                        if (bVibratoryState)
                        {
                            DisVibrateTimer.Stop();
                            // Detaching pairs with the += on start, so repeated toggles don't
                            // stack handlers.
                            DisVibrateTimer.Tick -= new EventHandler(OnTimedEvent);

                            mVib.Stop();
                            bVibratoryState = false;
                        }
                        else
                        {
                            // Each start lasts five seconds and the timer restarts it every five
                            // seconds, giving an unbroken buzz until the item is tapped again.
                            mVib.Start(TimeSpan.FromSeconds(5));
                            bVibratoryState = true;
                            DisVibrateTimer.Tick += new EventHandler(OnTimedEvent);
                            DisVibrateTimer.Interval = TimeSpan.FromSeconds(5);
                            DisVibrateTimer.Start();
                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                MainListBox.SelectedIndex = -1;
            }

            if (bRetValue == false)
            {
                MainListBox.SelectedIndex = -1;
            }
        }

        private void OnTimedEvent(object source, EventArgs e)
        {
            mVib.Start(TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Restores the backlight to its current level and sets ambient light control to OPEN, then
        /// stops vibration; only the parts whose flags are set are touched.
        /// </summary>
        private void exit_process(bool exit_type)   // exit_type False != exit,   True == exit
        {
            if (bBacklightActive)
            {
                if (mBacklight.BacklightLevelDrv((int)(BacklightComIF.BACKLIGHT_LEVEL.Current)) != 0)
                {
                    MessageBox.Show("[BTN_GALRALIO_EM_DV_LED_Backlight_Click]Backlight on Fail");
                }

                mBacklight.ALCControl((int)AmbientLightControlMode.OPEN);
                bBacklightActive = false;
                bBacklightState = false;
            }

            if (bVibratoryState)
            {
                DisVibrateTimer.Stop();
                DisVibrateTimer.Tick -= new EventHandler(OnTimedEvent);

                mVib.Stop();
                bVibratoryState = false;
            }

            // Only the Back key path navigates; the leave-the-app path passes false.
            if (exit_type) NavigationService.GoBack();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;   // exit_process goes back itself
            exit_process(true);
        }


        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Cleanup runs only for a navigation to an external address; moving to the level page
            // inside the app keeps the backlight state.
            if (e.Uri.ToString().Contains("app://external/"))
            {
                exit_process(false);
            }
        }
    }
}
