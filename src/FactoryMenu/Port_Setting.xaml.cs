/*
 * Port Setting menu page: its one entry opens USB Switching, and the page is titled from the
 * Engineer Menu entry picked.
 */
using System;

namespace FactoryMenu
{
    public partial class Port_Setting : MenuPage
    {
        public Port_Setting()
            : base(() => App._Engineer_Menu_ViewModel, () => App._Port_Setting_ViewModel,
                   "/6.Engineer Menu/3.Port Setting/USB_Switching.xaml")
        {
            InitializeComponent();
        }
    }
}
