/*
 * Runs a factory test page that checks hardware keys, compass, light and proximity sensors and SIM
 * readiness. A dispatcher timer polls whether the slide-out QWERTY keyboard is open and sets
 * ScreenMode to switch between the MAIN and QWERTY key grids. ScreenMode also swaps the active
 * KeyItems list. Key down paints a key red and key up paints it green and marks it checked; once
 * every key in both lists is checked and the SIM passes, the auto test shows the RESULT grid. The
 * result buttons record pass or fail, then share the cancel path, which closes the sensors, stops
 * the timer and navigates back.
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

using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class KeyPage_QTest : PhoneApplicationPage
    {
        /// <summary>
        /// Gates every ALS and proximity read. It starts at SENSOR_EXIST and is passed by value to
        /// the Status calls, so those calls do not change it.
        /// </summary>
        int StatusSensors = (int)GALRALIO_FM_HwSensor.GALRALIO_HW_SENSOR_STATUS.SENSOR_EXIST;

        COM_Compass cCompass = COM_Compass.Default;
        COM_Proximity cProximity = COM_Proximity.Default;
        COM_ALSSensor cALSSensor = COM_ALSSensor.Default;
        
        GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;

        /// <summary>
        /// Fraction of the remaining turn the compass needle moves on each frame, so it eases
        /// toward a new heading instead of jumping.
        /// </summary>
        private const double smoothingFactor = 0.1;

        public List<KeyItem_Quatadex> KeyItems_Main { get; set; }
        public List<KeyItem_Quatadex> KeyItems_Qwerty { get; set; }
        /// <summary>
        /// The list the key handlers act on; the ScreenMode setter points it at KeyItems_Main or
        /// KeyItems_Qwerty.
        /// </summary>
        public List<KeyItem_Quatadex> KeyItems { get; set; }
        
        //nomal model or Qwerty model
        public string MODeviceName { get; set; }

        public KeyPage_QTest()
        {
            InitializeComponent();

            this.SupportedOrientations = SupportedPageOrientation.Portrait; // Landscape or Portrait

            m_UtilTestCVB = UtilTestCVB.Default;

            this.Loaded += new RoutedEventHandler(PhoneApplicationPage_Loaded);
            this.KeyDown += new KeyEventHandler(PhoneApplicationPage_KeyDown);
            this.KeyUp += new KeyEventHandler(PhoneApplicationPage_KeyUp);

            // Removes every grid declared in XAML, so the ScreenMode setter can add back exactly
            // the one grid each mode needs.
            LayoutRoot.Children.Clear();

            MainTest = QWertyTest = false;

            DT = new DispatcherTimer();
            // 100 ticks is 10 microseconds, so the keyboard check runs about as often as the
            // dispatcher allows.
            DT.Interval = new TimeSpan(100);
            DT.Tick += new EventHandler((s, e) =>
           {
               byte bStatus = 0;

               // The keyboard state is only queried on other models; on SELSALIO-E900 bStatus
               // stays 0, so the page stays in MAIN.
               if (MODeviceName != "SELSALIO-E900") 
               {
                       Keybd_event cKeybd_Event = Keybd_event.Default;
                       
                       cKeybd_Event.QWertyOpen(out bStatus);                                   
               }

               // Any nonzero status counts as keyboard open, for example 2 gives result 1 and
               // isqwerty true.
               int result = (bStatus == 0) ? 0 : 1;
               bool isqwerty = (result == 1);

			   // Only a change of keyboard state sets ScreenMode. IsQWerty starts false, so a
			   // keyboard already open on the first tick switches the page to QWERTY.
			   if (this.IsQWerty != isqwerty)
			   {
				   // The assignment stores the new state in IsQWerty, and its value then picks the
				   // mode name.
				   this.ScreenMode = ((this.IsQWerty = isqwerty) == true) ? "QWERTY" : "MAIN";
			   }
           });
        }

		void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
		{
            string MODel;
            int errCode;

            // Reads the device model string from HKLM into MODel; errCode is not checked here.
            m_UtilTestCVB.GetRegistry("MODeviceName", (int)CCmdDef.HKEY_LOCAL_MACHINE, "System\\Platform\\DeviceTargetingInfo", out MODel, out errCode);

            // Truncates the model to at most 13 characters, the length of "SELSALIO-E900", so
            // later equality checks act as prefix tests. For example, "SELSALIO-E900X1" becomes
            // "SELSALIO-E900", and a shorter name is kept whole.
            MODeviceName = MODel.Substring(0, Math.Min(MODel.Length, "SELSALIO-E900".Length));

			// Order matters: both key lists must exist before ScreenMode points KeyItems at one of
			// them. The timer starts last, so it cannot switch modes before the lists are built.
			this.CompassInit();
			this.KeyInit_Main();
			this.KeyInit_Qwerty();
			this.KeyInit_Result();
		
			this.ScreenMode = "MAIN";

            DT.Start();
		}

        private void PhoneApplicationPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Several items may share a platform code, and all of them are highlighted. Codes that
            // are not in the active list are ignored.
            var keyitems = KeyItems.Where(x => x.LG_PlatformKeyCode == e.PlatformKeyCode);

            if (!keyitems.Any())
            {
                return;
            }

            // Red background with white text marks a key that is currently held down.
            foreach (var k in keyitems)
            {
                k.LG_KeyBlock.Background = new SolidColorBrush(Colors.Red);
                (k.LG_KeyBlock.Child as TextBlock).Foreground = new SolidColorBrush(Colors.White);
            }
        }

        private void PhoneApplicationPage_KeyUp(object sender, KeyEventArgs e)
        {
            var keyitems = KeyItems.Where(x => x.LG_PlatformKeyCode == e.PlatformKeyCode);

            if (!keyitems.Any())
            {
                return;
            }

            // Green marks the key as seen. The checked flag persists, so later presses of the same
            // key change nothing.
            foreach (var k in keyitems)
            {
                k.LG_KeyBlock.Background = new SolidColorBrush(Colors.Green);
                k.LG_Checked = true;
            }

            // When no item in the active list is still unchecked, the flag for the current screen
            // is set. A flag stays true once set, even after the page switches modes.
            if (!KeyItems.Where(x => (x.LG_Checked == false)).Any())
            {
                if (this.ScreenMode == "MAIN")
                {
                    MainTest = true;
                }
                else
                {
                    QWertyTest = true;
                }

                // The auto flow reaches RESULT through keys only when both key sets are done and
                // the SIM passed. On SELSALIO-E900, QWertyTest is already true from KeyInit_Main.
                if ((Auto_All_Test.bIsAutoAllTest == true) && (MainTest == true) && (QWertyTest == true)&&(bIsSIMPass == true))
                {
                    this.ScreenMode = "RESULT";
                }
            }
        }

        /// <summary>
        /// Shared teardown for cancel and for both result buttons. It releases the three sensors,
        /// detaches the per-frame handler and key handlers, empties the grids and navigates back.
        /// </summary>
        private void button_Cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            lock (this)
            {
                cProximity.CloseHandleSensor();
                cALSSensor.CloseHandleSensor();
                cCompass.CloseHandleSensor();

                CompositionTarget.Rendering -= new EventHandler(OnTimedEvent);

                this.Loaded -= new RoutedEventHandler(PhoneApplicationPage_Loaded);

                // In auto test mode the key handlers stay attached here; the RESULT case of
                // ScreenMode detaches them.
                if (Auto_All_Test.bIsAutoAllTest == false)
                {
                    this.KeyDown -= new KeyEventHandler(PhoneApplicationPage_KeyDown);
                    this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);
                }

                ContentGrid_Main.Children.Clear();
                ContentGrid_Qwerty.Children.Clear();
                ContentGrid_Result.Children.Clear();
                LayoutRoot.Children.Clear();

                // After RESULT the timer is already stopped, so this block runs only when leaving
                // from MAIN or QWERTY.
                if (DT.IsEnabled == true)
                {
                    DT.Interval = new TimeSpan(10000);
                    DT.Tick -= new EventHandler((s, k) =>
                    {
                    });

                    DT.Stop();
                }

                NavigationService.GoBack();
            }
        }

        private void CreatePROXISensors()
        {
            cProximity.OpenProxiSensor();
            // StatusSensors is passed by value, so this call cannot update the field.
            cProximity.StatusProxiSensor(StatusSensors);
        }

        private void CreateALSSensors()
        {
            cALSSensor.OpenALSSensor();
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        private void GetDataALSSensors()
        {
            // Stays 0 when the sensor is not flagged as present, so the label then shows 0.
            int Ans = 0;

            if (StatusSensors == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_SENSOR_STATUS.SENSOR_EXIST)
            {
                cALSSensor.GetDataALSSensor(out Ans);
            }

            textBlock_ALC.Text = Ans.ToString();
        }

        private void GetSIMStatus()
        {
            string stSIMStatus = "";
            int errCode;

			// The DWORD comes back as a string. An empty string means the read failed and is
			// reported with its error code.
			m_UtilTestCVB.GetRegistryDWORD("Radio Ready State", (int)CCmdDef.HKEY_LOCAL_MACHINE, "System\\State\\Phone", out stSIMStatus, out errCode);

            if (stSIMStatus.ToString() == "")
            {
                MessageBox.Show("GetRegistry Reg Error =>" + errCode, "SIM", MessageBoxButton.OK);

                // Returning here leaves bIsSIMPass at its default of false, which blocks the
                // automatic move to RESULT.
                return;
            }

            // Any value other than the two known states leaves the label and bIsSIMPass unchanged.
            int iSIMStatus = int.Parse(stSIMStatus);

            if (iSIMStatus == (int)GALRALIO_FM_PhoneInfo.SIM_READY.READY_FOR_SIM)
            {
                textBlock_SIM.Foreground = new SolidColorBrush(Colors.Blue);
                textBlock_SIM.Text = "Pass";

                bIsSIMPass = true;
            }
            else if (iSIMStatus == (int)GALRALIO_FM_PhoneInfo.SIM_READY.Not_READY_FOR_SIM)
            {
                textBlock_SIM.Foreground = new SolidColorBrush(Colors.Red);
                textBlock_SIM.Text = "Fail";

                bIsSIMPass = false;
            }
        }

        private void GetDataPROXISensors()
        {
            // Readings that match neither FAR nor NEAR leave the label and border as they were.
            int bIsFar = 0;

            if (StatusSensors == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_SENSOR_STATUS.SENSOR_EXIST)
            {
                cProximity.GetDataProxiSensor(out bIsFar);
            }

            if (bIsFar == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_FAR)
            {
                textBlock_Proximity.Text = "FAR";
                border_Proximity.Background = new SolidColorBrush(Colors.Blue);
            }
            else if (bIsFar == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_NEAR)
            {
                textBlock_Proximity.Text = "NEAR";                
                border_Proximity.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Runs on CompositionTarget.Rendering, so it polls the ALS, proximity and compass once per
        /// rendered frame.
        /// </summary>
        private void OnTimedEvent(object source, EventArgs e)
        {
            int heading = 0;
            int headingAccuracy = 0;
            int ax = 0;
            int ay = 0;
            int az = 0;

            if (StatusSensors == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_SENSOR_STATUS.SENSOR_EXIST)
            {
                GetDataALSSensors();
                GetDataPROXISensors();
            }

            cCompass.GetDataCompassSensor(out heading, out headingAccuracy, out ax, out ay, out az);

            // Headings outside 0 to 359 are ignored, so the needle and labels keep their last
            // values.
            if ((heading >= 0) && (heading < 360))
            {
                double turn = heading - drawingDegree;   // the shorter way round, across north too
                // Folds the turn into the range -180 to 180. For example, heading 10 with
                // drawingDegree 350 gives turn -340, which becomes 20.
                if (Math.Abs(turn) > 180) turn -= Math.Sign(turn) * 360;
                // Adding 360 before the modulo keeps the result non-negative. Continuing the
                // example: (350 + 0.1*20 + 360) % 360 = 352.
                drawingDegree = (drawingDegree + smoothingFactor * turn + 360) % 360;

                double diffAngle = drawingDegree;

                // A jump of more than 180 from the last frame means the value wrapped past north.
                // For example, moving from 359 to 1 gives diffAngle 360 - 1 = 359 instead of 1.
                if (Math.Abs(drawingDegree - bufdrawingDegree) > 180)
                {
                    diffAngle = 360.0 - drawingDegree;
                }

                // Negated so the dial turns against the heading.
                rotateTransform.Angle = -diffAngle;

                // Remembered so the next frame can detect a wrap.
                bufdrawingDegree = drawingDegree;
                textBlock_THETA.Text = ((int)drawingDegree).ToString();
                textBlock_HDST.Text = headingAccuracy.ToString();
            }
        }

        public void CompassInit()
        {
            cCompass.OpenCompassSensor();
            cCompass.StatusCompassSensor();

            CreateALSSensors();
            CreatePROXISensors();
			GetSIMStatus();

            // Starts per-frame polling; button_Cancel_Click removes this handler.
            CompositionTarget.Rendering += new EventHandler(OnTimedEvent);
            }

        public void KeyInit_Main()
        {
            // Outside auto test this button leaves the page. In auto test it jumps straight to
            // RESULT, even with keys unchecked.
            button_CancelMain.Click += (s1, e1) =>
            {
                if (Auto_All_Test.bIsAutoAllTest == false)
                {
                    this.button_Cancel_Click(this, new RoutedEventArgs());
                }
                else
                {
                    this.ScreenMode = "RESULT";
                }
            };

            //Not checked key item.
            var keyitems_main = new List<KeyItem_Quatadex>(){
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode= 91, LG_Checked = false, LG_KeyBlock = border_Home},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=124, LG_Checked = false, LG_KeyBlock = border_Search},
                new KeyItem_Quatadex(){ LG_Key = Key.Escape,    LG_PlatformKeyCode= 27, LG_Checked = false, LG_KeyBlock = border_Back},

                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=131, LG_Checked = false, LG_KeyBlock = border_Camera1},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=130, LG_Checked = false, LG_KeyBlock = border_Camera2},

                new KeyItem_Quatadex(){ LG_Key = Key.F6,        LG_PlatformKeyCode=117, LG_Checked = false, LG_KeyBlock = border_UP},
                new KeyItem_Quatadex(){ LG_Key = Key.F7,        LG_PlatformKeyCode=118, LG_Checked = false, LG_KeyBlock = border_DW},
            };

            
            // Lists are built unchecked and are never reset, so a key's checked state lasts for
            // the page's lifetime.
            KeyItems_Main = keyitems_main;

            // This model gets a different layout for the UP and DW blocks. QWertyTest is preset to
            // true so that only the main keys are required.
            if (MODeviceName == "SELSALIO-E900")
            {

                border_UP.HorizontalAlignment = HorizontalAlignment.Left;
                border_DW.HorizontalAlignment = HorizontalAlignment.Left;

                QWertyTest = true;
            }
        }

        public void KeyInit_Qwerty()
        {
            //Not checked key item.
            var keyitems_qwerty = new List<KeyItem_Quatadex>(){
                new KeyItem_Quatadex(){ LG_Key = Key.Q,         LG_PlatformKeyCode=81,  LG_Checked = false, LG_KeyBlock = border_Q},
                new KeyItem_Quatadex(){ LG_Key = Key.A,         LG_PlatformKeyCode=65,  LG_Checked = false, LG_KeyBlock = border_A},
                new KeyItem_Quatadex(){ LG_Key = Key.W,         LG_PlatformKeyCode=87,  LG_Checked = false, LG_KeyBlock = border_W},
                new KeyItem_Quatadex(){ LG_Key = Key.S,         LG_PlatformKeyCode=83,  LG_Checked = false, LG_KeyBlock = border_S},
                new KeyItem_Quatadex(){ LG_Key = Key.Z,         LG_PlatformKeyCode=90,  LG_Checked = false, LG_KeyBlock = border_Z},
                new KeyItem_Quatadex(){ LG_Key = Key.E,         LG_PlatformKeyCode=69,  LG_Checked = false, LG_KeyBlock = border_E},
                new KeyItem_Quatadex(){ LG_Key = Key.D,         LG_PlatformKeyCode=68,  LG_Checked = false, LG_KeyBlock = border_D},
                new KeyItem_Quatadex(){ LG_Key = Key.X,         LG_PlatformKeyCode=88,  LG_Checked = false, LG_KeyBlock = border_X},
                new KeyItem_Quatadex(){ LG_Key = Key.R,         LG_PlatformKeyCode=82,  LG_Checked = false, LG_KeyBlock = border_R},
                new KeyItem_Quatadex(){ LG_Key = Key.F,         LG_PlatformKeyCode=70,  LG_Checked = false, LG_KeyBlock = border_F},
                new KeyItem_Quatadex(){ LG_Key = Key.C,         LG_PlatformKeyCode=67,  LG_Checked = false, LG_KeyBlock = border_C},
                new KeyItem_Quatadex(){ LG_Key = Key.T,         LG_PlatformKeyCode=84,  LG_Checked = false, LG_KeyBlock = border_T},
                new KeyItem_Quatadex(){ LG_Key = Key.G,         LG_PlatformKeyCode=71,  LG_Checked = false, LG_KeyBlock = border_G},
                new KeyItem_Quatadex(){ LG_Key = Key.V,         LG_PlatformKeyCode=86,  LG_Checked = false, LG_KeyBlock = border_V},
                new KeyItem_Quatadex(){ LG_Key = Key.Y,         LG_PlatformKeyCode=89,  LG_Checked = false, LG_KeyBlock = border_Y},
                new KeyItem_Quatadex(){ LG_Key = Key.H,         LG_PlatformKeyCode=72,  LG_Checked = false, LG_KeyBlock = border_H},
                new KeyItem_Quatadex(){ LG_Key = Key.B,         LG_PlatformKeyCode=66,  LG_Checked = false, LG_KeyBlock = border_B},
                new KeyItem_Quatadex(){ LG_Key = Key.U,         LG_PlatformKeyCode=85,  LG_Checked = false, LG_KeyBlock = border_U},
                new KeyItem_Quatadex(){ LG_Key = Key.J,         LG_PlatformKeyCode=74,  LG_Checked = false, LG_KeyBlock = border_J},
                new KeyItem_Quatadex(){ LG_Key = Key.N,         LG_PlatformKeyCode=78,  LG_Checked = false, LG_KeyBlock = border_N},
                new KeyItem_Quatadex(){ LG_Key = Key.I,         LG_PlatformKeyCode=73,  LG_Checked = false, LG_KeyBlock = border_I},
                new KeyItem_Quatadex(){ LG_Key = Key.K,         LG_PlatformKeyCode=75,  LG_Checked = false, LG_KeyBlock = border_K},
                new KeyItem_Quatadex(){ LG_Key = Key.M,         LG_PlatformKeyCode=77,  LG_Checked = false, LG_KeyBlock = border_M},
                new KeyItem_Quatadex(){ LG_Key = Key.O,         LG_PlatformKeyCode=79,  LG_Checked = false, LG_KeyBlock = border_O},
                new KeyItem_Quatadex(){ LG_Key = Key.L,         LG_PlatformKeyCode=76,  LG_Checked = false, LG_KeyBlock = border_L},
                new KeyItem_Quatadex(){ LG_Key = Key.P,         LG_PlatformKeyCode=80,  LG_Checked = false, LG_KeyBlock = border_P},
                new KeyItem_Quatadex(){ LG_Key = Key.Shift,     LG_PlatformKeyCode=16,  LG_Checked = false, LG_KeyBlock = border_Caps},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=207, LG_Checked = false, LG_KeyBlock = border_Fn},
                new KeyItem_Quatadex(){ LG_Key = Key.Enter,     LG_PlatformKeyCode=13,  LG_Checked = false, LG_KeyBlock = border__E},
                new KeyItem_Quatadex(){ LG_Key = Key.Space,     LG_PlatformKeyCode=32,  LG_Checked = false, LG_KeyBlock = border_Space},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=190, LG_Checked = false, LG_KeyBlock = border_Period},
                new KeyItem_Quatadex(){ LG_Key = Key.Left,      LG_PlatformKeyCode=37,  LG_Checked = false, LG_KeyBlock = border__L},
                new KeyItem_Quatadex(){ LG_Key = Key.Up,        LG_PlatformKeyCode=38,  LG_Checked = false, LG_KeyBlock = border__U},
                new KeyItem_Quatadex(){ LG_Key = Key.Down,      LG_PlatformKeyCode=40,  LG_Checked = false, LG_KeyBlock = border__D},
                new KeyItem_Quatadex(){ LG_Key = Key.Back,      LG_PlatformKeyCode=8,   LG_Checked = false, LG_KeyBlock = border__B},
                new KeyItem_Quatadex(){ LG_Key = Key.Right,     LG_PlatformKeyCode=39,  LG_Checked = false, LG_KeyBlock = border__R},
                new KeyItem_Quatadex(){ LG_Key = Key.F11,       LG_PlatformKeyCode=122, LG_Checked = false, LG_KeyBlock = border_Sym},

                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=202, LG_Checked = false, LG_KeyBlock = border__S},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=199, LG_Checked = false, LG_KeyBlock = border_ae},
                new KeyItem_Quatadex(){ LG_Key = Key.Unknown,   LG_PlatformKeyCode=188, LG_Checked = false, LG_KeyBlock = border_Comma},
            };

            // Each item pairs a platform key code with the border that shows its state; the key
            // handlers match on the code only.
            KeyItems_Qwerty = keyitems_qwerty;
		}

		public void KeyInit_Result()
        {
			// Handlers run in the order they were added, so the result is recorded before
			// button_Cancel_Click navigates away.
			btnPass.Click += (m, n) =>
			{
				cTestResult.SetResult((uint)GALRALIO_FM_CM.TEST_KEY.RESULT, (byte)GALRALIO_FM_CM.RESULT.SUCCESS);
			};
			btnPass.Click += new RoutedEventHandler(this.button_Cancel_Click);
			this.btnFail.Click += (m, n) =>
			{
                // Sets the shared auto-test stop flag before recording FAIL.
                Auto_All_Test.bTestStop = true;
                cTestResult.SetResult((uint)GALRALIO_FM_CM.TEST_KEY.RESULT, (byte)GALRALIO_FM_CM.RESULT.FAIL);
			};
			btnFail.Click += new RoutedEventHandler(this.button_Cancel_Click);
        }

        /// <summary>
        /// Handed focus straight back, so the cancel button keeps focus while the main grid is
        /// shown.
        /// </summary>
        void button_Cancel_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }

        public string ScreenMode
        {
            get
            {
                return _ScreenMode;
            }
            set
            {
                // The value is stored before the switch runs, so an unknown string is kept in
                // ScreenMode but changes no layout.
                switch (_ScreenMode = value)
                {
                    case "MAIN":
                        this.KeyItems = KeyItems_Main;
                        
                        // The add, the focus handler and the focus call happen only when the grid
                        // is absent, so repeated MAIN sets do not stack LostFocus handlers.
                        if (LayoutRoot.Children.Contains(ContentGrid_Main) == false)
                        {
                            LayoutRoot.Children.Add(ContentGrid_Main);

                            if (Auto_All_Test.bIsAutoAllTest == true)
                            {
                                // In auto test the cancel button is pushed partly off the visible
                                // area but still holds focus.
                                button_CancelMain.Margin = new Thickness(-200, -200, 0, 0);
                            }

                            //Prevents the focus changed by pressing button. ( Search button for Honey )
                            button_CancelMain.LostFocus += new RoutedEventHandler(button_Cancel_LostFocus);
                            button_CancelMain.Focus();
                        }
                        
                        if (LayoutRoot.Children.Contains(ContentGrid_Qwerty) == true)
                        {
                            LayoutRoot.Children.Remove(ContentGrid_Qwerty);
                        }

                        break;

                    case "QWERTY":
                        this.KeyItems = KeyItems_Qwerty;
                        
                        if (LayoutRoot.Children.Contains(ContentGrid_Qwerty) == false)
                        {
                            LayoutRoot.Children.Add(ContentGrid_Qwerty);
                        }

                        // Detaching LostFocus here lets the QWERTY grid take focus.
                        if (LayoutRoot.Children.Contains(ContentGrid_Main) == true)
                        {
                            LayoutRoot.Children.Remove(ContentGrid_Main);

                            button_CancelMain.LostFocus -= new RoutedEventHandler(button_Cancel_LostFocus);
                        }

                        break;

                    // RESULT freezes whatever key grid is showing, stops key tracking and keyboard
                    // polling, then overlays the result grid.
                    case "RESULT":
                        if (LayoutRoot.Children.Contains(ContentGrid_Main) == true)
                        {
                            ContentGrid_Main.IsHitTestVisible = false;
                        }

                        if (LayoutRoot.Children.Contains(ContentGrid_Qwerty) == true)
                        {
                            ContentGrid_Qwerty.IsHitTestVisible = false;
                        }

                        this.KeyDown -= new KeyEventHandler(PhoneApplicationPage_KeyDown);
                        this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);
                        DT.Stop();
                        LayoutRoot.Children.Add(ContentGrid_Result);

                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Set true once every key on the MAIN and QWERTY screens, respectively, has been released.
        /// </summary>
        private bool MainTest { get; set; }
        private bool QWertyTest { get; set; }
        /// <summary>
        /// Last keyboard state seen by the timer; it starts false, which matches the initial MAIN
        /// screen.
        /// </summary>
        private bool IsQWerty { get; set; }

        private string _ScreenMode;
        /// <summary>
        /// Set only by GetSIMStatus; it stays false unless the registry reports the ready state.
        /// </summary>
        private bool bIsSIMPass;

        /// <summary>
        /// drawingDegree is the smoothed heading in the range 0 to 360, and bufdrawingDegree holds
        /// last frame's value for wrap detection.
        /// </summary>
        double bufdrawingDegree;
        double drawingDegree = 0.0;

        private UtilTestCVB m_UtilTestCVB;

        /// <summary>
        /// Polls the keyboard state. It is started on Loaded and stopped when the page enters
        /// RESULT or is cancelled.
        /// </summary>
        private DispatcherTimer DT;
    }
}
