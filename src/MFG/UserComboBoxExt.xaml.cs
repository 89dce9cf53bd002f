/*
 * A four-entry drop-down. The constructor builds one TextBlock per name in itemsName, stacked 50
 * px apart on AnimateCanvas, and the SelectedItem button opens the list with story1 and closes it
 * with story2. Tapping an entry while the list is open closes it and sets SelectedIndex. The
 * change callback then writes that name into the button, highlights the entry and raises
 * SelectedIndexChanged. _seletedState is true while the list is closed, and _oldIndex holds the
 * last index reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace MFG
{
    public partial class UserComboBoxExt : UserControl
    {
        /// <summary>
        /// The default of -1 means nothing is selected; the change callback runs only when the
        /// stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(UserComboBoxExt), new PropertyMetadata(-1, new PropertyChangedCallback(SelectedChanged)));
        public event RoutedPropertyChangedEventHandler<int> SelectedIndexChanged;
        /// <summary>
        /// The CLR setter clamps values to -1..3, matching the four names; direct SetValue calls
        /// and bindings skip this clamp.
        /// </summary>
        public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, Math.Max(-1, Math.Min(3, value))); } }
        private static void SelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UserComboBoxExt combo = d as UserComboBoxExt;
            if (combo != null)
            {
                // The new index picks the button text; the loop then paints that entry blue and
                // all others black.
                combo.SelectedItem.Content = combo.itemsName[combo.SelectedIndex];
                for (int i = 0; i < combo.AnimateCanvas.Children.Count; i++)
                {
                    if (i == combo.SelectedIndex)
                    {
                        (combo.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Color.FromArgb(255,30,144,255));
                    }
                    else
                    {
                        (combo.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Colors.Black);
                    }
                }
                
                combo.UpdateLayout();
                if (combo.SelectedIndexChanged != null)
                    combo.SelectedIndexChanged(combo, new RoutedPropertyChangedEventArgs<int>(combo._oldIndex, combo.SelectedIndex));
                combo._oldIndex = combo.SelectedIndex;
            }
        }

        private bool _seletedState = true;
        private int _oldIndex = -1;
        List<string> itemsName = new List<string>() 
        {
            "Default", "QXDM Enable", "QXDM Enable(tp)", "AT Command",
        };

        public UserComboBoxExt()
        {
            InitializeComponent();
            _oldIndex = SelectedIndex;
            
            for (int i = 0; i < itemsName.Count; i++)
            {
                TextBlock tb = new TextBlock();
                tb.Name = "item" + i;
                tb.Text = itemsName[i];
                // A top margin of 50 * i puts each entry one 50 px row below the previous one, so
                // entry 3 sits at 150 px.
                tb.Margin = new Thickness(0, 50 * i, 0, 0);
                tb.Width = 440;
                tb.Height = 50;
                tb.VerticalAlignment = VerticalAlignment.Bottom;
                tb.FontSize = 22.5;
                tb.FontFamily = new FontFamily("Segoe WP Bold");
                tb.Padding = new Thickness(10);
                tb.RenderTransformOrigin = new Point(0.5, 0.5);

                // The group applies scale, skew, rotate and translate in that order, around the
                // block's centre set just above.
                TransformGroup tg = new TransformGroup();
                tg.Children.Add(new ScaleTransform());
                tg.Children.Add(new SkewTransform());
                tg.Children.Add(new RotateTransform());
                tg.Children.Add(new TranslateTransform());
                tb.RenderTransform = tg;

                tb.MouseLeftButtonDown += item_MouseLeftButtonDown;
                AnimateCanvas.Children.Add(tb);
            }
        }

        private void item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int idx = 0;
            // The index is found by matching text, so tapping "QXDM Enable(tp)" gives 2; the names
            // must stay unique.
            foreach (string s in itemsName)
            {
                if (s == (sender as TextBlock).Text)
                {
                    break;
                }
                idx++;
            }
            if (_seletedState == false)
            {
                story2.Begin();
                // Taps are ignored while the list is closed, and tapping the current entry only
                // closes the list without raising a change event.
                if (_oldIndex != idx) SelectedIndex = idx;

                _seletedState = true;
            }
        }

        private void SelectedItem_Click(object sender, RoutedEventArgs e)
        {
            if (_seletedState == true)
            {
                StaticCanvas.Opacity = 0;
                story1.Begin();
                _seletedState = false;
            }
            else
            {
                story2.Begin();
                // Closing through the button assigns the current index again, so the selection
                // stays as it was.
                SelectedIndex = _oldIndex;
                _seletedState = true;
            }
        }
    }
}
