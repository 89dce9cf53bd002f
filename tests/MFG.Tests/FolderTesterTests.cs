/*
 * Runs the Folder Tester's manual pages: the LCD with the receiver, multi-touch drawing, and the
 * light and proximity sensors. It also runs the folder key test and the automatic mode that chains
 * all of them. Tests reach a page through Open, or by "open" with a page path, then check shown
 * lines, canvas children, PhoneState and the device log. Sensor pages are checked to hold their
 * value while disabled and to close their sensor however they are left. The qwerty model shows
 * that the folder key test draws no qwerty keys even on a model that has them.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

namespace MFG.Tests
{
    public class FolderTesterTests
    {
        /// <summary>
        /// The page the manual tests return to, with item 1 selected.
        /// </summary>
        const string Manual = "/FactoryMenu/7.Folder Tester/2.Manual/Manual_Folder_Tester.xaml?selectedItem=1&pageName=Folder Tester";
        const string Headset = @"HKLM\System\State\Hardware\Headset=dword:1";
        const string Qwerty = @"HKLM\System\Platform\DeviceTargetingInfo\MODeviceName=SELSALIO-E740X";
        /// <summary>
        /// The key test page opened in its folder mode, from the Engineer Menu's folder.
        /// </summary>
        const string FolderKeys = "/FactoryMenu/6.Engineer Menu/2.Device Test/5.Key Test/KeyPage2.xaml?KeyTestMode=FolderKeyTest";

        /// <summary>From the start: Factory Menu, Folder Tester, Manual Mode, then its item ITEM, on a phone with STATE.</summary>
        static Phone Open(int item, params string[] state)
        {
            var phone = new Phone(state);
            // Indexes 0, 4 and 1 reach the Factory Menu, Folder Tester and Manual, and then ITEM
            // opens the test.
            phone.Do("select MainListBox 0", "select MainListBox 4", "select MainListBox 1", "select MainListBox " + item);
            return phone;
        }

        static string Log { get { return string.Join("\n", PhoneState.Phone.DeviceLog); } }

        [Fact]
        public void LcdRcvShowsTheQuadrantsThenGrayWhileTheReceiverLoopsAndRestoresTheVolume()
        {
            // Opening sets the volume to 0xFFFF, moves sound to device 2 and loops test.wav while
            // the quadrants show, with top-left red.
            var phone = Open(0, "volume=1234");
            Assert.Equal("  top_left_grid: background #FFFF0000", phone.Line("top_left_grid"));
            Assert.Contains("Sound.SetSoundVolume(0xFFFF)\nSound.IOCtrl_SetSoundDevice(2)", Log);
            Assert.Contains("SoundEffect.Play(test.wav, looped)", Log);

            // After 2000 ms the quadrants turn gray around a black centre.
            phone.Do("wait 2000");
            Assert.Equal("  center_grid: background #FF000000", phone.Line("center_grid"));
            Assert.Equal("  top_left_grid: background #FF808080", phone.Line("top_left_grid"));
            // At 4000 ms the page returns and puts the volume back to where it was: 1234 is 0x4D2.
            phone.Do("wait 2000");
            Assert.Equal(Manual, phone.Page);
            Assert.EndsWith("Sound.SetSoundVolume(0x4D2)", Log);
        }

        [Fact]
        public void LcdRcvLeavesTheSoundDeviceToAHeadsetThatIsIn()
        {
            // With a headset in, the sound device is left unchanged, but the tone still plays.
            Open(0, Headset);
            Assert.Contains("SoundEffect.Play(test.wav, looped)", Log);
            Assert.DoesNotContain("IOCtrl_SetSoundDevice", Log);
        }

        [Fact]
        public void TouchDrawsEachFingerInItsColourAsLinesOrDotsAndClears()
        {
            var phone = Open(1);
            var canvas = (Canvas)phone.Shell.Page.FindName("MyCanvas");
            // Finger 0 draws a line from (10,20) to (30,40) and finger 1 draws one line; after
            // finger 0 lifts, its later move draws nothing, so exactly two lines remain.
            phone.Do("touch 0 10 20 down", "touch 1 100 100 down", "touch 0 30 40 move", "touch 1 110 120 move", "touch 0 30 40 up", "touch 0 50 50 move");
            var lines = canvas.Children.Cast<Line>().ToList();
            Assert.Equal(2, lines.Count);
            Assert.Equal(new[] { 10.0, 20, 30, 40 }, new[] { lines[0].X1, lines[0].Y1, lines[0].X2, lines[0].Y2 });
            // Finger 0 draws in black and finger 1 in red.
            Assert.Equal(Colors.Black, ((SolidColorBrush)lines[0].Stroke).Color);
            Assert.Equal(Colors.Red, ((SolidColorBrush)lines[1].Stroke).Color);

            // The mode button switches to dots and then shows the other mode, "Line"; Clear
            // empties the canvas, and finger 2 leaves two blue dots, the first at left 60.
            phone.Do("tap buttonMode", "tap buttonClear", "touch 2 60 70 down", "touch 2 61 71 move");
            Assert.Equal("  buttonMode: \"Line\"", phone.Line("buttonMode"));
            var dots = canvas.Children.Cast<Rectangle>().ToList();
            Assert.Equal(2, dots.Count);
            Assert.Equal(Colors.Blue, ((SolidColorBrush)dots[0].Fill).Color);
            Assert.Equal(60.0, Canvas.GetLeft(dots[0]));

            // Close must also clear the canvas.
            phone.Do("tap buttonClose");
            Assert.Equal(Manual, phone.Page);
            Assert.Empty(canvas.Children);
        }

        [Fact]
        public void LightSensorShowsTheLiveValueUntilDisabledAndExitClosesIt()
        {
            var phone = Open(2, "als=120");
            phone.Do("wait 100");
            Assert.Equal("  textBlockALSValue: \"120\"", phone.Line("textBlockALSValue"));

            // Disabled keeps 120 shown while the sensor reads 33; Enabled then shows 33 and logs
            // status 0 and then 1.
            phone.Do("tap Disabled", "set als=33", "wait 100");
            Assert.Equal("  textBlockALSValue: \"120\"", phone.Line("textBlockALSValue"));
            phone.Do("tap Enabled", "wait 100");
            Assert.Equal("  textBlockALSValue: \"33\"", phone.Line("textBlockALSValue"));
            Assert.Contains("ALS.StatusALSSensor(0)\nALS.StatusALSSensor(1)", Log);

            // Exit closes the ALS sensor.
            phone.Do("tap ExitButton");
            Assert.Equal(Manual, phone.Page);
            Assert.EndsWith("ALS.CloseHandleSensor()", Log);
        }

        [Fact]
        public void LightSensorStopsReadingWhenBackClosesIt()
        {
            var phone = Open(2, "als=120");
            // The TextBlock is held before leaving, so its text can still be read after the page
            // is gone.
            var value = (TextBlock)phone.Shell.Page.FindName("textBlockALSValue");
            // After going back, a new reading must not reach the old page: it keeps 120, and the
            // sensor is closed.
            phone.Do("wait 100", "back", "set als=5", "wait 100");
            Assert.Equal(Manual, phone.Page);
            Assert.EndsWith("ALS.CloseHandleSensor()", Log);
            Assert.Equal("120", value.Text);
        }

        [Fact]
        public void ProximitySensorShowsFarOrNearUntilDisabledAndExitClosesIt()
        {
            var phone = Open(3);
            // The default proximity reads FAR, and 0 reads NEAR.
            phone.Do("wait 100");
            Assert.Equal("  textBlockPROXIValue: \"FAR\"", phone.Line("textBlockPROXIValue"));
            phone.Do("set proximity=0", "wait 100");
            Assert.Equal("  textBlockPROXIValue: \"NEAR\"", phone.Line("textBlockPROXIValue"));

            // Disabled keeps NEAR shown after the reading changes to 1.
            phone.Do("tap Disabled", "set proximity=1", "wait 100");
            Assert.Equal("  textBlockPROXIValue: \"NEAR\"", phone.Line("textBlockPROXIValue"));

            phone.Do("tap ExitButton");
            Assert.Equal(Manual, phone.Page);
            Assert.EndsWith("Proxi.CloseHandleSensor()", Log);
        }

        [Fact]
        public void FolderKeysAreHomeSearchAndBackAndReturnWhenAllArePressed()
        {
            var phone = new Phone(Qwerty);
            // Index 0 enters the Factory Menu, and the key page is then opened straight by its
            // path.
            phone.Do("select MainListBox 0", "open " + FolderKeys);
            Assert.Equal("", phone.Line("textBlock_Q")); // no qwerty keys on a folder
            // A repeated 91 press is allowed, and the page stays open after all four presses until
            // 0x1B.
            phone.Do("key 117", "key 91", "key 91", "key 124");
            Assert.Equal("  border_Home: background #FF008000", phone.Line("border_Home"));
            Assert.Equal("  border_Search: background #FF008000", phone.Line("border_Search"));
            Assert.Equal(FolderKeys, phone.Page);

            // 0x1B returns to the Factory Menu list and releases the keys.
            phone.Do("key 0x1B");
            Assert.Equal("/FactoryMenu/MainPage.xaml?selectedItem=0&pageName=MFG", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }

        [Fact]
        public void AutomaticModeStepsThroughTheFivePagesAndReturns()
        {
            const string Pages = "/FactoryMenu/7.Folder Tester/2.Manual/";
            var phone = new Phone(Qwerty);
            // Index 0 under Folder Tester is Automatic; 150 ms later it is on the LCD page.
            phone.Do("select MainListBox 0", "select MainListBox 4", "select MainListBox 0", "wait 150");
            Assert.Equal(Pages + "1.LCDRCV/LCDRCV.xaml", phone.Page);
            // The LCD page moves on by itself after 4000 ms, while the later pages move on when
            // their close or exit button is tapped.
            phone.Do("wait 4000");
            Assert.Equal(Pages + "2.Touch/TouchTest.xaml", phone.Page);
            phone.Do("tap buttonClose");
            Assert.Equal(Pages + "3.Light Sensor/ALSSensor.xaml", phone.Page);
            phone.Do("tap ExitButton");
            Assert.Equal(Pages + "4.Proximity Sensor/PROXISensor.xaml", phone.Page);
            phone.Do("tap ExitButton");
            Assert.Equal(FolderKeys, phone.Page);

            // Keys 91 and 124, then 0x1B, end the key page and return to the Folder Tester list
            // with no exceptions raised.
            phone.Do("key 91", "key 124", "key 0x1B");
            Assert.Equal("/FactoryMenu/7.Folder Tester/Folder_Tester.xaml?selectedItem=4&pageName=Factory Menu", phone.Page);
            Assert.Empty(phone.Shell.Exceptions);
        }
    }
}
