/*
 * A factory-test page opens the ambient light and proximity sensors when it is built, then on
 * every rendered frame reads both. It shows the light value as a number and the proximity state as
 * FAR or NEAR. One status field, set by the enable and disable buttons, gates those per-frame
 * reads and is pushed to both sensors. The exit button and the back key close both sensor handles
 * and unhook the frame handler. The exit button only does this when there is a page to go back to.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Devices.Sensors;
using System.Windows.Navigation;


namespace FactoryMenu
{
    public partial class ALSPROXISensors : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        /// <summary>
        /// Starts ON, so both sensors are switched on as they are created and frame reads begin at
        /// once.
        /// </summary>
        int StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
        COM_Proximity cProximity = COM_Proximity.Default;
        COM_ALSSensor cALSSensor = COM_ALSSensor.Default;

        public ALSPROXISensors()
        {
            InitializeComponent();
            CreateALSSensors(); //建立ALSSensors
            CreatePROXISensors();//建立PROXISensors
            // Rendering fires once per frame, so readings refresh at display rate; the handler is
            // removed again on exit and back key.
            System.Windows.Media.CompositionTarget.Rendering += this.OnTimedEvent;
        }
        private void OnTimedEvent(object source, EventArgs e)
        {
            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
            {
                GetDataALSSensors();
                GetDataPROXISensors();
            }
        }
        private void CreatePROXISensors()
        {
            cProximity.OpenProxiSensor();
            cProximity.StatusProxiSensor(StatusSensors);
        }
        private void CreateALSSensors()
        {
            cALSSensor.OpenALSSensor();
            cALSSensor.StatusALSSensor(StatusSensors);
        }
        private void GetDataALSSensors()
        {
            // When the sensors are off, the zero default is what gets displayed.
            int uValue = 0;
            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
            {
                cALSSensor.GetDataALSSensor(out uValue);
            }
            ALS.Text = uValue + "";
        }
        private void GetDataPROXISensors()
        {
            int iGetValue = 0;
            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
            {
                cProximity.GetDataProxiSensor(out iGetValue);
            }

            // A value matching neither constant leaves the previous text on screen.
            if (iGetValue == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_FAR)
            {
                PROXIMITY.Text = "FAR";
            }
            else if (iGetValue == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_NEAR)
            {
                PROXIMITY.Text = "NEAR";
            }
        }
        private void exit_click(object sender, RoutedEventArgs e)
        {
            if (this.NavigationService.CanGoBack)
            {
                cProximity.CloseHandleSensor();
                cALSSensor.CloseHandleSensor();
                System.Windows.Media.CompositionTarget.Rendering -= this.OnTimedEvent;
                this.NavigationService.GoBack();
            }
            else
            {
                // With no back entry, an Escape key press is simulated instead, and the handles
                // and frame handler are left open.
                Keybd_event kb = Keybd_event.Default;
                kb.KeyPress((int)KeyCode.VK_ESCAPE);
            }
        }
        private void Enabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
            cProximity.StatusProxiSensor(StatusSensors);
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        private void Disabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_OFF;
            cProximity.StatusProxiSensor(StatusSensors);
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cProximity.CloseHandleSensor();
            cALSSensor.CloseHandleSensor();
            System.Windows.Media.CompositionTarget.Rendering -= this.OnTimedEvent;
            // The back navigation itself is not cancelled; disabling the page just blocks further
            // input after the handles close.
            this.IsEnabled = false;
        }
        private void Rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            var rectangle = sender as System.Windows.Shapes.Rectangle;
            rectangle.Stroke = Resources["PhoneForegroundBrush"] as System.Windows.Media.SolidColorBrush;
        }
    }
}
