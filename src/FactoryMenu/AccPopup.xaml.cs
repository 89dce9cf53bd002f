/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace FactoryMenu
{
    public partial class AccPopup : UserControl
    {
        public AccPopup()
        {
            InitializeComponent();
        }
    }
}
