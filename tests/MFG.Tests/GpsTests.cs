/*
 * Drives the GPS test pages of the factory menu through a scripted Phone and checks what they
 * show, which device calls they make and what they log. Each test builds a Phone from state lines
 * such as "gps.lat=..." or "gps.param.N=V". It then sends commands like "tap", "select", "type",
 * "open" and "wait", and reads a control's line, the current page, or the "message:" and "device:"
 * lines that Do returns. GpsTest puts the phone on the GPS Test menu, and WithUserSettings goes on
 * from there to save a number of fixes and an interval, so the viewer tests start from saved
 * settings. The satellite viewer tests also read the static PhoneState.Phone device log and the
 * single LG_*.csv file in isolated storage.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Xunit;

namespace MFG.Tests
{
    public class GpsTests
    {
        /// <summary>
        /// Prefix of every GPS page path that the tests compare against Page.
        /// </summary>
        const string Folder = "/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/";
        /// <summary>
        /// Four satellites, each given as four colon-separated numbers. The viewer shows the first
        /// two zero-padded, so 8:43 becomes "08   43". The log row lists them in the order first,
        /// third, fourth, second, so this entry becomes 8, 71, 307, 43.
        /// </summary>
        const string Satellites = "gps.sats=8:43:71:307,27:41:78:59,10:38:26:283,3:22:21:47";

        /// <summary>From the start: Engineer Menu, Device Test, Sensor Test, GPS Test.</summary>
        static Phone GpsTest(params string[] state)
        {
            var phone = new Phone(state);
            // Indices 0, 3, 1, 5, 3 pick Factory Menu, Engineer Menu, Device Test, Sensor Test and
            // GPS Test; MenuTests checks the same menus, where Sensor Test lists GPS Test at index
            // 3.
            phone.Do("select MainListBox 0", "select MainListBox 3", "select MainListBox 1", "select MainListBox 5", "select MainListBox 3");
            return phone;
        }

        /// <summary>User settings: the number of fixes and the interval (list item) saved.</summary>
        static Phone WithUserSettings(int fixes, int interval, params string[] state)
        {
            Phone phone = GpsTest(state);
            // Types the fixes into textBox1, opens the interval picker with button3, picks list
            // item INTERVAL, confirms with button1 and saves with S1_button6. The save is refused
            // while gps.status is 1, so callers must not set that state. In the picker list, item
            // 0 is "0 sec" and item 1 is "1 sec".
            phone.Do("tap usersetting", "type textBox1 " + fixes, "tap button3", "select listBox1 " + interval, "tap button1", "tap S1_button6");
            return phone;
        }

        /// <summary>
        /// Assert.Single fails unless exactly one file matches LG_*.csv. Splitting on '\n' with
        /// RemoveEmptyEntries drops a trailing empty line, so the length counts real rows only.
        /// </summary>
        static string[] LogRows()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var reader = new StreamReader(store.OpenFile(Assert.Single(store.GetFileNames("LG_*.csv")), FileMode.Open)))
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void UserSettingsAreWrittenToTheDeviceAndShowAgain()
        {
            var phone = GpsTest();
            phone.Do("tap usersetting");
            // Tapping usersetting opens QCT1.xaml with Warm and Disable as the shown defaults.
            Assert.Equal(Folder + "QCT1.xaml", phone.Page);
            Assert.Equal("  button1: \"Warm\"", phone.Line("button1"));
            Assert.Equal("  button2: \"Disable\"", phone.Line("button2"));

            // Each list button opens the picker, and button1 there confirms: item 2 turns button1
            // to HotStandby and item 1 turns button2 to Enable.
            phone.Do("tap button1", "select listBox1 2", "tap button1", "tap button2", "select listBox1 1", "tap button1",
                "type S1_textBox2 50", "type textBox1 3");
            string saved = phone.Do("tap S1_button6");
            Assert.Contains("message: Settings: Saved", saved);
            // The list index is written as it stands: button2 at item 1 writes 1 to parameter
            // 3257, and button1 at item 2 writes start type 2.
            Assert.Contains("device: MfgTest.DoGPSSetDeviceParamIntCOM(3257, 1)", saved);
            Assert.Contains("device: MfgTest.DoGPSSetColdStartTypeCOM(2)", saved);

            // Reopening the page must show the saved values, not the defaults.
            phone.Do("back", "tap usersetting");
            Assert.Equal("  button1: \"HotStandby\"", phone.Line("button1"));
            Assert.Equal("  button2: \"Enable\"", phone.Line("button2"));
            Assert.Equal("  S1_textBox2: \"50\"", phone.Line("S1_textBox2"));
            Assert.Equal("  textBox1: \"3\"", phone.Line("textBox1"));
        }

        [Fact]
        public void UserSettingsAreNotSavedWhileTheEngineIsActive()
        {
            var phone = GpsTest();
            // The engine state is set after the page opens, so it is checked at save time.
            phone.Do("tap usersetting", "set gps.status=1");
            string output = phone.Do("tap S1_button6");
            Assert.Contains("message: Please Restart later. Current Engine is active", output);
            // When saving is refused, no device write may happen.
            Assert.DoesNotContain("SetColdStartType", output);
        }

        [Fact]
        public void UserSettingsSaveAnEmptyNumberOfFixesAndAnAccuracyPast16Bits()
        {
            var phone = GpsTest();
            // 40000 is past 32767, the largest signed 16-bit value, and "type textBox1" with no
            // text leaves the fixes box empty.
            phone.Do("tap usersetting", "type S1_textBox2 40000", "type textBox1");
            Assert.Contains("message: Settings: Saved", phone.Do("tap S1_button6"));

            phone.Do("back", "tap usersetting");
            Assert.Equal("  S1_textBox2: \"40000\"", phone.Line("S1_textBox2"));
            // An empty number of fixes is saved and shown again as 0.
            Assert.Equal("  textBox1: \"0\"", phone.Line("textBox1"));
        }

        [Fact]
        public void ListPickerShowsTheCurrentChoiceAndOkTakesTheNewOne()
        {
            var phone = GpsTest();
            phone.Do("tap usersetting", "tap button3");
            Assert.Equal(Folder + "ListItemsPage.xaml", phone.Page);
            Assert.Equal("  ApplicationTitle: \"Interval\"", phone.Line("ApplicationTitle"));
            // The picker opens on the current choice, which is item 0 by default.
            Assert.Equal("  listBox1: items [\"0 sec\", \"1 sec\", \"2 sec\", \"5 sec\", \"10 sec\", \"20 sec\", \"30 sec\", \"60 sec\"] selected 0",
                phone.Line("listBox1"));

            // Item 4 is "10 sec": OK returns to QCT1 with the button showing the choice, and
            // reopening the picker preselects it.
            phone.Do("select listBox1 4", "tap button1");
            Assert.Equal(Folder + "QCT1.xaml", phone.Page);
            Assert.Equal("  button3: \"10 sec\"", phone.Line("button3"));
            phone.Do("tap button3");
            Assert.EndsWith("selected 4", phone.Line("listBox1"));
        }

        [Fact]
        public void AirSettingsShowTheDeviceValuesAndWriteTheChosenOnes()
        {
            // gps.param.3346=2 and the three gps.air.3347 values seed the page, which shows them
            // as Air Test, SMS With Call, 1SV and a try count of 4.
            var phone = GpsTest("gps.param.3346=2", "gps.air.3347=2,1,4");
            phone.Do("tap airsetting");
            Assert.Equal(Folder + "QCT3.xaml", phone.Page);
            Assert.Equal("  button1: \"Air Test\"", phone.Line("button1"));
            Assert.Equal("  button2: \"SMS With Call\"", phone.Line("button2"));
            Assert.Equal("  button3: \"1SV\"", phone.Line("button3"));
            Assert.Equal("  textBox1: \"4\"", phone.Line("textBox1"));

            phone.Do("tap button2", "select listBox1 2", "tap button1", "tap button3", "select listBox1 3", "tap button1", "type textBox1 10");
            Assert.Equal("  button2: \"Call Only\"", phone.Line("button2"));
            string saved = phone.Do("tap S1_button7");
            Assert.Contains("message: Settings: Saved", saved);
            Assert.Contains("device: MfgTest.DoGPSSetDeviceParamIntCOM(3346, 2)", saved);
            // Call Only at list item 2 goes out as 3, the choice at item 3 goes out as 3, and the
            // typed count 10 comes last; parameter 3346 is written back as 2.
            Assert.Contains("device: MfgTest.DoGPSSetDeviceParamAirCOM(3347, 3, 3, 10)", saved);
        }

        [Fact]
        public void AirSettingsTakeNoNegativeTryCount()
        {
            var phone = GpsTest("gps.param.3346=2", "gps.air.3347=2,1,4");
            phone.Do("tap airsetting", "type textBox1 -5");
            // Typing -5 leaves the box empty. The save then writes 0 for the count and keeps the
            // device's other two values, 2 and 1.
            Assert.Equal("  textBox1: \"\"", phone.Line("textBox1"));
            string saved = phone.Do("tap S1_button7");
            Assert.Contains("message: Settings: Saved", saved);
            Assert.Contains("device: MfgTest.DoGPSSetDeviceParamAirCOM(3347, 2, 1, 0)", saved);
        }

        [Fact]
        public void SatelliteViewerShowsAndLogsEachFixUpToTheNumberOfFixes()
        {
            // Three fixes at interval item 0, with state for one fix's position, heading, speed,
            // uncertainties and dilutions, and with satellites 8, 27 and 10 marked as used.
            var phone = WithUserSettings(3, 0, Satellites, "gps.used=8,27,10", "gps.lat=37.5665", "gps.lon=126.978", "gps.alt=38.5",
                "gps.heading=90", "gps.speed=10", "gps.unc=5,4,8", "gps.dop=1.8,1.1");
            // The test expects all three fixes to be done within 3000 ms of opening the viewer.
            phone.Do("open " + Folder + "ViewSVs.xaml", "wait 3000");

            // Satellite 8 is in gps.used, so its line ends in ok; satellite 3 is not, so its line
            // has no mark.
            Assert.Equal("  textSvInfo1: \"08   43   ok\"", phone.Line("textSvInfo1"));
            Assert.Equal("  textSvInfo4: \"03   22\"", phone.Line("textSvInfo4"));
            string fix = phone.Line("textMeasInfo");
            // A speed of 10 is shown as 18.5 km/h, so the page scales the stored speed. nSAT
            // counts the used satellites, and the expected text stops at TTFF, leaving that value
            // open.
            Assert.Contains("LAT : 37.56650000\\nLON : 126.97800000\\nALT : 38.5 m\\nHEAD : 90.0  SPD : 18.5 km/h\\n" +
                "UNC : A=5m  P=4m  V=8m\\nDOP : P=1.8, H=1.1\\nnSAT : 3\\nSV info : 8,27,10\\nTTFF: ", fix);
            Assert.Equal("  textBlock3: \"Reach the number of fixes. GetPosition End\"", phone.Line("textBlock3"));

            // One OpenGpsApiDLLCOM call is expected per fix, so the count must equal the number of
            // fixes.
            Assert.Equal(3, PhoneState.Phone.DeviceLog.Count(l => l.StartsWith("MfgTest.OpenGpsApiDLLCOM(")));
            string[] rows = LogRows();
            // The first row is written even with no fix, as the failing-interval test shows, and
            // one row follows per fix: 1 + 3 = 4.
            Assert.Equal(4, rows.Length);
            // The last fix row holds the shown values in display order, then nSAT 3, then each
            // satellite in gps.sats order as its first, third, fourth and second numbers.
            Assert.Contains(", 37.56650000, 126.97800000, 38.5 , 90.0, 18.5, 5, 4, 8, 1.8, 1.1, 3, 8, 71, 307, 43, 27, 78, 59, 41, 10, 26, 283, 38, ", rows[3]);
        }

        [Fact]
        public void SatelliteViewerSearchesWithoutAFixUntilEnd()
        {
            var phone = WithUserSettings(3, 0, Satellites);
            // With no position state no fix comes, so after 1200 ms the viewer is still searching
            // and no satellite line carries ok.
            phone.Do("open " + Folder + "ViewSVs.xaml", "wait 1200");
            Assert.StartsWith("  textBlock3: \"Searching", phone.Line("textBlock3"));
            Assert.Equal("  textSvInfo1: \"08   43\"", phone.Line("textSvInfo1"));
            Assert.Contains("nSAT : 0\\nSV info : none", phone.Line("textMeasInfo"));

            // End (button5) stops the fix, sets button4 back to Start and disables itself.
            Assert.Contains("device: MfgTest.RunStopFixCOM()", phone.Do("tap button5"));
            Assert.Equal("  button4: \"Start\"", phone.Line("button4"));
            Assert.Equal("  button5: \"End\" disabled", phone.Line("button5"));
        }

        [Fact]
        public void SatelliteViewerEndsWhenTheFixFailsWithAnInterval()
        {
            // Interval item 1 (1 sec) with no satellite or position state: starting the fix fails
            // and the viewer ends.
            var phone = WithUserSettings(3, 1);
            phone.Do("open " + Folder + "ViewSVs.xaml", "wait 1200");
            Assert.Equal("  textBlock3: \"StartFix is Fail. GetPosition End\"", phone.Line("textBlock3"));
            Assert.Equal("  button4: \"Start\"", phone.Line("button4"));
            // Only the first row is in the log, with no fix rows.
            Assert.Empty(LogRows().Skip(1));
        }

        [Fact]
        public void SatelliteViewerTestDrawsEachSatelliteOnce()
        {
            var phone = new Phone();
            // With no GPS state at all, button1 runs the viewer's own test. Within 3000 ms it must
            // draw exactly these eight satellite numbers in this order, each once.
            phone.Do("open " + Folder + "ViewSVs.xaml", "tap button1", "wait 3000");
            Assert.Equal(new[] { "8", "27", "3", "10", "29", "28", "13", "19" }.Select((sv, i) => "  textBlockSatelList[" + i + "]: \"" + sv + "\""),
                phone.Show().Split('\n').Where(l => l.StartsWith("  textBlockSatelList[")));
        }

        [Fact]
        public void AirTestCountsSecondsAndShowsTheDecodedResult()
        {
            // The air test viewer opens only with parameter 3346 at 2; here the third air value is
            // 2.
            var phone = new Phone(Satellites, "gps.param.3346=2", "gps.air.3347=1,0,2");
            phone.Do("open /ObdaNia/AirTestViewer.xaml", "tap button2", "wait 1500");
            // After 1500 ms, one whole second has been counted.
            Assert.Equal("  textBlock4: \"1(sec)\"", phone.Line("textBlock4"));
            phone.Do("wait 1500");
            Assert.Equal("  textBlock2: \"36\"", phone.Line("textBlock2"));
            // textBlock2 and the result line are compared whole against what this seeded run gives
            // after 3000 ms.
            Assert.Equal("  textBlock5: \"0, 2, 2, 0, 0, 1, 104\"", phone.Line("textBlock5"));
        }

        [Fact]
        public void AirTestStopsOnStop()
        {
            var phone = new Phone(Satellites, "gps.param.3346=2", "gps.air.3347=1,0,10");
            phone.Do("open /ObdaNia/AirTestViewer.xaml", "tap button2", "wait 1500");
            // Stop (button1) stops the fix at once. One second later the second and third figures
            // are still 1, although the count allowed 10, and Start is offered again.
            Assert.Contains("device: MfgTest.RunStopFixCOM()", phone.Do("tap button1"));
            phone.Do("wait 1000");
            Assert.StartsWith("  textBlock5: \"0, 1, 1, ", phone.Line("textBlock5"));
            Assert.Equal("  button2: \"Start\"", phone.Line("button2"));
        }

        [Fact]
        public void AirTestViewerIsForTheAirTestModeOnly()
        {
            var phone = new Phone();
            // Without parameter 3346 at 2, the viewer refuses and navigation goes back to the main
            // page.
            Assert.Contains("message: This viewer is air test mode only.", phone.Do("open /ObdaNia/AirTestViewer.xaml"));
            Assert.Equal("/MainPage.xaml", phone.Page);
        }
    }
}
