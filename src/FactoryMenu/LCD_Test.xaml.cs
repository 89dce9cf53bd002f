/*
 * Menu page that lists the LCD test modes and opens the automatic or manual RGB page for the
 * tapped entry. OnNavigatedTo sets the titles from the query string, binds the shared LCD test
 * view model if no DataContext is set, and numbers the visible items. The selection is cleared on
 * leaving and after any tap that does not navigate, so the same entry can be tapped again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class LCD_Test : PhoneApplicationPage
    {
        /// <summary>
        /// Values match list positions: index 0 opens the automatic page and index 1 the manual
        /// page.
        /// </summary>
        private enum StateMenuList
        {
            Automatic,
            Manual,
        };
        public LCD_Test()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {

            base.OnNavigatedTo(e);

            string pageName;
            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                this.ApplicationTitle.Text = pageName;
            }

            string selectedItem;
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out selectedItem))
            {
                // int.Parse throws on a non-numeric value. The parsed index picks the parent menu
                // item whose label becomes this list's title.
                int index = int.Parse(selectedItem);
                this.ListTitle.Text = App._Device_Test_Engineer_ViewModel.Items[index].LabelName;
            } 
   
            if (DataContext == null)
            {
                this.DataContext = App._LCD_Test_ViewModel;
            }

            // A hidden item keeps the number of the last visible one. For example, visible,
            // hidden, visible gives "1.", "1.", "2.".
            int ncount = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == System.Windows.Visibility.Visible)
                {
                    ++ncount;
                }
                item.LabelCount = ncount.ToString()+".";
            }
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool bResult=false;
            // Clearing the selection further down calls this handler again with -1, and it stops
            // here.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            // Only items at the enabled opacity navigate. Any other item just has its selection
            // cleared.
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {

                switch (this.MainListBox.SelectedIndex)
                {
                    case (int)StateMenuList.Automatic:
                        {
                            // Passes the selected index and the current list title on to the
                            // target page as query values.
                            bResult = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/1.LCD Test/LCDRGBAuto.xaml" + "?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case (int)StateMenuList.Manual:
                        {
                            bResult = NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/1.LCD Test/LCDRGBMan.xaml" + "?selectedItem=" + this.MainListBox.SelectedIndex + "&pageName=" + this.ListTitle.Text, UriKind.RelativeOrAbsolute));
                            break;
                        }
                }

            }
            else
                this.MainListBox.SelectedIndex = -1;

            // bResult stays false when Navigate returns false or the index matches neither case,
            // and the selection is then cleared.
            if (bResult == false)
                this.MainListBox.SelectedIndex = -1;
        }
    }
}
