/*
 * Gives dial-pad cells press feedback. Pressing a Border turns it white and pressing a TextBlock
 * turns its text black; leaving restores the dark grey (69, 66, 66) background or the white text,
 * and a pressed TextBlock's text is kept in the text property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SimLock
{
    public partial class DialGrid : UserControl
    {
        public DialGrid()
        {
            InitializeComponent();
        }

        // 사용할 property
        private string _text;
        /// <summary>
        /// Holds the text of the last pressed TextBlock. It changes only on a press and is not
        /// cleared when the pointer leaves.
        /// </summary>
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Colors.White);
        }

        private void Border1_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Border)sender).Background = new SolidColorBrush(Color.FromArgb(255, 69, 66, 66));
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.Black);
            _text = ((TextBlock)sender).Text;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).Foreground = new SolidColorBrush(Colors.White);
        }
    }
}
