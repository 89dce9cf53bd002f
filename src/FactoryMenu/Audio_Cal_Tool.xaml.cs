/*
 * Audio Cal Tool menu page: the list comes from App._Audio_Cal_Tool_ViewModel and the list title
 * from the Sound Test entry at selectedItem. Its three entries open the RX voice, RX volume and
 * sub calibration pages in order.
 */
using System;

namespace FactoryMenu
{
    public partial class Audio_Cal_Tool : MenuPage
    {
        public Audio_Cal_Tool()
            : base(() => App._Sound_Test_ViewModel, () => App._Audio_Cal_Tool_ViewModel,
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_RX_VOICE_CAL.xaml",
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_RX_VOL_CAL.xaml",
                   "/6.Engineer Menu/2.Device Test/4.Sound Test/2.Audio Cal Tool/GALRALIO_EM_DV_SND_AUDIO_SUB_CAL.xaml")
        {
            InitializeComponent();
        }
    }
}
