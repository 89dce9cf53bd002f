/*
 * Drives an accelerometer calibration check page. Once the user confirms a prompt, each sensor
 * reading is marshalled to the UI thread, converted to roll and pitch angles, and fed into a
 * running average. On the 149th reading the averages decide the result: a failure enables the
 * calibrate button, and a success lets tilts past 20 degrees mark the arrows while a marker
 * element follows the smoothed reading. A popup is open while the result is pending and is closed
 * when one is reached. The sensor is started on navigation and stopped by the exit paths, which
 * also close the popup before navigating back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Media;
using System.IO.IsolatedStorage;
using Microsoft.Devices.Sensors;
using System.Windows.Media.Animation;
using Microsoft.Phone.Media;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using System.ComponentModel;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Tasks;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Navigation;


namespace FactoryMenu
{
    public partial class AccelerometerSensor : PhoneApplicationPage
    {
        /// <summary>
        /// The order of these values matters: the reading handler compares states with &lt;=, so
        /// UNKNOWN and FAIL both count as not yet calibrated, and SUCCESS is a one-reading step
        /// before DONE.
        /// </summary>
        private enum stateCountCal
        {
            CAL_UNKNOWN,
            CAL_FAIL,
            CAL_SUCCESS,
            CAL_DONE
        }
        /// <summary>
        /// Advanced only by the reading handler: UNKNOWN becomes NOTBOOT at the end of the first
        /// processed reading, and NOTBOOT opens the popup and becomes LASTBOOT on the second.
        /// </summary>
        private enum statebootnum
        {
            UNKNOWN,
            NOTBOOT,
            FIRSTBOOT,
            LASTBOOT,
        }

        /// <summary>
        /// Weight of each new reading in the exponential smoothing of the marker position; with
        /// 0.1, a reading of 100 moves a marker at 0 to 10, then 19, then 27.1.
        /// </summary>
        private const double smoothingFactor = 0.1;

        #region Variables
        private Popup myPopup;
        private bool bIsExistMyPopup;
        private Accelerometer eAccelerometer;
        /// <summary>
        /// Running averages in degrees where each new angle takes half the weight, so the starting
        /// zero fades out long before the 149th reading: roll values 2 and 2 give 1, then 1.5.
        /// </summary>
        private double CalRollAve;
        private double CalPitchAve;
        /// <summary>
        /// Counts processed readings up to 150; after that the averages no longer change, so a FAIL
        /// result is judged against frozen averages until the calibrate button is used.
        /// </summary>
        private int onesecCount = 0;
        private COM_Compass cCompass = COM_Compass.Default;
        private bool bCalibrateClick;
        private bool bLeftCheck;
        private bool bRightCheck;
        private bool bPassFail;
        /// <summary>
        /// Set after the single 500 ms pause taken before the first reading is forwarded.
        /// </summary>
        private bool Onlyone = false;
        /// <summary>
        /// Gates all reading processing; set only when the floor prompt in the Loaded handler
        /// returns OK.
        /// </summary>
        private bool MSGResult = false;
        private bool checkcount = false;
        /// <summary>
        /// Set by the calibrate button and consumed by the next reading, which runs CalStart on the
        /// UI thread.
        /// </summary>
        private bool bCalstart = false;
        private statebootnum StateCountBoot;
        private stateCountCal StateCountCal = stateCountCal.CAL_UNKNOWN;
        /// <summary>
        /// Smoothed marker offsets carried between readings; they start at 0.
        /// </summary>
        private double drawingX;
        private double drawingY;
        #endregion

        /// <summary>
        /// Calling InitPopup here makes sure myPopup exists before the reading handler or
        /// btnExit_Click touches it.
        /// </summary>
        public AccelerometerSensor()
        {
            
            InitializeComponent();
            InitPopup();

        }
        #region Accelerometer Method

        /// <summary>
        /// Raised by the sensor off the UI thread; readings are dropped until MSGResult is set, and
        /// the work is queued to the dispatcher because MyReadingChanged updates page controls.
        /// </summary>
        void Acc_ReadingChanged(object sender, AccelerometerReadingEventArgs e)
        {
            if (MSGResult)
            {
                if (Onlyone == false)
                {
                    // This pause blocks the sensor callback, not the UI, and happens only once per
                    // page instance.
                    Thread.Sleep(500);
                    Onlyone = true;
                }
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {

                        MyReadingChanged(e);

                    });
            }
        }
        #endregion
        void MyReadingChanged(AccelerometerReadingEventArgs e)
        {
            double valX, valY, valZ;
            valX = e.X * 500;
            valY = e.Y * 500;
            valZ = e.Z * 500;
            double left = 0;
            double top = 340;
            // For e.X = 0.5, e.Y = 0, e.Z = -0.866 the roll is atan(0.5 / 0.866) = 30 degrees and
            // the pitch is 0; pitch uses the same formula with X and Y swapped.
            double Rollvalue = Math.Atan(e.X / Math.Sqrt((e.Y * e.Y) + (e.Z * e.Z))) * 180 / Math.PI;
            double Pitchvalue = Math.Atan(e.Y / Math.Sqrt((e.X * e.X) + (e.Z * e.Z))) * 180 / Math.PI;


            // CalStart sleeps 900 ms, so the UI thread stalls during this reading.
            if (bCalstart == true)
            {
                CalStart();
                bCalstart = false;
            }

            // Because UNKNOWN only changes at the end of this method, the popup opens on the
            // second processed reading, not the first.
            if (StateCountBoot == statebootnum.NOTBOOT)
            {
                myPopup.IsOpen = true;
                bIsExistMyPopup = true;
                StateCountBoot = statebootnum.LASTBOOT;
            }

            if (onesecCount < 150)
            {
                onesecCount++;
                CalRollAve = (CalRollAve + Rollvalue) / 2;
                CalPitchAve = (CalPitchAve + Pitchvalue) / 2;
                // The result is first judged on the 149th reading; the 150th still updates the
                // averages before they freeze.
                if (onesecCount >= 149)
                {
                    checkcount = true;
                }
            }
            if (checkcount == true)
            {
                // Either average outside -3 to 3 degrees fails; the state test keeps a finished or
                // forced result from being overwritten.
                if ((CalPitchAve >= 3 || CalRollAve >= 3 || CalPitchAve <= -3 || CalRollAve <= -3)
                    && StateCountCal <= stateCountCal.CAL_FAIL)
                {
                    bCalibrate.Opacity = 1;
                    bCalibrateClick = true;
                    if (bIsExistMyPopup)
                    {
                        Thread.Sleep(500);
                        myPopup.IsOpen = false;
                        bIsExistMyPopup = false;
                    }
                    CalBool.Text = "FAIL";
                    StateCountCal = stateCountCal.CAL_FAIL;
                }
                else
                    if (StateCountCal <= stateCountCal.CAL_FAIL)
                    {
                        StateCountCal = stateCountCal.CAL_SUCCESS;
                    }

                // Also reached on the reading after Calibration_Click sets CAL_SUCCESS, skipping
                // the average test, because that state is above CAL_FAIL.
                if (StateCountCal == stateCountCal.CAL_SUCCESS)
                {
                    LeftArrow.Foreground = new SolidColorBrush(Colors.Black);
                    RightArrow.Foreground = new SolidColorBrush(Colors.Black);
                    bCalibrate.Opacity = 0.3;
                    bCalibrateClick = false;
                    if (bIsExistMyPopup)
                    {
                        Thread.Sleep(500);
                        myPopup.IsOpen = false;
                        bIsExistMyPopup = false;

                    }
                    CalBool.Text = "SUCCESS";
                    StateCountCal = stateCountCal.CAL_DONE;
                }
            }

            // A roll above 20 sets bLeftCheck but colors the right arrow, and a roll below -20
            // does the reverse; the arrows go back to black only in the success branch.
            if (StateCountCal == stateCountCal.CAL_DONE)
            {
                if (Rollvalue > 20)
                {
                    bLeftCheck = true;
                    RightArrow.Foreground = new SolidColorBrush(Colors.Red);
                }
                else if (Rollvalue < -20)
                {
                    bRightCheck = true;
                    LeftArrow.Foreground = new SolidColorBrush(Colors.Red);
                }

                // Clamp to -207..222 raw units (e.X times 500): e.X = 1 gives 500, which is held
                // at 222.
                if(valX < -208)
                {
                    valX = -207;
                }
                if(valX > 223)
                {
                    valX = 222;
                }

                if (valX > -210 && valX < 230)
                {
                    // left starts at 0, so the marker's left offset equals the smoothed value.
                    drawingX = (valX) * smoothingFactor + drawingX * (1.0 - smoothingFactor);
                    Canvas.SetLeft(Calangle, left += drawingX);

                }

                // Clamp to -405..334; since top starts at 340, the Canvas top is 340 minus the
                // smoothed Y, so a positive Y reading moves the marker up.
                if (valY < -406)
                {
                    valY = -405;
                }
                if (valY > 335)
                {
                    valY = 334;
                }

                if (valY > -410 && valY < 340)
                {
                    drawingY = valY * smoothingFactor + drawingY * (1.0 - smoothingFactor);
                    Canvas.SetTop(Calangle, top -= drawingY);

                }
            }

            // Dividing by 5 shows each axis as the reading times 100; in the DONE state X and Y
            // were clamped first, so e.X = 1 shows 44.4 rather than 100.0.
            valX /= 5;
            valY /= 5;
            valZ /= 5;


            textValueX.Text = valX.ToString("0.0");
            textValueY.Text = valY.ToString("0.0");
            textValueZ.Text = valZ.ToString("0.0");
            TB_RollValue.Text = Rollvalue.ToString("00.0");
            TB_PitchValue.Text = Pitchvalue.ToString("00.0");

            if (StateCountBoot == statebootnum.UNKNOWN)
            {
                
                StateCountBoot = statebootnum.NOTBOOT;
                

            }
        }

        #region Accelerometer Test functions
        /// <summary>
        /// Creates and starts the sensor only once; a failed Start is only reported in a message
        /// box, and because the object stays assigned a later navigation does not retry.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (eAccelerometer == null)
            {
                eAccelerometer = new Accelerometer();
                eAccelerometer.ReadingChanged += new
                    EventHandler<AccelerometerReadingEventArgs>(Acc_ReadingChanged);

                try
                {
                    eAccelerometer.Start();
                }
                catch
                {
                    MessageBox.Show("accelerometer.Start Failed");
                }
            }
        }


        /// <summary>
        /// Stops and releases the sensor and disables the page; once eAccelerometer is null, later
        /// calls do nothing.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            if (eAccelerometer != null)
            {
                try
                {
                    eAccelerometer.Stop();
                    eAccelerometer.ReadingChanged -= Acc_ReadingChanged;
                    eAccelerometer = null;
                    IsEnabled = false;
                }
                catch
                {
                    MessageBox.Show("PhoneApplicationPage_BackKeyPress accelerometer.Stop Failed");
                }
            }
        }

        /// <summary>
        /// Only acts while the sensor exists; attaching the handler means a later back key press
        /// runs it again, where it then does nothing because the sensor has been released.
        /// </summary>
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (eAccelerometer != null)
            {
                BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(PhoneApplicationPage_BackKeyPress);
                PhoneApplicationPage_BackKeyPress(this, new System.ComponentModel.CancelEventArgs());
                this.NavigationService.GoBack();
            }
        }
        #endregion
        /// <summary>
        /// Keeps focus on the exit button so its KeyDown handler keeps receiving keys; Exit
        /// detaches this before navigating.
        /// </summary>
        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
        }

        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            // Exits on platform key code 91 only when bPassFail and the auto test flag are both
            // false.
            if (e.PlatformKeyCode == 91 && bPassFail == false && Auto_All_Test.bIsAutoAllTest == false)
            {
                Exit();
            }
        }

        /// <summary>
        /// The prompt blocks until dismissed; only OK starts reading processing, and the button is
        /// focused so key input reaches btnExit_KeyDown.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Put on the floor");

            if (result == MessageBoxResult.OK)
            {
                MSGResult = true;
            }

            btnExit.Focus();
        }


        /// <summary>
        /// Shutdown path shared by the key handler and btnExit_Click: pause, drop the focus hook,
        /// stop the sensor, close the popup, then navigate back.
        /// </summary>
        private void Exit()
        {
            lock (this)
            {
                Thread.Sleep(300);
                btnExit.LostFocus -= btnExit_LostFocus;

                if (eAccelerometer != null)
                {
                    try
                    {
                        eAccelerometer.Stop();
                        eAccelerometer.ReadingChanged -= Acc_ReadingChanged;
                        eAccelerometer = null;
                        IsEnabled = false;
                    }
                    catch
                    {
                        MessageBox.Show("PhoneApplicationPage_BackKeyPress accelerometer.Stop Failed");
                    }
                }
                if (bIsExistMyPopup)
                {
                    myPopup.IsOpen = false;
                    bIsExistMyPopup = false;

                }

                this.NavigationService.GoBack();
            }
        }


        /// <summary>
        /// Only acts after a failed check has set bCalibrateClick; it sets bCalstart so the next
        /// reading runs CalStart, replaces the popup with a fresh open one and forces CAL_SUCCESS,
        /// which the next reading turns into DONE.
        /// </summary>
        private void Calibration_Click(object sender, RoutedEventArgs e)
        {
            if (bCalibrateClick == true)
            {
                bCalibrate.Background = new SolidColorBrush(Colors.Red);

                #region Calibration using Compass class
                bCalstart = true;
                if (StateCountCal <= stateCountCal.CAL_SUCCESS)
                {
                    InitPopup();
                    myPopup.IsOpen = true;
                    bIsExistMyPopup = true;
                    StateCountCal = stateCountCal.CAL_SUCCESS;
                }
                #endregion

            }

        }

        /// <summary>
        /// Runs from MyReadingChanged on the UI thread and blocks it for 900 ms after calling
        /// OpenCalACC.
        /// </summary>
        private void CalStart()
        {
            cCompass.OpenCalACC();
            Thread.Sleep(900);
        }

        /// <summary>
        /// Popup message.
        /// </summary>
        private void InitPopup()
        {
            // Each call builds a new Popup, so myPopup no longer refers to the previous instance.
            this.myPopup = new Popup();
            this.myPopup.Child = new AccPopup();
        }


        /// <summary>
        /// Ignored while the popup is open, so the page cannot be left while a result is pending.
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            if (myPopup.IsOpen == false)
                Exit();
        }

    }
}
