/*
 * Implements a drop-down list built from a List<string>. A button shows the selected item, and
 * clicking it expands the host StackPanel and starts an opening animation over a canvas that holds
 * one TextBlock row per item. Releasing a row while the list is open closes it and sets
 * SelectedIndex, whose change callback updates the button text, recolors the rows and raises
 * SelectedIndexChanged. _seletedState is true while the list is closed and false while it is open.
 * Two press flags let a focus loss close the list unless a row press is in progress. With bInverse
 * the list opens upward by shifting the host margin, which is restored from spMargin on close, so
 * callers must set spMargin to the host's resting margin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media.Animation;


namespace FactoryMenu
{
    public partial class UserComboBox : UserControl
    {
        /// <summary>
        /// Height in pixels of every row, of the closed control and of the selected-item button.
        /// The offsets and sizes below are built from it.
        /// </summary>
        private const int ItemsHeight = 50;

        #region Properties
        public event RoutedPropertyChangedEventHandler<int> SelectedIndexChanged;
        public Thickness spMargin
        {
            get { return StackPanelMarginBackup; }
            set { StackPanelMarginBackup = value; }
        }

        /// <summary>
        /// Reads or sets whether the selected-item button is enabled, under a lock on the control.
        /// SelectedItem_IsEnabledChanged recolors the background in response.
        /// </summary>
        public bool IsEnabledBtn
        {
            get { lock (this) { return SelectedItem.IsEnabled; } }
            set { lock (this) { SelectedItem.IsEnabled = value; } }
        }


        #region DependencyProperty
        /// <summary>
        /// Defaults to -1, meaning nothing is selected. The CLR setter below never stores a
        /// negative value, so -1 is only seen before the first assignment.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(UserComboBox), new PropertyMetadata(-1, new PropertyChangedCallback(SelectedChanged)));

        
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            // Negative values are raised to 0, so assigning -1 selects the first item.
            set { SetValue(SelectedIndexProperty, Math.Max(0,value)); }
        }

        #endregion

        #endregion

        #region Event

        /// <summary>
        /// Runs only when the stored value actually changes, so reassigning the same index raises
        /// no event. Example: with the index at -1, assigning -1 stores 0, the button shows
        /// itemsName[0], row 0 turns blue, and the event carries old -1 and new 0.
        /// </summary>
        private static void SelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
            UserComboBox ucb =  d as UserComboBox;
            if (ucb != null)
            {
                // The index is used directly into itemsName, so it must be below itemsName.Count.
                ucb.SelectedItem.Content = ucb.itemsName[ucb.SelectedIndex];
                for (int i = 0; i < ucb.AnimateCanvas.Children.Count; i++)
                    if (i == ucb.SelectedIndex)
                        (ucb.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Color.FromArgb(255, 30, 144, 255));
                    else
                        (ucb.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Colors.Black);
                ucb.UpdateLayout();
                
                ucb.SelectedIndexChanged?.Invoke(ucb, new RoutedPropertyChangedEventArgs<int>(ucb._oldIndex, ucb.SelectedIndex));
                // _oldIndex is updated only here, after the event, so handlers see the previous
                // value as OldValue.
                ucb._oldIndex = ucb.SelectedIndex;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// strMenuList must be a List&lt;string&gt; and pStackPanel a StackPanel. Any other type
        /// makes the as-casts yield null, and the constructor then throws on first use.
        /// </summary>
        public UserComboBox(object strMenuList, object pStackPanel,int MaxViewItems =4, int MaxWidth=200, bool bInverse = false)
        {
            this.bInverse = bInverse;

            this.pStackPanel = pStackPanel as StackPanel;
            this.pStackPanel.LostFocus += new RoutedEventHandler(pStackPanel_LostFocus);
            this.MaxViewItems = MaxViewItems;
            this.itemsName = strMenuList as List<string>; 
            this.InitializeComponent();
            // Full open height: with MaxViewItems 4 the control is 200 pixels tall, one row for
            // the button and three for the list.
            this.LayoutRoot.Height =  MaxViewItems * ItemsHeight;
            this.LayoutRoot.Width = MaxWidth;
            // Captures the default -1 as the starting previous index.
            _oldIndex = SelectedIndex;

            for (int i = 0; i < itemsName.Count; i++)
            {
                TextBlock tb = new TextBlock();
                tb.Name = "item" + i;
                tb.Text = itemsName[i];
                // Rows are stacked by top margin: row i starts at 50*i, so row 3 sits at 150.
                tb.Margin = new Thickness(0, ItemsHeight * i, 0, 0);
                tb.Width = 440;
                tb.Height = ItemsHeight;
                tb.VerticalAlignment = VerticalAlignment.Top;
                tb.FontSize =22.5;
                tb.FontFamily = new FontFamily("Segoe WP Bold");
                tb.Padding = new Thickness(10);
                tb.RenderTransformOrigin = new Point(0.5, 0.5);
                TransformGroup tgroup = new TransformGroup();
                tgroup.Children.Add(new ScaleTransform());
                tgroup.Children.Add(new SkewTransform());
                tgroup.Children.Add(new RotateTransform());
                tgroup.Children.Add(new TranslateTransform());
                tb.RenderTransform = tgroup;
                tb.MouseLeftButtonDown += new MouseButtonEventHandler(tb_MouseLeftButtonDown);
                tb.MouseLeftButtonUp += new MouseButtonEventHandler(item_MouseLeftButtonUp);
                AnimateCanvas.Children.Add(tb);
            }
            // story1 grows from one row to the full list height, and story2 runs the reverse. With
            // 6 items that is 50 to 300 and back.
            story1DB.From = ItemsHeight;
            story1DB.To = ItemsHeight * itemsName.Count;
            story2DB.From =  ItemsHeight * itemsName.Count;
            story2DB.To = ItemsHeight;

            // The host starts closed, one row tall.
            this.pStackPanel.Height = ItemsHeight;
        }
        
        void tb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Marks a row press in progress, so a focus loss before the release does not close the
            // list.
            bSelectMouseDown = true;
        }
        int _oldIndex;

        private bool _seletedState = true;
        private List<string> itemsName;
        private StackPanel pStackPanel;
        private int MaxViewItems ;
        /// <summary>
        /// Set when the button opened the list. Together with bSelectMouseDown it decides whether a
        /// focus loss closes the list.
        /// </summary>
        bool bSelectBtnDown = false;
        bool bSelectMouseDown = false;
        bool bInverse = false;

        /// <summary>
        /// Resting margin of the host, supplied through spMargin and reapplied whenever an inverse
        /// list closes.
        /// </summary>
        Thickness StackPanelMarginBackup;
        
        private void item_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int des=0;
            // Finds the released row by its text. With duplicate names the first match wins, so a
            // later duplicate selects the earlier index.
            foreach (string s in itemsName)
            {
                if (s == (sender as TextBlock).Text)
                    break;
                
                des++;

            }
            // Only an open list closes and changes the selection here. A release while the list is
            // closed just resets the flags, height and margins.
            if (_seletedState == false)
            {
                story2.Begin();
                if (_oldIndex != des)
                    SelectedIndex = des;
                _seletedState = true;

            }

            bSelectBtnDown = false;
            bSelectMouseDown = false;
            this.pStackPanel.Height = ItemsHeight;
            if (bInverse)
            {
                this.pStackPanel.Margin = StackPanelMarginBackup;
                this.scrollViewer1.Margin = new Thickness(0, ItemsHeight, 0, 0);
                this.StaticCanvas.Margin = new Thickness(0);
            }
        }

        private void SelectedItem_Click(object sender, RoutedEventArgs e)
        {
            if (_seletedState == true)
            {
                this.pStackPanel.Height = MaxViewItems * ItemsHeight;
               if(bInverse)
                {
                    
                    var vMargin = this.pStackPanel.Margin;
                    // Moves the host up by the extra height, so the list opens upward with the
                    // button at the bottom. With MaxViewItems 4 the height is 200, the top margin
                    // drops by 150, and StaticCanvas moves down by 150.
                    vMargin.Top -= this.pStackPanel.Height - ItemsHeight ;
                    this.pStackPanel.Margin = vMargin;
                    this.scrollViewer1.Margin = new Thickness(0);
                    this.StaticCanvas.Margin = new Thickness(0, this.LayoutRoot.Height - ItemsHeight, 0, 0);

                }
                
                
                story1.Begin();
                _seletedState = false;
                bSelectBtnDown = true;
            }
            else
            {
                bSelectBtnDown = false;
               
                if(bInverse)
                {
                    this.pStackPanel.Margin = StackPanelMarginBackup;
                    this.scrollViewer1.Margin = new Thickness(0, ItemsHeight, 0, 0);
                    StaticCanvas.Margin = new Thickness(0);
                    SelectedItem.Margin = new Thickness(0);
                }
                story2.Begin();
                // Closing through the button keeps the previous selection. Because of the clamp, a
                // starting -1 here selects item 0.
                SelectedIndex = _oldIndex;
                _seletedState = true;
                this.pStackPanel.Height = ItemsHeight;
            }
        }

        private void SelectedItem_Loaded(object sender, RoutedEventArgs e)
        {
            Button tb = sender as Button;
            tb.Height = ItemsHeight;
            tb.Width = this.LayoutRoot.Width;
            if (SelectedIndex >= 0)   // -1 until an index is given
                tb.Content = itemsName[SelectedIndex].ToString();
        }

        private void AnimateCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas cs = sender as Canvas;
            cs.Height = ItemsHeight;
            cs.Width = this.LayoutRoot.Width;
        }

        private void scrollViewer1_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer tb = sender as ScrollViewer;
            // The scroll area takes every row except the button's: 200 - 50 = 150 for four view
            // items.
            tb.Height = this.LayoutRoot.Height - ItemsHeight;
        }

        private void StaticCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas tb = sender as Canvas;
            tb.Height = ItemsHeight;
        }

        private void pStackPanel_LostFocus(object sender, RoutedEventArgs e)
        {

            // Closes only a list opened by the button, and only when no row press is in progress.
            // Forcing _seletedState to false makes SelectedItem_Click take its closing branch.
            if (bSelectBtnDown == true && bSelectMouseDown == false)
            {
                bSelectBtnDown = false;
                _seletedState = false;
                SelectedItem_Click(this, new RoutedEventArgs());
            }
        }

        void scrollViewer1_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the list clears the pending press, so a later focus loss can close it.
            bSelectMouseDown = false;
        }

        #endregion

        private void SelectedItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Button tb = sender as Button;
            lock (this)
            {
                // A disabled button shows the PhoneBackgroundBrush from this control's resources,
                // and an enabled one shows a fixed opaque color.
                if (tb.IsEnabled == false)
                {
                    StaticCanvas.Background = Resources["PhoneBackgroundBrush"] as SolidColorBrush;
                }
                else
                {
                    StaticCanvas.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 220));
                }
            }
        }

      
    }
}
