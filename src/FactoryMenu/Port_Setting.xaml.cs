using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class Port_Setting : PhoneApplicationPage
    {
        public Port_Setting()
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
                DataContext = App._Port_Setting_ViewModel;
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
            USB_Switching // 0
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
                    case (int)StateMenuList.USB_Switching:
                        navResult = this.NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/3.Port Setting/USB_Switching.xaml?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + ListTitle.Text, UriKind.Relative));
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
