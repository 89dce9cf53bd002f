/*
 * Engineer Device Test menu page: its nine entries from App._Device_Test_Engineer_ViewModel open
 * these pages by index, and its list title is the Engineer Menu entry picked to get here.
 */
using System;

namespace FactoryMenu
{
    public partial class Device_Test_Engineer : MenuPage
    {
        /// <summary>
        /// The key test path already carries ?KeyTestMode=KeyTestAll, so MenuPage joins
        /// selectedItem to it with &amp; instead of ?.
        /// </summary>
        public Device_Test_Engineer()
            : base(() => App._Engineer_Menu_ViewModel, () => App._Device_Test_Engineer_ViewModel,
                   "/6.Engineer Menu/2.Device Test/1.LCD Test/LCD_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/2.LED Test/LED_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/3.Camera Test/CameraDevice.xaml",
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/Sound_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/5.Key Test/KeyPage2.xaml?KeyTestMode=KeyTestAll",
                   "/6.Engineer Menu/2.Device Test/6.Sensor Test/Sensor_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/DSP_Loopback_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/8.WIFI Test/WIFI_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/10.Touch Test/Touch_Test.xaml")
        {
            InitializeComponent();
        }
    }
}
