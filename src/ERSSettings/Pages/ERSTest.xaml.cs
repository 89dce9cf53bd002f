/*
 * Runs the error-reporting test triggers: each button passes one ERSTestType value, cast to int,
 * to ERSLibrary.Instance.ErrTest, and the quick button picks one of the three at random.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using ERSSettings.Library;


namespace ERSSettings.Pages
{
    public partial class ERSTest : PhoneApplicationPage
    {
        /// <summary>
        /// One Random per page, created with the page and reused for every quick-test press.
        /// </summary>
        private Random rand = new Random();

        public ERSTest()
        {
            InitializeComponent();
        }

        private void QMTestButton_Click(object sender, RoutedEventArgs e)
        {
            // Next(3) yields 0, 1 or 2, so WATCHDOG, DIVBYZERO and FATAL are equally likely; 2
            // falls to the default FATAL branch.
            switch (rand.Next(3))
            {
                case 0:
                    ERSLibrary.Instance.ErrTest((int)ERSTestType.WATCHDOG);
                    break;
                case 1:
                    ERSLibrary.Instance.ErrTest((int)ERSTestType.DIVBYZERO);
                    break;
                default:
                    ERSLibrary.Instance.ErrTest((int)ERSTestType.FATAL);
                    break;
            }
        }

        private void WatchDogButton_Click(object sender, RoutedEventArgs e)
        {
            ERSLibrary.Instance.ErrTest((int)ERSTestType.WATCHDOG);
        }

        private void DivByZeroButton_Click(object sender, RoutedEventArgs e)
        {
            ERSLibrary.Instance.ErrTest((int)ERSTestType.DIVBYZERO);
        }

        private void FatalButton_Click(object sender, RoutedEventArgs e)
        {
            ERSLibrary.Instance.ErrTest((int)ERSTestType.FATAL);
        }
    }
}
