/*
 * Root menu page: its five entries from App._MainPageViewModel open the Device Test, ELT Mode, SW
 * Sanity Test, Engineer Menu and Folder Tester pages.
 */
using System;

namespace FactoryMenu
{
    public partial class MainPage : MenuPage
    {
        public MainPage()
            : base(() => MFG.App.ViewModel, () => App._MainPageViewModel,
                   "/1.Device Test/Device_Test.xaml",
                   "/2.ELT Mode/ELT_Mode.xaml",
                   "/3.SW Sanity Test/SW_Sanity_Test.xaml",
                   "/6.Engineer Menu/Engineer_Menu.xaml",
                   "/7.Folder Tester/Folder_Tester.xaml")
        {
            InitializeComponent();
        }
    }
}
