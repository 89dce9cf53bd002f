using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class MainPage : PhoneApplicationPage
    {
        enum StateMenuList
        {
            Device_Test, // 0
            ELT_Mode, // 1
            SW_Sanity_Test, // 2
            Engineer_Menu, // 3
            Folder_Tester // 4
        }

        public MainPage()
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

            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }

            if (NavigationContext.QueryString.TryGetValue("selectedItem", out strItemPosition))
            {
                int itemPositon = int.Parse(strItemPosition);
                ListTitle.Text = MFG.App.ViewModel.Items[itemPositon].LabelName;
            }

            if (DataContext == null)
            {
                DataContext = App._MainPageViewModel;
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

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            if (this.MainListBox.SelectedIndex == -1)
                return;

            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                string query = "?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text;
                switch (this.MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.Device_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/1.Device Test/Device_Test.xaml" + query, UriKind.Relative));
                        break;
                    case (int)StateMenuList.ELT_Mode:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/ELT_Mode.xaml" + query, UriKind.Relative));
                        break;
                    case (int)StateMenuList.SW_Sanity_Test:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/3.SW Sanity Test/SW_Sanity_Test.xaml" + query, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Engineer_Menu:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/Engineer_Menu.xaml" + query, UriKind.Relative));
                        break;
                    case (int)StateMenuList.Folder_Tester:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/Folder_Tester.xaml" + query, UriKind.Relative));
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
