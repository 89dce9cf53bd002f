/*
 * Paints four quadrant grids, and for gray a fifth center grid, with solid colours for display
 * checks. The caller supplies the Grid elements. Each method gives every grid its own new
 * SolidColorBrush as Background. The class keeps no state, so calls can come in any order and the
 * last call decides each grid's colour. Setting Background is a dependency-property change, so
 * calls belong on the UI thread.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
namespace FactoryMenu
{
    public class LCDDisplay
    {
        /// <summary>
        /// Fills all four quadrants with one colour; displayGreen, displayBlue, displayWhite and
        /// displayBlack follow the same pattern.
        /// </summary>
        public void displayRed(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Red);
            top_right_grid.Background = new SolidColorBrush(Colors.Red);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Red);
            bottom_right_grid.Background = new SolidColorBrush(Colors.Red);
        }

        public void displayGreen(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Green);
            top_right_grid.Background = new SolidColorBrush(Colors.Green);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Green);
            bottom_right_grid.Background = new SolidColorBrush(Colors.Green);
        }

        public void displayBlue(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Blue);
            top_right_grid.Background = new SolidColorBrush(Colors.Blue);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Blue);
            bottom_right_grid.Background = new SolidColorBrush(Colors.Blue);
        }

        public void displayWhite(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.White);
            top_right_grid.Background = new SolidColorBrush(Colors.White);
            bottom_left_grid.Background = new SolidColorBrush(Colors.White);
            bottom_right_grid.Background = new SolidColorBrush(Colors.White);
        }

        public void displayBlack(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Black);
            top_right_grid.Background = new SolidColorBrush(Colors.Black);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Black);
            bottom_right_grid.Background = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Mixed pattern: red top-left, green top-right, blue bottom-left and white bottom-right.
        /// </summary>
        public void displayRGB(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Red);
            top_right_grid.Background = new SolidColorBrush(Colors.Green);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Blue);
            bottom_right_grid.Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Only this method takes the center grid. It turns the four corners gray and the center
        /// black, and the other methods never repaint the center, so it stays black after later
        /// calls until the caller changes it.
        /// </summary>
        public void displayGray(Grid top_left_grid, Grid top_right_grid, Grid bottom_left_grid, Grid bottom_right_grid, Grid center_grid)
        {
            top_left_grid.Background = new SolidColorBrush(Colors.Gray);
            top_right_grid.Background = new SolidColorBrush(Colors.Gray);
            bottom_left_grid.Background = new SolidColorBrush(Colors.Gray);
            bottom_right_grid.Background = new SolidColorBrush(Colors.Gray);
            center_grid.Background = new SolidColorBrush(Colors.Black);
        }

    }
}
