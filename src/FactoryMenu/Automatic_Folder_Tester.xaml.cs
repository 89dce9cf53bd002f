/*
 * Steps through a fixed list of folder test pages without the user choosing them. A static state
 * names the current step. AutomaticProcessing hooks the Loaded event of LayoutAuto and then
 * navigates to that step's page. When the user returns here, the Loaded handler advances the state
 * and calls AutomaticProcessing again. After the key step the state resets to the first test and
 * the page navigates back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Automatic_Folder_Tester : PhoneApplicationPage
    {
        /// <summary>
        /// One-shot timer that moves the first step out of the constructor, so navigation runs
        /// after the page is set up.
        /// </summary>
        System.Windows.Threading.DispatcherTimer DisAutoTimer = new System.Windows.Threading.DispatcherTimer();

        public Automatic_Folder_Tester()
        {
            InitializeComponent();
            // eState is static and shared by every instance, so each new page restarts the run at
            // the first test.
            eState = FolderState.LCD_Test;
            DisAutoTimer.Tick += new EventHandler(OnTimedEvent);
            DisAutoTimer.Interval = TimeSpan.FromMilliseconds(100);
            DisAutoTimer.Start();
        }

        private void OnTimedEvent(object source, EventArgs e)
        {
            DisAutoTimer.Stop();
            DisAutoTimer.Tick -= new EventHandler(this.OnTimedEvent);
            AutomaticProcessing();
        }



        /// <summary>
        /// Member order is the run order, because the Loaded handler moves on with ++ and treats
        /// anything past Key_Test as the end.
        /// </summary>
        enum FolderState
        {
            LCD_Test = 0,
            Touch_Test,
            Light_Test,
            Proxy_Test,
            Key_Test,
            End_Test,

        }
        static FolderState eState;


        private void AutomaticProcessing()
        {
            if (eState != FolderState.End_Test)
            {
                // Hooked before navigating, so the handler fires when this page loads again on
                // return from the test page; End_Test leaves this page, so it is not hooked.
                LayoutAuto.Loaded += new RoutedEventHandler(LayoutAuto_Loaded);
            }

            switch (eState)
            {
                case FolderState.LCD_Test:
                    eState = FolderState.LCD_Test;
                    NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/1.LCDRCV/LCDRCV.xaml", UriKind.Relative));
                    break;
                case FolderState.Touch_Test:
                    eState = FolderState.Touch_Test;
                    NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/2.Touch/TouchTest.xaml", UriKind.Relative));
                    break;
                case FolderState.Light_Test:
                    eState = FolderState.Light_Test;
                    NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/3.Light Sensor/ALSSensor.xaml", UriKind.Relative));
                    break;
                case FolderState.Proxy_Test:
                    eState = FolderState.Proxy_Test;
                    NavigationService.Navigate(new Uri(App.MainFolderName + "/7.Folder Tester/2.Manual/4.Proximity Sensor/PROXISensor.xaml", UriKind.Relative));
                    break;
                case FolderState.Key_Test:
                    eState = FolderState.Key_Test;
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/6.Engineer Menu/2.Device Test/5.Key Test/KeyPage2.xaml?KeyTestMode=FolderKeyTest", UriKind.Relative));
                    break;

                case FolderState.End_Test:
                    eState = FolderState.LCD_Test;
                    NavigationService.GoBack();
                    break;

                default:
                    MessageBox.Show("[AppLaunch]Unknow State!!", "Warnning", MessageBoxButton.OK);
                    break;
            }
        }

        void LayoutAuto_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked at once so a repeated Loaded cannot advance the state twice;
            // AutomaticProcessing hooks it again for the next step.
            LayoutAuto.Loaded -= new RoutedEventHandler(LayoutAuto_Loaded);
            eState++;
            // Example: after Key_Test (4) the increment gives End_Test (5), so the next call
            // resets to LCD_Test and goes back.
            if (eState > FolderState.Key_Test)
            {
                eState = FolderState.End_Test;
            }

            AutomaticProcessing();
        }
    }
}
