/*
 * Shows live proximity readings. The constructor opens the sensor through COM_Proximity.Default,
 * applies the current on/off status and hooks CompositionTarget.Rendering, so a reading is taken
 * once per rendered frame while the status is on. The Enabled and Disabled buttons switch that
 * status and pass it to the sensor; Exit and the back key unhook the frame handler and close the
 * sensor handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class PROXISensor : PhoneApplicationPage
    {
        public PROXISensor()
        {
            InitializeComponent();
            CreatePROXISensors();
            // Rendering is a static event, so the page stays subscribed until ExitButton_Click or
            // the back-key handler removes the handler.
            CompositionTarget.Rendering += OnTimedEvent;
        }

        int StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
        COM_Proximity cProximity = COM_Proximity.Default;
        private void Enabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
            cProximity.StatusProxiSensor(StatusSensors);
        }

        private void Disabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_OFF;
            cProximity.StatusProxiSensor(StatusSensors);
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Unhooking before CloseHandleSensor keeps a later frame from reading a closed sensor.
            CompositionTarget.Rendering -= OnTimedEvent;
            cProximity.CloseHandleSensor();
            this.NavigationService.GoBack();
        }

        private void OnTimedEvent(Object source, EventArgs e)
        {
            // When the status is off no read happens, and the text keeps the last value shown.
            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
            {
                GetDataPROXISensors();
            }
        }

        private void CreatePROXISensors()
        {
            cProximity.OpenProxiSensor();
            cProximity.StatusProxiSensor(StatusSensors);
        }

        private void GetDataPROXISensors()
        {
            Int32 iDataProxiSensor = 0;
            cProximity.GetDataProxiSensor(out iDataProxiSensor);

            // Any value other than the FAR or NEAR codes leaves the text unchanged.
            if (iDataProxiSensor == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_FAR)
            {
                textBlockPROXIValue.Text = "FAR";
            }
            else if (iDataProxiSensor == (int)GALRALIO_FM_HwSensor.GALRALIO_HW_PROX_SENSOR_DATA.PROX_IS_NEAR)
            {
                textBlockPROXIValue.Text = "NEAR";
            }
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CompositionTarget.Rendering -= OnTimedEvent;
            cProximity.CloseHandleSensor();
            // The back navigation is not cancelled; disabling the page blocks further button taps
            // while it leaves.
            this.IsEnabled = false;
        }


        private void Rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            Rectangle rectangle = sender as Rectangle;
            rectangle.Stroke = Resources["PhoneForegroundBrush"] as SolidColorBrush;
        }

    }
}
