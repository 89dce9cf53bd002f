/*
 * A Sound Test page: it hands MenuPage two view-model getters from App and the URIs of two pages,
 * then loads its XAML.
 */
using System;

namespace FactoryMenu
{
    public partial class Sound_Test : MenuPage
    {
        public Sound_Test()
            : base(() => App._Device_Test_Engineer_ViewModel, () => App._Sound_Test_ViewModel,
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/DSP_Loopback_Test.xaml",
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/Audio_Cal_Tool.xaml")
        {
            InitializeComponent();
        }
    }
}
