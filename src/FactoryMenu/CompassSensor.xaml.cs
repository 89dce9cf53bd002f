/*
 * Shows a live compass by polling the compass sensor once per rendered frame and turning a dial
 * toward a smoothed heading. The constructor opens the sensor, queries its status and then hooks
 * the frame callback. Each frame reads the heading, accuracy and x/y/z values, eases the stored
 * angle part of the way toward the heading and writes all readings to text blocks. Both the exit
 * button and the back key close the sensor handle and unhook the callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class CompassSensor : PhoneApplicationPage
    {
        #region Test Variables
        COM_Compass cCompass = COM_Compass.Default;

        /// <summary>
        /// Fraction of the remaining turn applied each frame, so the dial eases toward the heading
        /// instead of jumping.
        /// </summary>
        const double smoothingFactor = 0.1;
        /// <summary>
        /// Angle from the previous frame, used to detect when the smoothed angle wraps across
        /// 0/360.
        /// </summary>
        private double bufdrawingDegree = 0.0;
        private double drawingDegree = 0.0;
        #endregion

        public CompassSensor()
        {
            InitializeComponent();
            cCompass.OpenCompassSensor();
            cCompass.StatusCompassSensor();
            // Rendering is a static event, so it keeps calling OnTimedEvent until it is removed in
            // EXIT_Click or the back-key handler.
            CompositionTarget.Rendering += OnTimedEvent;
        }

        private void OnTimedEvent(object source, EventArgs e)
        {
            int heading=0;
            int headingAccuracy=0;
            int x=0;
            int y=0;
            int z=0;

            cCompass.GetDataCompassSensor(out heading, out headingAccuracy, out x, out y, out z);

            // Readings outside 0 to 359 are skipped, so the dial and text keep their last values.
            if((heading>=0)&&(heading<360)){
                double degrees =0;
                double turn = heading - this.drawingDegree;   // the shorter way round, across north too
                // Example: heading 10 and drawingDegree 350 give turn -340, which becomes 20, so
                // the new angle is (350 + 2 + 360) % 360 = 352.
                if (Math.Abs(turn) > 180) turn -= Math.Sign(turn) * 360;
                this.drawingDegree = (this.drawingDegree + smoothingFactor * turn + 360) % 360;
                degrees =this.drawingDegree;

                // On a frame where the stored angle wraps, for example from 359.5 to 0.5, the
                // rotation uses 360 minus the angle.
                if(Math.Abs(this.drawingDegree-this.bufdrawingDegree)>180){
                    degrees =360 - this.drawingDegree;
                }
                // The angle is negated so the dial turns against the heading.
                this.rotateTransform.Angle = 0 - degrees;
                this.bufdrawingDegree = this.drawingDegree;

                textValueTheta.Text= ((int)this.drawingDegree).ToString();
                textValueHDST.Text=headingAccuracy.ToString();
                textBlockX.Text=x.ToString();
                textBlockY.Text=y.ToString();
                textBlockZ.Text=z.ToString();
            }
        }
        private void EXIT_Click(object sender, RoutedEventArgs e){
            cCompass.CloseHandleSensor();
            CompositionTarget.Rendering -= OnTimedEvent;
            this.NavigationService.GoBack();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cCompass.CloseHandleSensor();
            CompositionTarget.Rendering -= OnTimedEvent;
            // The event is not cancelled, so the default back navigation still happens.
            this.IsEnabled = false;
        }

 
   }
}
