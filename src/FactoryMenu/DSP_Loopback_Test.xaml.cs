/*
 * Drives a factory page that starts and stops DSP audio loopback through the shared SoundComm
 * instance. Tapping an enabled list item calls DSPLoopback with a value chosen by the item's
 * position, and the selection is then cleared so any item can be tapped again. Leaving the page,
 * by navigation or the Back key, calls DSPLoopback(0), the value this page uses to stop loopback.
 * The Back key also routes sound to the mono speakerphone device first. Failures are shown in
 * message boxes, not thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class DSP_Loopback_Test : PhoneApplicationPage
    {
        // Constructor
        public DSP_Loopback_Test()
        {
            InitializeComponent();
            // Uses the shared default instance, so loopback state set here outlasts this page
            // unless one of the stop calls below runs.
            cSoundComm = SoundComm.Default;
            // Pressing Back runs this handler and then, because the press is not cancelled,
            // OnNavigatedFrom as well, so DSPLoopback(0) is called twice on that path.
            BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(DSP_Loopback_Test_BackKeyPress);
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
            
            // Clears the highlight for the next visit; assigning -1 re-enters
            // MainListBox_SelectionChanged, which returns at once.
            MainListBox.SelectedIndex = -1;

            if (!cSoundComm.DSPLoopback(0))
            {
                MessageBox.Show("Stop DSPLoopback() failed", "Error", MessageBoxButton.OK);
            }
        }

        private SoundComm cSoundComm;
        private int nSoundPath = 2;
        private void setSpeaker()
        {
            // Overwrites the stored path with the mono speakerphone device before applying it; a
            // false result from SetSoundDevice is reported, not retried.
            nSoundPath = (int)DeviceType.DT_SPKR_PHONE_MONO;
            if (!cSoundComm.SetSoundDevice(nSoundPath))
            {
                MessageBox.Show("setSpeaker() failed", "Error", MessageBoxButton.OK);
            }
        }

        void DSP_Loopback_Test_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            setSpeaker();

            if (!cSoundComm.DSPLoopback(0))
            {
                MessageBox.Show("Stop DSPLoopback() failed", "Error", MessageBoxButton.OK);
            }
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
            // If pageName is absent, TryGetValue leaves pageTitle null, so neither parent-menu
            // comparison below matches and ListTitle keeps its XAML text.
            if (this.NavigationContext.QueryString.TryGetValue("pageName", out pageTitle))
            {
                this.ApplicationTitle.Text = pageTitle;
            }
            string SelectedItem = "";
            int nSelectedItem;
            if (this.NavigationContext.QueryString.TryGetValue("selectedItem", out SelectedItem))
            {
                // int.Parse throws on a non-numeric selectedItem, and an index outside the chosen
                // view model's Items throws as well.
                nSelectedItem = int.Parse(SelectedItem);

                // The list title comes from whichever parent menu opened this page, recognised by
                // matching pageTitle against a known label from each menu.
                if (pageTitle == App._Engineer_Menu_ViewModel.Items[1].LabelName)
                {
                    ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[nSelectedItem].LabelName;
                }
                else if (pageTitle == App._Device_Test_Engineer_ViewModel.Items[3].LabelName)
                {
                    ListTitle.Text = App._Sound_Test_ViewModel.Items[nSelectedItem].LabelName;
                }
            }

            if (this.DataContext == null)
            {
                // Assigned only once, so the page keeps the same view model across repeat visits.
                this.DataContext = App._DSP_Loopback_Test_ViewModel;
            }

            int nAvailableMenuCount = 0;

            // Numbers items by counting visible ones: a hidden item repeats the previous number,
            // e.g. visible, hidden, visible gives "1.", "1.", "2.".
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
        /// Member order must match the item order in MainListBox, because the switch compares these
        /// values against SelectedIndex.
        /// </summary>
        private enum StateMenuList
        {
            Speaker_Loopback,
            Headset_Loopback,
            Handset_Loopback,
            Stop_Loopback
        };
        
        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bFlag = false;

            // Clearing the selection below raises this event again with index -1; this return ends
            // that nested call.
            if (MainListBox.SelectedIndex == -1)
            {
                return;
            }

            // Items whose opacity differs from the enabled value count as disabled and are only
            // deselected.
            if (((ItemViewModel)MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                int nState = MainListBox.SelectedIndex;

                switch (nState)
                {
                    case (int)StateMenuList.Speaker_Loopback:
                        if (!cSoundComm.DSPLoopback(7))
                        {
                            MessageBox.Show("Speaker DSPLoopback() failed", "Error", MessageBoxButton.OK);
                        }
                        break;

                    case (int)StateMenuList.Headset_Loopback:
                        if (!cSoundComm.DSPLoopback(5))
                        {
                            MessageBox.Show("Headset DSPLoopback() failed", "Error", MessageBoxButton.OK);
                        }
                        break;

                    case (int)StateMenuList.Handset_Loopback:
                        if (!cSoundComm.DSPLoopback(2))
                        {
                            MessageBox.Show("Headset DSPLoopback() failed", "Error", MessageBoxButton.OK);
                        }
                        break;

                    case (int)StateMenuList.Stop_Loopback:
                        // 0 is the same value the page's exit paths pass to stop loopback.
                        if (!cSoundComm.DSPLoopback(0))
                        {
                            MessageBox.Show("Headset DSPLoopback() failed", "Error", MessageBoxButton.OK);
                        }
                        break;
                }
            }
            else
            {
                MainListBox.SelectedIndex = -1;
            }

            // bFlag is not set true on any path here, so the selection is always cleared after
            // handling, which lets the same item be selected again.
            if (bFlag == false)
            {
                MainListBox.SelectedIndex = -1;
            }
        }
    }
}
