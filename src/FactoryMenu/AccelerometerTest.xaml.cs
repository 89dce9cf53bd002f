/*
 * Runs an accelerometer check page: once the tester dismisses the "Put on the floor" prompt with
 * OK, each sensor reading is passed from the sensor callback to the UI thread and processed by
 * MyReadingChanged. The first 150 readings feed running averages of roll and pitch. If either
 * average lies outside ±3 degrees, the Calibrate button is enabled, and pressing it calls the
 * compass calibration and forces the success state. After that, tilting past ±20 degrees each way
 * marks both sides, and in auto-all-test mode the Pass and Fail buttons appear. StateCountBoot,
 * StateCountCal and the count fields are shared across readings. Exit stops the sensor before
 * navigating back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Microsoft.Xna.Framework.Media;
using System.Resources;
using System.Threading;

using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;


namespace FactoryMenu
{
    public partial class AccelerometerTest : PhoneApplicationPage
    {
        private GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;
        private COM_Compass cCompass = COM_Compass.Default;

        /// <summary>
        /// Weight of each new target in the exponential smoothing of the image position: with
        /// drawingX at 0 and a target of 100, the position becomes 10, then 19, then 27.1, moving
        /// 10% of the remaining gap per reading.
        /// </summary>
        private const double smoothingFactor = 0.1;
        
        private Popup myPopup = null;
        private bool bIsExistMyPopup = false;

        /// <summary>
        /// Null means the sensor has not been started or has already been stopped; OnNavigatedTo
        /// creates one only while this is null.
        /// </summary>
        private Accelerometer Acalibration = null;

        /// <summary>
        /// The running averages halve on each step, so recent readings dominate: starting from 0
        /// with Roll 4 twice, CalRollAve goes 2 then 3. They stop changing after 150 readings.
        /// </summary>
        private double CalRollAve = 0.0;
        private double CalPitchAve = 0.0;
        private int onesecCount = 0;
        private bool bCalibrateClick = false;
        private bool bLeftCheck = false;
        private bool bRightCheck = false;
        private bool bPassFail = false;

        /// <summary>
        /// Lets only the first accepted reading block the sensor callback thread for 500 ms.
        /// </summary>
        private bool Onlyone = false;
        /// <summary>
        /// Set only when the Loaded message box returns OK; until then every reading is ignored.
        /// </summary>
        private bool MSGResult = false;

        /// <summary>
        /// Turns true at the 149th counted reading and is never cleared, so the level check runs on
        /// every reading after that.
        /// </summary>
        private bool checkcount = false;

        /// <summary>
        /// Set by Calibration_Click and consumed by the next reading, so CalStart runs on the UI
        /// thread inside MyReadingChanged.
        /// </summary>
        private bool bCalstart = false;

        /// <summary>
        /// UNKNOWN becomes NOTBOOT at the end of the first processed reading, and the second
        /// reading opens the popup and moves to LASTBOOT, so the popup opens once.
        /// </summary>
        private statebootnum StateCountBoot = statebootnum.UNKNOWN;
        private enum statebootnum
        {
            UNKNOWN,
            NOTBOOT,
            FIRSTBOOT,
            LASTBOOT,
        }

        private stateCountCal StateCountCal = stateCountCal.CAL_UNKNOWN;
        /// <summary>
        /// Declaration order matters because the code compares with &lt;=: CAL_UNKNOWN and CAL_FAIL
        /// both mean the level check has not passed, and CAL_SUCCESS is still below CAL_DONE.
        /// </summary>
        private enum stateCountCal
        {
            CAL_UNKNOWN,
            CAL_FAIL,
            CAL_SUCCESS,
            CAL_DONE,
        }

        /// <summary>
        /// Smoothed offsets kept between readings, so the image glides toward the latest target
        /// rather than jumping.
        /// </summary>
        private double drawingX;
        private double drawingY;

        public AccelerometerTest()
        {
            InitializeComponent();
            InitPopup();

            // Pass and Fail start hidden outside auto-all-test mode; inside it they stay in their
            // markup state until both tilts are seen.
            if(!Auto_All_Test.bIsAutoAllTest)
            {
                this.btnPass.Visibility = Visibility.Collapsed;
                this.btnFail.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raised on the sensor's thread, so nothing here touches controls; the work is queued to
        /// the dispatcher instead.
        /// </summary>
        private void Acc_ReadingChanged(object sender, AccelerometerReadingEventArgs e)
        {
            if (MSGResult)
            {
                if (!Onlyone)
                {
                    Thread.Sleep(500);
                    Onlyone = true;
                }

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    MyReadingChanged(e);
                });
            }
        }

        /// <summary>
        /// Pitch is atan(Y / sqrt(X²+Z²)) in degrees, and Roll is the same with X. Lying flat at
        /// (0, 0, -1) gives 0 and 0, and X=0.5, Z=-0.866 gives a roll of about 30.
        /// </summary>
        private void MyReadingChanged(AccelerometerReadingEventArgs e)
        {
            double xLoc;
            double yLoc;
            double zLoc;
            double canvasX = 0;
            // canvasY is the base top offset that the smoothed Y is subtracted from; canvasX has
            // no base.
            double canvasY = 340;

            double Pitch = Math.Atan(e.Y / Math.Sqrt((e.X * e.X) + (e.Z * e.Z))) * 180 / Math.PI;
            double Roll = Math.Atan(e.X / Math.Sqrt((e.Y * e.Y) + (e.Z * e.Z))) * 180 / Math.PI;

            // Scales g to pixel-like units; the later division by 5 turns the same values into
            // g×100 for the labels.
            xLoc = e.X * 500;
            yLoc = e.Y * 500;
            zLoc = e.Z * 500;

            if (bCalstart)
            {
                CalStart();
                bCalstart = false;
            }

            // Reached on the second processed reading, because NOTBOOT is only set at the end of
            // the first.
            if (StateCountBoot == statebootnum.NOTBOOT)
            {
                myPopup.IsOpen = true;
                bIsExistMyPopup = true;
                StateCountBoot = statebootnum.LASTBOOT;
            }

            if (onesecCount < 150)
            {
                onesecCount++;
                CalRollAve = (CalRollAve + Roll) / 2;
                CalPitchAve = (CalPitchAve + Pitch) / 2;
                // The count is incremented before this test, so the flag turns on at the 149th
                // reading and one more reading is still averaged.
                if (onesecCount >= 149)
                    checkcount = true;
            }

            if (checkcount)
            {
                // Either average past ±3 degrees, while the state is still unknown or failed,
                // enables the Calibrate button and shows FAIL. Because the averages are frozen by
                // now, this repeats on each reading until Calibration_Click forces CAL_SUCCESS.
                if (((CalPitchAve >= 3) || (CalRollAve >= 3) || (CalPitchAve <= -3) || (CalRollAve <= -3)) && (StateCountCal <= stateCountCal.CAL_FAIL))
                {
                    bCalibrate.Opacity = 1.0;
                    bCalibrateClick = true;

                    if (bIsExistMyPopup)
                    {
                        // Sleeps on the UI thread before closing the popup.
                        Thread.Sleep(500);
                        myPopup.IsOpen = false;
                        bIsExistMyPopup = false;
                    }

                    CalBool.Text = "FAIL";
                    StateCountCal = stateCountCal.CAL_FAIL;
                }
                else if (StateCountCal <= stateCountCal.CAL_FAIL)
                {
                    StateCountCal = stateCountCal.CAL_SUCCESS;
                }

                // Reached after a level average or after Calibration_Click. It resets both arrows,
                // dims and disables Calibrate, and moves to CAL_DONE, so this block runs once.
                if (StateCountCal == stateCountCal.CAL_SUCCESS)
                {
                    RightArrow.Foreground = new SolidColorBrush(Colors.Black);
                    LeftArrow.Foreground = new SolidColorBrush(Colors.Black);

                    bCalibrate.Opacity = 0.3;
                    bCalibrateClick = false;

                    if (bIsExistMyPopup)                // popup
                    {
                        Thread.Sleep(500);
                        myPopup.IsOpen = false;
                        bIsExistMyPopup = false;
                    }

                    CalBool.Text = "SUCCESS";

                    StateCountCal = stateCountCal.CAL_DONE;
                }
            }

            if (StateCountCal == stateCountCal.CAL_DONE)
            {
                #region DirectionCheck
                // Roll above 20 sets bLeftCheck and reddens RightArrow, and roll below -20 sets
                // bRightCheck and reddens LeftArrow. Neither flag is ever cleared, so one reading
                // past each threshold is enough.
                if (Roll > 20)
                {
                    bLeftCheck = true;
                    RightArrow.Foreground = new SolidColorBrush(Colors.Red);
                }

                if (Roll < -20)
                {
                    bRightCheck = true;
                    LeftArrow.Foreground = new SolidColorBrush(Colors.Red);
                }

                // Only in auto-all-test mode do both tilts reveal and enable Pass and Fail.
                if (bLeftCheck && bRightCheck && Auto_All_Test.bIsAutoAllTest)
                {
                    this.btnPass.Visibility = Visibility.Visible;
                    this.btnFail.Visibility = Visibility.Visible;
                    this.btnPass.IsEnabled = true;
                    this.btnFail.IsEnabled = true;
                }

                #endregion
                #region ImageMove

                // Limits the horizontal target: X=0.6 gives 300, which is clamped to 222.
                if ((xLoc) < -208)
                    xLoc = -207;
                if ((xLoc) > 223)
                    xLoc = 222;

                if ((xLoc > -210) && (xLoc < 230))
                {
                    drawingX = ((xLoc) * smoothingFactor) + (drawingX * (1.0 - smoothingFactor));
                    // canvasX is reset to 0 on each call, so the left edge equals drawingX.
                    Canvas.SetLeft(Calangle, (canvasX = canvasX + drawingX));
                }

                if ((yLoc) < -406)
                    yLoc = -405;
                if ((yLoc) > 335)
                    yLoc = 334;

                if ((yLoc > -410) && (yLoc < 340))
                {
                    drawingY = ((yLoc) * smoothingFactor) + (drawingY * (1.0 - smoothingFactor));
                    // Top is 340 minus the smoothed Y, so positive Y moves the image up; a
                    // drawingY of 100 puts it at 240.
                    Canvas.SetTop(Calangle, (canvasY = canvasY - drawingY));
                }

                #endregion
            }

            // Display values are g×100: X=0.25 gives 125 before and 25.0 after.
            xLoc /= 5;
            yLoc /= 5;
            zLoc /= 5;

            textValueX.Text = xLoc.ToString("0.0");
            textValueY.Text = yLoc.ToString("0.0");
            textValueZ.Text = zLoc.ToString("0.0");

            // "00.0" pads to two integer digits, so 5.4 shows as 05.4 and -3.2 as -03.2.
            TB_RollValue.Text = Roll.ToString("00.0");
            TB_PitchValue.Text = Pitch.ToString("00.0");

            if (StateCountBoot == statebootnum.UNKNOWN)
                StateCountBoot = statebootnum.NOTBOOT;
        }

        /// <summary>
        /// A sensor is created and subscribed only while the field is null; if Start throws, only a
        /// message box is shown.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (Acalibration == null)
            {
                Acalibration = new Accelerometer();
                Acalibration.ReadingChanged += new EventHandler<AccelerometerReadingEventArgs>(Acc_ReadingChanged);

                try
                {
                    Acalibration.Start();
                }
                catch
                {
                    MessageBox.Show("accelerometer.Start Failed");
                }
            }
        }

        /// <summary>
        /// Stops and unsubscribes the sensor, clears the field so later calls skip it, and disables
        /// the page. Removing with a new delegate works because delegates compare equal by target
        /// and method.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Acalibration != null)
            {
                try
                {
                    Acalibration.Stop();
                    Acalibration.ReadingChanged -= new EventHandler<AccelerometerReadingEventArgs>(Acc_ReadingChanged);
                    Acalibration = null;
                    this.IsEnabled = false;
                }
                catch
                {
                    MessageBox.Show("PhoneApplicationPage_BackKeyPress accelerometer.Stop Failed");
                }
            }
        }

        /// <summary>
        /// Only acts while the sensor exists: it attaches the back-key handler, runs it directly to
        /// stop the sensor, then navigates back.
        /// </summary>
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (Acalibration != null)
            {
                BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(PhoneApplicationPage_BackKeyPress);
                this.PhoneApplicationPage_BackKeyPress(this, new System.ComponentModel.CancelEventArgs());
                NavigationService.GoBack();
            }
        }

        private void btnPass_Click(object sender, RoutedEventArgs e)
        {
            // Records Pass for the accelerometer menu entry, then leaves through Exit.
            cTestResult.SetResult((uint)FactoryMenu.FM_Phone_Test_Menu_Type.Menu_Device_Accel, (int)Auto_All_Test.ResultName.Pass);
            Exit();
        }
    
        private void btnFail_Click(object sender, RoutedEventArgs e)
        {
            // Sets Auto_All_Test.bTestStop before recording Fail.
            Auto_All_Test.bTestStop = true;
            cTestResult.SetResult((uint)FactoryMenu.FM_Phone_Test_Menu_Type.Menu_Device_Accel, (int)Auto_All_Test.ResultName.Fail);
            Exit();
        }

        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            // Pulls focus back to btnExit so its KeyDown handler keeps receiving keys.
            this.btnExit.Focus();
        }

        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.PlatformKeyCode)
            {
                case 91:// back key
                    {
                        // Exits on this key only when bPassFail is false and the page is not in
                        // auto-all-test mode.
                        if (!bPassFail &&!Auto_All_Test.bIsAutoAllTest)
                        {
                            Exit();
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The message box blocks until dismissed; only OK lets readings be processed.
            MessageBoxResult m = MessageBox.Show("Put on the floor");

            if (m == MessageBoxResult.OK)
                MSGResult = true;

            this.btnExit.Focus();
        }

        private void Exit()
        {
            // Stops the sensor, detaches the focus handler so btnExit stops taking focus back,
            // closes any popup and navigates back.
            lock (this)
            {
                Thread.Sleep(300);
                btnExit.LostFocus -= new RoutedEventHandler(btnExit_LostFocus);

                if (Acalibration != null)
                {
                    try
                    {
                        Acalibration.Stop();
                        Acalibration.ReadingChanged -= new EventHandler<AccelerometerReadingEventArgs>(Acc_ReadingChanged);
                        Acalibration = null;
                        this.IsEnabled = false;
                    }
                    catch
                    {
                        MessageBox.Show("PhoneApplicationPage_BackKeyPress accelerometer.Stop Failed");
                    }
                }

                // Popup OFF
                if (bIsExistMyPopup)
                {
                    myPopup.IsOpen = false;
                    bIsExistMyPopup = false;
                }

                NavigationService.GoBack();
            }
        }

        private void Calibration_Click(object sender, RoutedEventArgs e)
        {
            // Only active after a FAIL. It queues CalStart for the next reading, opens a fresh
            // popup and forces CAL_SUCCESS, so the next reading shows SUCCESS and closes the
            // popup.
            if (bCalibrateClick)
            {
                bCalstart = true;

                if (StateCountCal <= stateCountCal.CAL_SUCCESS)
                {
                    InitPopup();
                    myPopup.IsOpen = true;
                    bIsExistMyPopup = true;
                    StateCountCal = stateCountCal.CAL_SUCCESS;
                }
            }
        }

        private void CalStart()
        {
            // Starts the accelerometer calibration through cCompass, then blocks the calling UI
            // thread for 900 ms.
            cCompass.OpenCalACC();
            Thread.Sleep(900);
        }

        private void InitPopup()
        {
            // Each call replaces the previous Popup with a new one holding a new AccPopup.
            myPopup = new Popup();
            myPopup.Child = new AccPopup();
        }
    }
}
