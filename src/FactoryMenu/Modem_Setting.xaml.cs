/*
 * Modem Setting menu page: its one entry opens Band Setting, and the page is titled from the
 * Engineer Menu entry picked.
 */
using System;

namespace FactoryMenu
{
    public partial class Modem_Setting : MenuPage
    {
        public Modem_Setting()
            : base(() => App._Engineer_Menu_ViewModel, () => App._Modem_Setting_ViewModel,
                   "/6.Engineer Menu/4.Modem Setting/2.Band Setting/Band_Setting.xaml")
        {
            InitializeComponent();
        }
    }
}
