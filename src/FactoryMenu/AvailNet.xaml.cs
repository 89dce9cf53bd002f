/*
 * Builds the page's only code-made control, a UserComboBox offering "Scan", "Link_Up" and
 * "Add_Profile", and places it in a StackPanel inside AvailGrid. The XAML-wired handlers restyle
 * combo box items and list borders from the theme brushes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class AvailNet : PhoneApplicationPage
    {
        UserComboBox AvailCombo;
        public AvailNet()
        {
            
            InitializeComponent();

            // Must follow InitializeComponent, because the method adds its panel to AvailGrid,
            // which exists only once the XAML has loaded.
            GreateAvailNetComBoBox();
        }

        private void GreateAvailNetComBoBox()
        {

            StackPanel panel = new StackPanel();
            List<string> list = new List<string>();
            list.Add("Scan");
            list.Add("Link_Up");
            list.Add("Add_Profile");

            // The strings become the items in the order added, so index 0 is "Scan", 1 is
            // "Link_Up" and 2 is "Add_Profile".
            AvailCombo = new UserComboBox(list, panel, 4, 150, false);
            AvailCombo.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<int>(cbUser_SelectedIndexChanged);
            panel.Margin = new Thickness(27, 33, 0, 0);
            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            panel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // The combo starts on the first entry, "Scan".
            AvailCombo.SelectedIndex = 0;
            panel.Children.Add(AvailCombo);
            AvailGrid.Children.Add(panel);
        }

        private void cbUser_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
        }

        private void CB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            // Every item is repainted on each change. The text takes the page background brush.
            // The fill takes the accent brush for the selected item and the foreground brush for
            // the others, so the rows show the theme colours swapped.
            foreach (ComboBoxItem item in cb.Items)
            {
                item.Foreground = Resources["PhoneBackgroundBrush"] as SolidColorBrush;

                if (item.IsSelected)
                {
                    item.Background = Resources["PhoneAccentBrush"] as SolidColorBrush;
                }
                else
                {
                    item.Background = Resources["PhoneForegroundBrush"] as SolidColorBrush;
                }
            }
        }

        private void ListBox_Loaded(object sender, RoutedEventArgs e)
        {
            ListBox lb = sender as ListBox;
            lb.BorderBrush = Resources["PhoneForegroundBrush"] as SolidColorBrush;
        }
    }
}
