/*
 * Page with one options selector offering Renew, View, Delete and Edit. The selector is built in
 * code as a UserComboBox inside a StackPanel, and the panel is added to SaveGrid. Two further
 * handlers restyle combo box items when the selection changes and give a list box its border
 * brush, both using theme brushes from the page resources.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;


namespace FactoryMenu
{
    public partial class SavedNet : PhoneApplicationPage
    {
        private UserComboBox SavedCombo;

        public SavedNet()
        {
            InitializeComponent();
            
            GreateSavedComBoBox();
        }
        private void GreateSavedComBoBox()
        {
            StackPanel ColorSelector = new StackPanel();
            List<string> data = new List<string>{"Renew", "View", "Delete","Edit"};



            SavedCombo = new UserComboBox(data, ColorSelector, 5, 150, false);	


            // The handler is attached before SelectedIndex is set to 0, so any change notification
            // that assignment raises reaches it.
            SavedCombo.SelectedIndexChanged += new RoutedPropertyChangedEventHandler<Int32>(SavedCombo_SelectedIndexChanged);

            ColorSelector.Margin = new Thickness(5, 20, 0, 0);
            ColorSelector.HorizontalAlignment = HorizontalAlignment.Left;
            ColorSelector.VerticalAlignment = VerticalAlignment.Top;

            SavedCombo.SelectedIndex = 0;

            ColorSelector.Children.Add(SavedCombo);
            SaveGrid.Children.Add(ColorSelector);

        }

        void SavedCombo_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<Int32> e)
        {

        }
        private void CB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox svcSelectedComboBox = sender as ComboBox;
            // Every entry in Items is cast directly, so the combo box must hold ComboBoxItem
            // objects.
            foreach (var item in svcSelectedComboBox.Items)
            {
                ComboBoxItem cmboBoxItem = (ComboBoxItem)item;
                // Every item's text takes the background brush, so its own background must
                // contrast with it: the accent brush when selected and the foreground brush
                // otherwise.
                cmboBoxItem.Foreground = (Resources["PhoneBackgroundBrush"] as SolidColorBrush);

                if (cmboBoxItem.IsSelected)
                {
                    cmboBoxItem.Background = (Resources["PhoneAccentBrush"] as SolidColorBrush);
                }
                else
                {
                    cmboBoxItem.Background = (Resources["PhoneForegroundBrush"] as SolidColorBrush);
                }
             }

        }

        /// <summary>
        /// Uses the list box that raised Loaded, so one handler serves any list box wired to it.
        /// </summary>
        private void ListBox_Loaded(object sender, RoutedEventArgs e)
        {
            ListBox svcSelectedListBox = sender as ListBox;

            svcSelectedListBox.BorderBrush = (Resources["PhoneForegroundBrush"] as SolidColorBrush);
        }
        
    }
}
