using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class Audio_Cal_Tool : PhoneApplicationPage
    {
        public Audio_Cal_Tool()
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
                ListTitle.Text = App._Sound_Test_ViewModel.Items[itemPositon].LabelName;
            }

            // Set the data context of the listbox control to the sample data
            if (DataContext == null)
            {
                DataContext = App._Audio_Cal_Tool_ViewModel;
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
            RX_Voice_CAL, // 0
            RX_Vol_CAL, // 1
            Sub_CAL // 2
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
                    case (int)StateMenuList.RX_Voice_CAL:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_RX_VOICE_CAL.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.RX_Vol_CAL:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_RX_VOL_CAL.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Sub_CAL:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_SUB_CAL.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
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
