using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class Manual_Folder_Tester : PhoneApplicationPage
    {
        public Manual_Folder_Tester()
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
                ListTitle.Text = App._Folder_Tester_ViewModel.Items[itemPositon].LabelName;
            }

            // Set the data context of the listbox control to the sample data
            if (DataContext == null)
            {
                DataContext = App._Manual_Folder_Tester_ViewModel;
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
            LCD_RCV, // 0
            Touch, // 1
            Light_Sensor, // 2
            Proximity_Sensor // 3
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
                    case (int)StateMenuList.LCD_RCV:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/1.LCDRCV/LCDRCV.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Touch:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/2.Touch/TouchTest.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Light_Sensor:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/3.Light Sensor/ALSSensor.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Proximity_Sensor:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/4.Proximity Sensor/PROXISensor.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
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
