/*
 * Engineer-menu page built on MenuPage, given the parent and own view models and the
 * software-version page path.
 */
using System;

namespace FactoryMenu
{
    public partial class Version_Info : MenuPage
    {
        public Version_Info()
            : base(() => App._Engineer_Menu_ViewModel, () => App._Version_Info_ViewModel,
                   "/6.Engineer Menu/1.Version Info/SW_Version_Info.xaml")
        {
            InitializeComponent();
        }
    }
}
