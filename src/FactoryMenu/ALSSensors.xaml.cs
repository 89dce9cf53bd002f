/*
 * Shows an ambient light sensor reading on the page and refreshes it once per rendered frame while
 * the sensor status is on. The constructor opens the sensor and sends it the initial ON status
 * before hooking the frame event. The Enabled and Disabled buttons change StatusSensors and pass
 * it to the sensor, and the same field decides whether a frame reads a value. Leaving by the exit
 * button or the back key unhooks the frame handler and closes the sensor handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using Microsoft.Phone.Controls;
using Microsoft.Devices.Sensors;

namespace FactoryMenu
{
    public partial class ALSSensors : PhoneApplicationPage
    {
        /// <summary>
        /// Starts ON, so readings begin as soon as the page is constructed.
        /// </summary>
        private int StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
        private COM_ALSSensor cALSSensor = COM_ALSSensor.Default;

        public ALSSensors()
        {
            InitializeComponent();

            CreateALSSensors();
            // Rendering is a static event fired every frame, so this handler keeps the page
            // referenced and keeps polling until it is removed in the exit or back-key handler.
            CompositionTarget.Rendering += OnTimedEvent;
        }

        private void Enabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_ON;
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        private void Disabled_Click(object sender, RoutedEventArgs e)
        {
            StatusSensors = (int)Enum_SensorStatus.SENSOR_OFF;
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        private void OnTimedEvent(Object source, EventArgs e)
        {
            // When the status is off, nothing is read and the text block keeps its last value.
            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
                GetDataALSSensors();
        }

        /// 생성
        private void CreateALSSensors()
        {
            cALSSensor.OpenALSSensor();
            cALSSensor.StatusALSSensor(StatusSensors);
        }

        /// 받아온 API값을 화면에 표시
        private void GetDataALSSensors()
        {
            // Defaults to 0, which is the value shown if the status check below skips the read.
            int get_value = 0;

            if (StatusSensors == (int)Enum_SensorStatus.SENSOR_ON)
                cALSSensor.GetDataALSSensor(out get_value);

            textBlockALSValue.Text = get_value.ToString();
        }

        /// 종료 버튼
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= OnTimedEvent;
            cALSSensor.CloseHandleSensor();
            this.NavigationService.GoBack();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            CompositionTarget.Rendering -= OnTimedEvent;
            cALSSensor.CloseHandleSensor();
            // e.Cancel is left false, so the default back navigation still happens; the page is
            // only disabled.
            this.IsEnabled = false;
        }

        private void Rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            Rectangle tmpRectangle = sender as Rectangle;
            // If the resource is missing or is not a SolidColorBrush, `as` yields null and the
            // outline gets no stroke.
            tmpRectangle.Stroke =
                this.Resources["PhoneForegroundBrush"] as
                System.Windows.Media.SolidColorBrush;
        }
    }
}
