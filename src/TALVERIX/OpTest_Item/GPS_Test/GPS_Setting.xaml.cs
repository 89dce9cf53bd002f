/*
 * GPS settings menu page. Tapping one of its text blocks navigates the root frame to the QCT page
 * that matches the block's name. The airsetting entry is made visible only when the page is
 * reached with the query parameter FactoryMenu=1.
 */
namespace TALVERIX.OpTest_Item.GPS_Test
{
    using System.Windows.Input;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    
    public partial class GPS_Setting : PhoneApplicationPage
    {
        /// <summary>
        /// Kept between taps: a tap on a block whose name matches no case navigates again to the
        /// last chosen page, or nowhere if none has been chosen yet.
        /// </summary>
        string pageUri = null;

        string strFactoryMenu;

        public GPS_Setting()
        {
            InitializeComponent();

        }
        private void textBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock btn = sender as TextBlock;
            switch (btn.Name)
            {
                case "usersetting":
                    pageUri = "/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/QCT1.xaml";
                    break;
                case "systemsetting":
                    pageUri = "/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/QCT2.xaml";
                    break;
                case "airsetting":
                    pageUri = "/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/QCT3.xaml";
                    break;
            }

            PhoneApplicationFrame frame = (PhoneApplicationFrame)Application.Current.RootVisual;
            if (pageUri != null)
                frame.Navigate(new Uri(pageUri, UriKind.Relative));
        }
        protected override void OnNavigatedTo(NavigationEventArgs args)
        {
            try
            {
                if (NavigationContext.QueryString.ContainsKey("FactoryMenu"))
                {
                    strFactoryMenu = NavigationContext.QueryString["FactoryMenu"];

                    if (strFactoryMenu == "1")
                    {
                        airsetting.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading the query string is only written to the console, and
                // the page stays as it is.
                Console.WriteLine(ex);
            }
        }

    }
}
