/*
 * Menu page for further engineering settings. Each tappable text block navigates the application's
 * root frame to one settings page under the Other Setting folder. The close button pops back to
 * the previous page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using FactoryMenu;
using System.Windows.Resources;

namespace MelbeRio
{
    public partial class GALRALIO_EM_OTHER : PhoneApplicationPage
    {
        public GALRALIO_EM_OTHER()
        {
            InitializeComponent();
        }

        private void BTN_GALRALIO_EM_OTHER_Close(object sender, RoutedEventArgs e)
        {
            // Returns to whichever page is below this one in the back stack.
            this.NavigationService.GoBack();
        }

        /// <summary>
        /// Navigates through the root visual cast to a frame rather than this page's
        /// NavigationService. If the root visual is not a PhoneApplicationFrame, the cast yields
        /// null and the call throws.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/SetNetworkProfile.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Handlers _1 to _5 follow the same pattern, each bound in markup to one text block and
        /// opening one page.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/EditRegistry.xaml", UriKind.Relative));
        }

        private void TextBlock_MouseLeftButtonUp_2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/EditSecurityPolicy.xaml", UriKind.Relative));
        }

        private void TextBlock_MouseLeftButtonUp_3(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/SetWapProfile.xaml", UriKind.Relative));
        }

        private void TextBlock_MouseLeftButtonUp_4(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/Viewconfigxml.xaml", UriKind.Relative));
        }

        private void TextBlock_MouseLeftButtonUp_5(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/6.Other Setting/SetADC.xaml", UriKind.Relative));
        }
    }
}
