/*
 * Drives the Factory Menu's Device Test pages end to end, from a Phone built with registry lines
 * and sensor settings such as "als=120". Each test then checks shown text, border colours, the
 * current page and the shared device log. Open starts at the app's start page and selects index 0
 * twice before the wanted item, so an item number is its index in the Device Test list. Time moves
 * only on "wait", so timers, sensor readings and page changes advance only when a test asks for
 * them. Auto All Test keeps a static flag, which Dispose clears after each test.
 */
using System;
using System.IO.IsolatedStorage;
using Xunit;

namespace MFG.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so the static flag is
    /// reset between tests.
    /// </summary>
    public class DeviceTestTests : IDisposable
    {
        /// <summary>
        /// The page a sub-test returns to, with list index 0 selected and Factory Menu as its
        /// pageName.
        /// </summary>
        const string DeviceTest = "/FactoryMenu/1.Device Test/Device_Test.xaml?selectedItem=0&pageName=Factory Menu";
        /// <summary>
        /// Registry line with the model name that decides which keys the Key Press Test draws; with
        /// it, textBlock_Q is expected to stay empty.
        /// </summary>
        const string E900 = @"HKLM\System\Platform\DeviceTargetingInfo\MODeviceName=SELSALIO-E900";
        /// <summary>
        /// With Radio Ready State 1 the SIM line is expected to read "Pass"; the slider test sets 0
        /// and expects "Fail".
        /// </summary>
        const string SimReady = @"HKLM\System\State\Phone\Radio Ready State=dword:1";

        /// <summary>From the start: Factory Menu, Device Test, then its item ITEM, on a phone with STATE.</summary>
        static Phone Open(int item, params string[] state)
        {
            var phone = new Phone(state);
            // The first two selects go into the Factory Menu and then into Device Test; the third
            // opens the test.
            phone.Do("select MainListBox 0", "select MainListBox 0", "select MainListBox " + item);
            return phone;
        }

        /// <summary>A stalled Auto All Test keeps its static on; the next start of the app has it off.</summary>
        public void Dispose() { FactoryMenu.Auto_All_Test.bIsAutoAllTest = false; }

        /// <summary>
        /// Joins the shared device log with newlines, so a test can check a run of calls in order,
        /// as in "A\nB".
        /// </summary>
        static string Log { get { return string.Join("\n", PhoneState.Phone.DeviceLog); } }

        [Fact]
        public void KeyPressTestShowsTheSensorsAndTheSimAndMarksEachKey()
        {
            // proximity=0 is expected to read NEAR, and compass.accuracy=3 to show as "3" in
            // textBlock_HDST.
            var phone = Open(2, E900, SimReady, "als=120", "proximity=0", "compass=90", "compass.accuracy=3", "qwerty=1");
            // The 300 ms give each sensor time to deliver a reading before the text is read.
            phone.Do("wait 300");
            Assert.Equal("  textBlock_ALC: \"120\"", phone.Line("textBlock_ALC"));
            Assert.Equal("  textBlock_Proximity: \"NEAR\"", phone.Line("textBlock_Proximity"));
            Assert.Equal("  textBlock_SIM: \"Pass\"", phone.Line("textBlock_SIM"));
            Assert.Equal("  textBlock_HDST: \"3\"", phone.Line("textBlock_HDST"));

            // Each key press turns that key's border green (#FF008000).
            phone.Do("key 0x5B", "key 0x1B");
            Assert.Equal("  border_Home: background #FF008000", phone.Line("border_Home"));
            Assert.Equal("  border_Back: background #FF008000", phone.Line("border_Back"));
            Assert.Equal("", phone.Line("textBlock_Q")); // the E900 has no slider

            // Cancel must close the compass sensor as well as go back to the list.
            phone.Do("tap button_CancelMain");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.Contains("Compass.CloseHandleSensor()", Log);
        }

        [Fact]
        public void KeyPressTestFollowsTheSliderToTheQwertyKeys()
        {
            var phone = Open(2, @"HKLM\System\Platform\DeviceTargetingInfo\MODeviceName=SELSALIO-E740X",
                @"HKLM\System\State\Phone\Radio Ready State=dword:0");
            Assert.Equal("  textBlock_SIM: \"Fail\"", phone.Line("textBlock_SIM"));
            Assert.Equal("", phone.Line("textBlock_Q"));

            // The Q key appears only after the slider setting changes and 100 ms pass; key 81 then
            // marks it.
            phone.Do("set qwerty=1", "wait 100", "key 81");
            Assert.Equal("  textBlock_Q: \"Q\"", phone.Line("textBlock_Q"));
            Assert.Equal("  border_Q: background #FF008000", phone.Line("border_Q"));

            // A registry with no model name must still open the page without an exception.
            phone = Open(2); // a phone whose model name the registry doesn't hold
            Assert.Empty(phone.Shell.Exceptions);
            Assert.Contains("Compass.OpenCompassSensor()", Log);
        }

        [Fact]
        public void RgbDisplayStepsThroughItsColoursThenLeavesWithTheKeysCaptured()
        {
            var phone = Open(3);
            // Each colour stays 2000 ms: green after the first step, blue after the second.
            phone.Do("wait 2000");
            Assert.Equal("  top_left_grid: background #FF008000", phone.Line("top_left_grid"));
            phone.Do("wait 2000");
            Assert.Equal("  top_left_grid: background #FF0000FF", phone.Line("top_left_grid"));

            // After the last colour the page goes back on its own but leaves AllKeys true, so the
            // keys stay captured.
            phone.Do("wait 10100");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.True(PhoneState.Phone.AllKeys);
        }

        [Fact]
        public void VibratorTestRunsTheVibratorAndItsButtonStopsIt()
        {
            var phone = Open(5);
            phone.Do("wait 100");
            // Opening the page starts a 5000 ms run, sets the vibrator to 1 and shows btnPass
            // collapsed.
            Assert.Contains("VibrateController.Start(5000ms)", Log);
            Assert.Equal("1", PhoneState.Phone.Get("vibrator"));
            Assert.Equal("  btnToggle: \"Motor OFF\"", phone.Line("btnToggle"));
            Assert.Contains("collapsed", phone.Line("btnPass"));

            // The toggle stops the motor, and its label flips to "Motor ON".
            phone.Do("tap btnToggle");
            Assert.Equal("0", PhoneState.Phone.Get("vibrator"));
            Assert.Equal("  btnToggle: \"Motor ON\"", phone.Line("btnToggle"));

            phone.Do("key 0x5B");
            Assert.Equal(DeviceTest, phone.Page);
        }

        [Fact]
        public void CameraTestShowsThePhotoAndVideoTestPlaysTheRecording()
        {
            var phone = Open(8);
            Assert.Contains("CameraTestPage.xaml?cameraMode=Qtest", phone.Page);
            // Key 130 on the Qtest page captures Photo.jpg about a second later and moves to the
            // photo view; the file must then exist in isolated storage.
            Assert.Contains("device: PhotoCamera.CaptureImage() = Photo.jpg", phone.Do("key 130", "wait 1100"));
            Assert.EndsWith("CameraQtest.xaml?cameraMode=photo", phone.Page);
            Assert.Equal("", phone.Line("imageCapture"));
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                Assert.True(store.FileExists("Photo.jpg"));

            // 0x5B goes back to the list and item 9 opens the video test; after 5100 ms of
            // recording the counter shows "05".
            phone.Do("key 0x5B", "select MainListBox 9", "key 130", "wait 5100");
            Assert.Equal("  Button_Focus: \"05\"", phone.Line("Button_Focus"));
            Assert.DoesNotContain("message:", phone.Do("wait 1000")); // the player still reads the recording
            // Only after that further second has the recording stopped, and the page has moved to
            // the video view to play it.
            Assert.Contains("VideoCamera.StopRecording() = Video.mp4", Log);
            Assert.EndsWith("CameraQtest.xaml?cameraMode=video", phone.Page);
            Assert.Contains("MediaElement.Play()", Log);
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void AccelerometerTestFailsATiltedLevelUntilCalibrated()
        {
            var phone = Open(10, "accel.x=0.1");
            phone.Do("wait 5000"); // 150 readings of 50 a second
            Assert.Equal("  CalBool: \"FAIL\"", phone.Line("CalBool"));
            // The expected roll of 05.7 for x 0.1 agrees with atan(0.1) ≈ 5.71 degrees, shown with
            // two digits before the point.
            Assert.Equal("  TB_RollValue: \"05.7\"", phone.Line("TB_RollValue"));

            // Calibrating opens the accelerometer and takes the current tilt as level, so the same
            // 0.1 then reads 0.0 and passes.
            phone.Do("tap bCalibrate", "wait 2000");
            Assert.Contains("Compass.OpenAccelerometerSensor()", Log);
            Assert.Equal("  CalBool: \"SUCCESS\"", phone.Line("CalBool"));
            Assert.Equal("  textValueX: \"0.0\"", phone.Line("textValueX"));

            phone.Do("tap btnExit");
            Assert.Equal(DeviceTest, phone.Page);
        }

        [Fact]
        public void LoopbackTestFollowsTheHeadset()
        {
            var phone = Open(11);
            // Without a headset the page starts in loopback mode 2.
            Assert.Contains("Sound.IOCtrl_DSPLoopbackLB(2)", Log);
            phone.Do("wait 600");
            Assert.Equal("  btState: \"Out\"", phone.Line("btState"));

            // Plugging the headset in must log loopback 0 and then mode 5, in that order.
            string output = phone.Do(@"set HKLM\System\State\Hardware\Headset=dword:1", "wait 300");
            Assert.Contains("device: Sound.IOCtrl_DSPLoopbackLB(0)\ndevice: Sound.IOCtrl_DSPLoopbackLB(5)", output);
            Assert.Equal("  btState: \"In\"", phone.Line("btState"));

            // Leaving the page sets the sound device to 7.
            Assert.Contains("device: Sound.IOCtrl_SetSoundDevice(7)", phone.Do("key 0x5B"));
            Assert.Equal(DeviceTest, phone.Page);
        }

        /// <summary>Auto All Test up to its Key Press Test, every key pressed.</summary>
        static Phone AutoAllTestAtItsKeyResult()
        {
            // Item 0 starts Auto All Test, and its first page is the Key Press Test; E900 and
            // SimReady fix the key set that the presses below cover.
            var phone = Open(0, E900, SimReady);
            Assert.Equal("/FactoryMenu/1.Device Test/Key Press Test/KeyPage_QTest.xaml", phone.Page);
            // Seven key codes, and each press marks one key of the E900 page.
            foreach (string key in new[] { "91", "124", "27", "131", "130", "117", "118" })
                phone.Do("key " + key);
            return phone;
        }

        [Fact]
        public void AutoAllTestRecordsEachPassAndStopsAtAPageThatIsMissing()
        {
            var phone = AutoAllTestAtItsKeyResult();
            // With every key pressed, the stored test result already reads 1 before Pass is
            // tapped.
            Assert.Equal("1", PhoneState.Phone.Get("nv.testresult"));

            // Pass moves the stored result to 5 and returns to the Auto All Test page, which stays
            // current without raising an exception.
            phone.Do("tap btnPass");
            Assert.Equal("5", PhoneState.Phone.Get("nv.testresult"));
            Assert.Equal("/FactoryMenu/1.Device Test/Auto All Test/Auto_All_Test.xaml", phone.Page);
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void AutoAllTestEndsAtAFailWithoutTheAllResult()
        {
            var phone = AutoAllTestAtItsKeyResult();
            // Fail ends the run: back to Device Test, the result stays at 1, and the app itself
            // has already cleared the static flag.
            phone.Do("tap btnFail");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.Equal("1", PhoneState.Phone.Get("nv.testresult"));
            Assert.False(FactoryMenu.Auto_All_Test.bIsAutoAllTest);
        }
    }
}
