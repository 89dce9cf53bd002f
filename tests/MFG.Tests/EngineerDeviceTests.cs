/*
 * Exercises the Engineer Menu's Device Test pages: keys, LCD patterns, LED and vibrator, camera,
 * DSP loopback, audio calibration, the ALS, proximity, accelerometer and compass readings, and the
 * touch grid. Open walks three list selections from the start page and then follows PATH, one list
 * index per level, so a nested page is reached by an array like { 3, 1, 0 }. Each test drives its
 * page with taps, keys, typed text and "set" changes to phone state, and moves time with "wait".
 * It then reads back shown lines, PhoneState values and the device log. Several tests end by
 * leaving the page and checking that the hardware it changed has been put back.
 */
using System;
using Xunit;

namespace MFG.Tests
{
    public class EngineerDeviceTests
    {
        const string Folder = "/FactoryMenu/6.Engineer Menu/2.Device Test/";
        /// <summary>
        /// The page that tests return to, with index 1 selected and Engineer Menu as its pageName.
        /// </summary>
        const string DeviceTest = Folder + "Device_Test_Engineer.xaml?selectedItem=1&pageName=Engineer Menu";
        const string E900 = @"HKLM\System\Platform\DeviceTargetingInfo\MODeviceName=SELSALIO-E900";

        /// <summary>From the start: Engineer Menu, Device Test, then the items PATH, on a phone with STATE.</summary>
        static Phone Open(int[] path, params string[] state)
        {
            var phone = new Phone(state);
            // Indexes 0, 3 and 1 reach the Factory Menu, the Engineer Menu and then its Device
            // Test list.
            phone.Do("select MainListBox 0", "select MainListBox 3", "select MainListBox 1");
            foreach (int item in path)
                phone.Do("select MainListBox " + item);
            return phone;
        }

        static string Log { get { return string.Join("\n", PhoneState.Phone.DeviceLog); } }

        [Fact]
        public void KeyTestMarksEachKeyOfTheModelAndReturnsWhenAllAreDone()
        {
            var phone = Open(new[] { 4 }, E900);
            // The key page captures all keys as soon as it opens.
            Assert.True(PhoneState.Phone.AllKeys);
            // One press for each of the six keys on the E900 page, and each press turns its key's
            // border green.
            phone.Do("key 131", "key 130", "key 117", "key 118", "key 91", "key 124");
            Assert.Equal("  border_Camera1: background #FF008000", phone.Line("border_Camera1"));
            Assert.Equal("", phone.Line("border_Q")); // the E900 has no qwerty keys

            // After every key has been pressed, 0x1B returns to the list and releases the keys.
            phone.Do("key 0x1B");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);

            phone = Open(new[] { 4 }); // a phone whose model name the registry doesn't hold
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void LcdTestShowsTheAutomaticPatternsAndEachTapShowsTheNextManualOne()
        {
            // Path { 0, 0 } opens the LCD list and then its automatic patterns, which have reached
            // green after 2000 ms.
            var phone = Open(new[] { 0, 0 });
            phone.Do("wait 2000");
            Assert.Equal("  top_left_grid: background #FF008000", phone.Line("top_left_grid"));
            // 0x5B stops the automatic run and returns to the LCD list with the keys released.
            phone.Do("key 0x5B");
            Assert.Equal(Folder + "1.LCD Test/LCD_Test.xaml?selectedItem=0&pageName=Device Test", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);

            // Item 1 is the manual run: it opens on red, and each tap on LayoutRoot moves on one
            // pattern.
            phone.Do("select MainListBox 1");
            Assert.Equal("  LayoutRoot: background #FFFF0000", phone.Line("LayoutRoot"));
            // Two taps from red reach blue.
            phone.Do("tap LayoutRoot", "tap LayoutRoot");
            Assert.Equal("  LayoutRoot: background #FF0000FF", phone.Line("LayoutRoot"));
            // Six more taps reach the gray of the flicker lines, and one tap after that ends the
            // run back at the LCD list.
            phone.Do("tap LayoutRoot", "tap LayoutRoot", "tap LayoutRoot", "tap LayoutRoot", "tap LayoutRoot", "tap LayoutRoot");
            Assert.Equal("  LayoutRoot: background #FF808080", phone.Line("LayoutRoot")); // the flicker lines
            phone.Do("tap LayoutRoot");
            Assert.Equal(Folder + "1.LCD Test/LCD_Test.xaml?selectedItem=0&pageName=Device Test", phone.Page);
        }

        [Fact]
        public void LedTestTogglesTheBacklightSweepsItsLevelsRunsTheVibratorAndRestoresOnLeaving()
        {
            var phone = Open(new[] { 1 });
            // Item 0 of the LED list toggles the backlight, and the first select sets
            // backlight.drv to 1.
            phone.Do("select MainListBox 0");
            Assert.Equal("1", PhoneState.Phone.Get("backlight.drv"));
            // A second toggle followed by item 2 leaves the level at 19 and starts the vibrator.
            phone.Do("select MainListBox 0", "select MainListBox 2");
            Assert.Equal("19", PhoneState.Phone.Get("backlight.drv"));
            Assert.Equal("1", PhoneState.Phone.Get("vibrator"));

            // Item 1 sweeps the levels; 6100 ms later the level reads 7.
            phone.Do("select MainListBox 1", "wait 6100");
            Assert.Equal("7", PhoneState.Phone.Get("backlight.drv"));
            // Going back from the sweep restores the backlight: its last calls set level 19 and
            // then ALCControl(1).
            phone.Do("back");
            Assert.Equal(Folder + "2.LED Test/LED_Test.xaml?selectedItem=1&pageName=Device Test", phone.Page);
            Assert.EndsWith("Backlight.BacklightLevelDrv(19)\nBacklight.ALCControl(1)", Log);

            // Leaving the LED list stops the vibrator after those same restore calls.
            phone.Do("back");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.EndsWith("Backlight.BacklightLevelDrv(19)\nBacklight.ALCControl(1)\nVibrateController.Stop()", Log);
        }

        [Fact]
        public void CameraTestTakesAPhotoThenRecordsAVideoAndPlaysItBack()
        {
            var phone = Open(new[] { 2 });
            // Item 2 opens the camera page in Device mode.
            Assert.Equal(Folder + "3.Camera Test/CameraTestPage.xaml?cameraMode=Device", phone.Page);
            // The 100 ms let the camera start before key 130 shoots; 1100 ms later the photo is
            // taken and the video camera's counter shows "00".
            phone.Do("wait 100", "key 130", "wait 1100");
            Assert.Contains("PhotoCamera.CaptureImage() = ", Log);
            Assert.Equal("  Button_Focus: \"00\"", phone.Line("Button_Focus")); // the video camera's counter

            // Key 130 again starts a recording; within 6100 ms it has stopped and played back, and
            // 100 ms later the page is back at the list with the keys released.
            phone.Do("wait 100", "key 130", "wait 6100");
            Assert.Contains("VideoCamera.StopRecording() = ", Log);
            Assert.Contains("MediaElement.Play()", Log);
            phone.Do("wait 100");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }

        [Fact]
        public void DspLoopbackTestSwitchesTheDeviceAndStopsOnLeaving()
        {
            // Item 3 is the sound list, and its item 0 opens DSP Loopback.
            var phone = Open(new[] { 3, 0 });
            Assert.Equal("  ListTitle: \"DSP Loopback Test\"", phone.Line("ListTitle"));
            // Items 1 and 2 set the loopback to 5 and then to 2.
            phone.Do("select MainListBox 1");
            Assert.Equal("5", PhoneState.Phone.Get("sound.loopback"));
            phone.Do("select MainListBox 2");
            Assert.Equal("2", PhoneState.Phone.Get("sound.loopback"));

            // Going back switches the loopback off (0) and sets the sound device to 7.
            phone.Do("back");
            Assert.Equal("0", PhoneState.Phone.Get("sound.loopback"));
            Assert.Equal("7", PhoneState.Phone.Get("sound.device"));
        }

        [Fact]
        public void AudioCalToolWritesEachCalibrationAndReadsItBack()
        {
            var phone = Open(new[] { 3, 1, 0 });
            // Gain 12 is set for device 1 at volume level 3; level 2 then shows its own 0, and
            // returning to level 3 reads 12 back.
            phone.Do("select cbDeviceType 1", "select cbVolLevel 3", "type txtSetGain 12", "tap btnSet", "select cbVolLevel 2");
            Assert.Equal("  txtSetGain: \"0\"", phone.Line("txtSetGain"));
            phone.Do("select cbVolLevel 3");
            Assert.Equal("  txtSetGain: \"12\"", phone.Line("txtSetGain"));
            // A letter brings the error as soon as it is typed and again on Set, and an empty gain
            // brings a message of its own.
            Assert.Contains("message: Error: Enter to only number", phone.Do("type txtSetGain 1a"));
            Assert.Contains("message: Error: Enter to only number", phone.Do("tap btnSet"));
            Assert.Contains("message: Error: Enter to Set Gain", phone.Do("type txtSetGain ", "tap btnSet"));

            // The second page sets max 80 and min -20 for device 3, and shows them as the current
            // values.
            phone.Do("tap btnClose", "select MainListBox 1", "select cbDeviceType 3", "type txtNewMax 80", "type txtNewMin -20", "tap btnSet");
            Assert.Equal("  txtCurMax: \"80\"", phone.Line("txtCurMax"));
            Assert.Equal("  txtCurMin: \"-20\"", phone.Line("txtCurMin"));
            // 99999999999 is past 2147483647 and gets the same message as a letter does, and so
            // does a min of "x".
            Assert.Contains("message: Error: Enter to only number", phone.Do("type txtNewMax 99999999999", "tap btnSet"));
            phone.Do("type txtNewMax 80", "type txtNewMin x");
            Assert.Contains("message: Error: Enter to only number", phone.Do("tap btnSet"));

            phone.Do("tap btnClose", "select MainListBox 2");
            // The third page opens with -57 as its output, and the value set below (-3 for device
            // 2, input 4) survives switching to another device and back.
            Assert.Equal("  txtOutput: \"-57\"", phone.Line("txtOutput"));
            phone.Do("select cbDeviceType 2", "select cbInput 4", "type txtOutput -3", "tap btnSet", "select cbDeviceType 0", "select cbDeviceType 2");
            Assert.Equal("  txtOutput: \"-3\"", phone.Line("txtOutput"));
            Assert.Contains("SelectedIndex 4", phone.Line("cbInput"));
            // The output's message also allows a hyphen, for negative values.
            Assert.Contains("message: Error: Enter to only number and hyphen(-)", phone.Do("type txtOutput x", "tap btnSet"));
            // The log ends with exactly the three Sets that passed, so no rejected entry reached
            // the device.
            Assert.EndsWith("Sound.IOCtrl_SetRxDeviceVolCAL(1, 12, 0, 3)\nSound.IOCtrl_SetRxDeviceVolCAL(3, 80, -20, -1)\n" +
                "Sound.IOCtrl_SetSubSystemCAL(2, 4, 0, 54)", Log);
        }

        [Fact]
        public void AlsProximityShowsTheLiveReadingsUntilDisabled()
        {
            // proximity=0 shows NEAR and 1 shows FAR, and readings refresh within 50 ms.
            var phone = Open(new[] { 5, 0 }, "als=150", "proximity=0");
            phone.Do("wait 50");
            Assert.Equal("  ALS: \"150\"", phone.Line("ALS"));
            Assert.Equal("  PROXIMITY: \"NEAR\"", phone.Line("PROXIMITY"));
            phone.Do("set als=20", "set proximity=1", "wait 50");
            Assert.Equal("  ALS: \"20\"", phone.Line("ALS"));
            Assert.Equal("  PROXIMITY: \"FAR\"", phone.Line("PROXIMITY"));

            // Disabled keeps the shown ALS value at 20 while the sensor reads 999, and Enabled
            // brings the live value back.
            phone.Do("tap Disabled", "set als=999", "wait 50");
            Assert.Equal("  ALS: \"20\"", phone.Line("ALS"));
            phone.Do("tap Enabled", "wait 50");
            Assert.Equal("  ALS: \"999\"", phone.Line("ALS"));
            // button1 closes the proximity sensor and then the ALS, in that order.
            phone.Do("tap button1");
            Assert.EndsWith("Proxi.CloseHandleSensor()\nALS.CloseHandleSensor()", Log);
        }

        [Fact]
        public void AccelerometerFailsTheLevelCheckUntilCalibratedThenFollowsTheTilt()
        {
            var phone = Open(new[] { 5, 1 }, "accel.x=0.2");
            // Polls up to 20 times at 250 ms, since the first FAIL can take up to about five
            // seconds to appear.
            for (int i = 0; i < 20 && phone.Line("CalBool") != "  CalBool: \"FAIL\""; i++)
                phone.Do("wait 250");
            Assert.Equal("  CalBool: \"FAIL\"", phone.Line("CalBool"));
            // The expected 11.3 agrees with atan(0.2) ≈ 11.31 degrees.
            Assert.Equal("  TB_RollValue: \"11.3\"", phone.Line("TB_RollValue"));

            // After calibration at 0.2, x reads 0.0; a tilt to 0.7 then shows 26.6, which agrees
            // with atan(0.7 − 0.2) = atan(0.5) ≈ 26.57 degrees.
            phone.Do("tap bCalibrate", "wait 1500");
            Assert.Equal("  CalBool: \"SUCCESS\"", phone.Line("CalBool"));
            Assert.Equal("  textValueX: \"0.0\"", phone.Line("textValueX"));
            phone.Do("set accel.x=0.7", "wait 100");
            Assert.Equal("  TB_RollValue: \"26.6\"", phone.Line("TB_RollValue"));

            // Key 91 returns to the Sensor list.
            phone.Do("key 91");
            Assert.Equal(Folder + "6.Sensor Test/Sensor_Test.xaml?selectedItem=5&pageName=Device Test", phone.Page);
        }

        [Fact]
        public void CompassTurnsTowardsTheHeadingAndShowsItsReadings()
        {
            var phone = Open(new[] { 5, 2 }, "compass=90", "compass.accuracy=3", "compass.x=10", "compass.y=-5", "compass.z=40");
            // After 1000 ms the needle shows 89 for a heading of 90, so it eases towards the
            // heading and does not jump.
            phone.Do("wait 1000");
            Assert.Equal("  textValueTheta: \"89\"", phone.Line("textValueTheta"));
            Assert.Equal("  textValueHDST: \"3\"", phone.Line("textValueHDST"));
            Assert.Equal("  textBlockY: \"-5\"", phone.Line("textBlockY"));
            // From 350 to 10 the needle should turn 20 degrees through north, not 340 degrees the
            // other way; the assert accepts any value on that short arc.
            phone.Do("set compass=350", "wait 1500", "set compass=10", "wait 100");
            int theta = int.Parse(phone.Line("textValueTheta").Split('"')[1]);
            Assert.True(theta >= 350 || theta <= 10, "the needle crosses north the short way, not through " + theta);

            phone.Do("back");
            // Going back closes the compass sensor as the last call.
            Assert.EndsWith("Compass.CloseHandleSensor()", Log);
        }

        [Fact]
        public void GridTestCountsTapsPerCellAndTheExitKeyShowsTheResult()
        {
            var phone = Open(new[] { 8, 0 });
            // The cells fit 120-by-100 points indexed [row, column]: (10,10) and (50,50) both land
            // in [0,0], (130,10) lands in [0,1], and (470,790) gives [790/100, 470/120] = [7,3].
            phone.Do("tap LayoutRoot 10 10", "tap LayoutRoot 50 50", "tap LayoutRoot 130 10", "tap LayoutRoot 470 790");
            Assert.Equal("  TestTBCount[0,0]: \"2\"", phone.Line("TestTBCount[0,0]"));
            Assert.Equal("  TestTBCount[7,3]: \"1\"", phone.Line("TestTBCount[7,3]"));

            phone.Do("key 0x5B");
            // With 32 cells, 192000 is 6000 per cell, so [0,0] with 2 taps shows F:5998; the
            // totals are 4 hits and 192000 − 4 = 191996 misses.
            Assert.Equal("  TestTB[0,0]: \"F:5998\"", phone.Line("TestTB[0,0]"));
            Assert.Contains("  TextBlock: \"Total : 192000   Success : 4   Fail : 191996\\nRecognition Percent : 0%\"", phone.Show());
            // On the result screen, a tap followed by 0x5B leaves to the Touch Test list and
            // releases the keys.
            phone.Do("tap LayoutRoot 10 10", "key 0x5B");
            Assert.Equal(Folder + "10.Touch Test/Touch_Test.xaml?selectedItem=8&pageName=Device Test", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }
    }
}
