/*
 * Lists the manual ELT tests and opens the page for the one tapped. On arrival it takes the page
 * title and the parent list index from the query string, binds the shared manual ELT view model
 * once, and numbers the list items. A selection opens one of five test pages by list position and
 * passes that index and the list title on. The selection is cleared whenever it leads nowhere and
 * whenever the page is left, so the same item can be tapped again.
 */
#pragma warning disable 1591

namespace FactoryMenu
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;
    using System.Windows.Controls.Primitives;

    public partial class Manual_ELT_Mode : PhoneApplicationPage
    {
        #region Private Members

        /// <summary>
        /// The members follow list order: each member's number is the MainListBox index it handles
        /// in MainListBox_SelectionChanged.
        /// </summary>
        private enum StateMenuList
        {
            LCD_Backlight,
            Ringtone,
            Vibrator,
            Camera,
            Audio_Loopback
        }

        #endregion

        # region Constructor
        public Manual_ELT_Mode()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing the selection on leaving lets the same item be chosen again on return.
            this.MainListBox.SelectedIndex = -1;
        }
        # endregion

        # region Overrides

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            App.bIdleReset = true;

            string pageName = "";

            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                this.ApplicationTitle.Text = pageName;
            }

            string selectedItem = "";

            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                int index;
                // selectedItem indexes App._ELT_Mode_ViewModel.Items, the parent list, to get this
                // page's heading; a non-numeric value makes Int32.Parse throw.
                index = Int32.Parse(selectedItem);
                this.ListTitle.Text = App._ELT_Mode_ViewModel.Items[index].LabelName;
            }
            // The shared view model is assigned only when no DataContext is set yet, so returning
            // to the page keeps the same binding.
            if (this.DataContext == null)
            {
                this.DataContext = App._Manual_ELT_Mode_ViewModel;
            }

            //Display Update
            
            int j = 0;
            // Only visible items advance the count, and a hidden item repeats the previous number:
            // visible, hidden, visible gives 1., 1., 2., and a hidden first item gets 0.
            foreach (ItemViewModel item in this.MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    j++;
                }
                item.LabelCount = j.ToString() + ".";
            }
            
        }
        # endregion

        #region Delegates
        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bRet = false;

            // Setting SelectedIndex to -1 below raises this event again, and this check ends that
            // second call.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            // Only items shown at the enabled opacity open a page; any other item is just
            // deselected.
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int currentIndex = this.MainListBox.SelectedIndex;
                switch (currentIndex)
                {
                    case (int)StateMenuList.LCD_Backlight:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT1_LCD.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Ringtone:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT2_Ringtone.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Vibrator:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT3_Vibrator.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Camera:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT4_CameraPreview.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Audio_Loopback:
                        bRet = NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT5_AudioLoopback.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.Relative));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                this.MainListBox.SelectedIndex = -1;
            }

            // bRet stays false when no case matched or Navigate returned false, and the selection
            // is cleared in that case too.
            if (bRet == false)
            {
                this.MainListBox.SelectedIndex = -1;
            }
        }
        #endregion

    }
}

#pragma warning restore 1591
