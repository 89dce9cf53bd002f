/*
 * Drives a timed on/off cycle of the IRT test through COM_IRT.SetTestIRTState, sharing one
 * DispatcherTimer for every delay. On load the page switches to FTM mode, and one second later it
 * initialises and enables Start and Exit. Start begins a cycle of 540000 ms (9 minutes) on, then
 * 3060000 ms (51 minutes) off, repeating until m_irtCount reaches 52. Each phase stops the timer
 * and detaches its own Tick handler before arming the next. Exit deinitialises, and a second later
 * it switches to online mode and navigates back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Text;

using Microsoft.Phone;
using Microsoft.Devices;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using MFG;

namespace FactoryMenu
{
    public partial class IRT_TEST : PhoneApplicationPage
    {
        /// <summary>
        /// Values are cast to int and sent to SetTestIRTState, so they follow declaration order
        /// (IRT_STOP is 0); reordering changes the commands sent.
        /// </summary>
        private enum IRTSTATE
        {
            IRT_STOP,
            IRT_START,
            IRT_INIT,
            IRT_DEINIT,
            IRT_MODE_CH_FTM,
            IRT_MODE_CH_ONLINE,
        }

        // Object Handler
        private static COM_IRT m_testIRT;

        // Timed Event
        Keybd_event m_eventKey = Keybd_event.Default;
        /// <summary>
        /// The one timer that every phase reuses; whichever handler is attached decides what the
        /// next tick does.
        /// </summary>
        DispatcherTimer m_irtAutoTimer = new DispatcherTimer();

        /// <summary>
        /// Counts stop phases: stopIRT increments it, and startTimedEvent ends the cycle at 52.
        /// </summary>
        int m_irtCount = 0;

        public IRT_TEST()
        {
            InitializeComponent();
        }

        private void irtTimedEvent(object source, EventArgs e)
        {
            m_irtAutoTimer.Stop();
            m_irtAutoTimer.Tick -= new EventHandler(irtTimedEvent);
            initIRT();

            // Start and Exit stay unusable until initialisation has been sent.
            btExit.IsHitTestVisible = true;
            btStart.IsHitTestVisible = true;
        }

        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            startIRT();

            // While a cycle runs, only Stop can be pressed.
            btStart.IsHitTestVisible = false;
            btStop.IsHitTestVisible = true;
            btExit.IsHitTestVisible = false;
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            // stopIRT arms the next start and readyExit removes it right after, so a manual stop
            // ends the cycle rather than pausing it.
            stopIRT();
            readyExit();
            m_irtCount = 0;
            btStart.IsHitTestVisible = true;
            btStop.IsHitTestVisible = false;
            btExit.IsHitTestVisible = true;
        }

        private void changeIRTMode()
        {
            // The callee writes a status text into this 256-character buffer; anything other than
            // OK is shown to the user.
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_MODE_CH_FTM, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Start function process", MessageBoxButton.OK);
            }
        }

        private void initIRT()
        {
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_INIT, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Start function process", MessageBoxButton.OK);
            }
        }
        private void startIRT()
        {
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_START, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Start function process", MessageBoxButton.OK);
            }

            m_irtAutoTimer.Tick += new EventHandler(stopTimedEvent);
            m_irtAutoTimer.Interval = TimeSpan.FromMilliseconds(540000);
            m_irtAutoTimer.Start();
        }

        private void startTimedEvent(object source, EventArgs e)
        {
            m_irtAutoTimer.Stop();
            m_irtAutoTimer.Tick -= new EventHandler(startTimedEvent);

            // After 52 stop phases, one per 60-minute on/off cycle, the run ends and the buttons
            // are restored; otherwise the next on phase begins.
            if (m_irtCount == 52)
            {
                m_irtCount = 0;
                btStart.IsHitTestVisible = true;
                btStop.IsHitTestVisible = false;
                btExit.IsHitTestVisible = true;
            }
            else
                startIRT();
        }
        private void stopTimedEvent(object source, EventArgs e)
        {
            m_irtAutoTimer.Stop();
            m_irtAutoTimer.Tick -= new EventHandler(stopTimedEvent);
            stopIRT();
        }

        private void stopIRT()
        {
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_STOP, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Stop function process", MessageBoxButton.OK);
            }

            m_irtAutoTimer.Tick -= new EventHandler(startTimedEvent);   // subscribed once, also when Stop follows the timed stop
            m_irtAutoTimer.Tick += new EventHandler(startTimedEvent);
            m_irtAutoTimer.Interval = TimeSpan.FromMilliseconds(3060000);
            m_irtAutoTimer.Start();
            m_irtCount++;
        }

        private void irtDeInit()
        {
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_DEINIT, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Stop function process", MessageBoxButton.OK);
            }
        }

        private void irtChangeOnline()
        {
            StringBuilder strBuf = new StringBuilder(256);

            m_testIRT.SetTestIRTState((int)IRTSTATE.IRT_MODE_CH_ONLINE, strBuf);

            if (!strBuf.ToString().Equals("OK"))
            {
                MessageBox.Show(strBuf.ToString(), "Change Online irt function process", MessageBoxButton.OK);
            }
            m_irtAutoTimer.Stop();
            m_irtAutoTimer.Tick -= new EventHandler(irtExitTimedEvent);
        }

        private void readyExit()
        {
            m_irtAutoTimer.Stop();
            // Removes both phase handlers so no scheduled start or stop fires afterwards.
            m_irtAutoTimer.Tick -= new EventHandler(startTimedEvent);
            m_irtAutoTimer.Tick -= new EventHandler(stopTimedEvent);
        }

        private void exitButton(object sender, RoutedEventArgs e)
        {
            irtDeInit();
            readyExit();
            // Undoes the AllKeys(true) call made on load.
            m_eventKey.AllKeys(false);
            btStart.IsHitTestVisible = false;
            btExit.IsHitTestVisible = false;

            // The online switch and navigation run one second after deinitialisation.
            m_irtAutoTimer.Tick += new EventHandler(irtExitTimedEvent);
            m_irtAutoTimer.Interval = TimeSpan.FromMilliseconds(1000);
            m_irtAutoTimer.Start();
        }

        private void irtExitTimedEvent(object source, EventArgs e)
        {
            m_irtAutoTimer.Stop();
            m_irtAutoTimer.Tick -= new EventHandler(irtExitTimedEvent);
            irtChangeOnline();
            exitApp();
        }

        private void exitApp()
        {
            NavigationService.GoBack();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            m_eventKey.AllKeys(true);

            btStart.IsHitTestVisible = false;
            btStop.IsHitTestVisible = false;
            btExit.IsHitTestVisible = false;
            // m_testIRT is assigned here, before any SetTestIRTState call, because the other calls
            // all run from this handler or later.
            m_testIRT = COM_IRT.Default;

            changeIRTMode();
            m_irtAutoTimer.Tick += new EventHandler(irtTimedEvent);
            m_irtAutoTimer.Interval = TimeSpan.FromMilliseconds(1000);
            m_irtAutoTimer.Start();
        }
    }
}
