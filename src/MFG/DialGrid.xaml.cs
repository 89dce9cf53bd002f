/*
 * A key grid whose cells highlight while pressed and whose text property holds the label of the
 * last text block pressed and released. Pressing a text block stores its text and sets
 * mouse_status. A release or leave while that flag is set commits the stored text to _text and
 * clears the flag, so each press commits at most once.
 */
#pragma warning disable 1591

namespace MFG
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class DialGrid
    {
        private string _text;
        private string temp_text;
        /// <summary>
        /// True between a press on a text block and the release or leave that commits its text.
        /// </summary>
        private bool mouse_status;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public DialGrid()
        {
            InitializeComponent();
            this.mouse_status = false;
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int Row = (int)((Border)sender).GetValue(Grid.RowProperty);
            int Column = (int)((Border)sender).GetValue(Grid.ColumnProperty);
            ((Border)sender).Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Restores the cell's dark gray fill (ARGB 255, 69, 66, 66), replacing the white set on
        /// press.
        /// </summary>
        private void Border1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Color.FromArgb(255, 69, 66, 66));
        }

        /// <summary>
        /// Leaving restores white text and, if a press is pending, commits it the same way a
        /// release would.
        /// </summary>
        private void TextBlock_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.White);

            if (this.mouse_status)
            {
                _text = this.temp_text;

                this.mouse_status = false;
            }
        }

        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.Black);

            if (this.mouse_status)
            {
                _text = this.temp_text;

                this.mouse_status = false;
            }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.Black);
            // Held until release or leave, so text is only set once the press ends.
            this.temp_text = ((TextBlock)sender).Text;
            this.mouse_status = true;
        }
    }
}
