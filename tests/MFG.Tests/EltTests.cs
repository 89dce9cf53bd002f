/*
 * Runs the ELT Mode pages: the manual Ringtone and Vibrator tests reached through the menus, and
 * the ELT_Page chain opened straight by path with a REP count. Each test checks the page, shown
 * text, the device log and AllKeys, which these pages set while running and clear on leaving. The
 * string returned by Do holds the "device:" lines logged during that call, so an empty result
 * means a key changed nothing.
 */
using System.Collections.Generic;
using Xunit;

namespace MFG.Tests
{
    public class EltTests
    {
        const string ManualMode = "/FactoryMenu/2.ELT Mode/2.Manual Mode/";
        const string EltPage = "/FactoryMenu/ELT_Page.xaml";

        /// <summary>From the start: Factory Menu, ELT Mode, Manual Mode, then its item ITEM, on a phone with STATE.</summary>
        static Phone Open(int item, params string[] state)
        {
            var phone = new Phone(state);
            // Index 0 enters the Factory Menu, 1 ELT Mode and 1 Manual Mode, and then ITEM opens
            // the test.
            phone.Do("select MainListBox 0", "select MainListBox 1", "select MainListBox 1", "select MainListBox " + item);
            return phone;
        }

        static string Log { get { return string.Join("\n", PhoneState.Phone.DeviceLog); } }

        [Fact]
        public void RingtoneLoopsOnTheHandsetStepsTheVolumeToItsTopAndLeavesOnTheMiddleKey()
        {
            var phone = Open(1, "volume=4231395624"); // one step short of passing 0xFFFFFFFF
            Assert.StartsWith(ManualMode + "ELT2_Ringtone.xaml", phone.Page);
            Assert.Equal("  textBlockTime: \"Manual Test\"", phone.Line("textBlockTime"));
            // With no headset in, the ringtone is moved to sound device 2.
            Assert.Contains("Sound.IOCtrl_SetSoundDevice(2)", Log);
            Assert.True(PhoneState.Phone.AllKeys);

            // The looped ringtone starts about two seconds after the page opens.
            Assert.Contains("device: MediaElement.Play(Resource/Aging.mp3)", phone.Do("wait 2100"));
            Assert.Contains("device: Sound.SetSoundVolume(0xFFFFFFFF)", phone.Do("key 0x75"));
            // At the top a second press logs nothing, so the volume stays at 0xFFFFFFFF and does
            // not wrap.
            Assert.Equal("", phone.Do("key 0x75"));

            phone.Do("key 0x5B");
            Assert.StartsWith(ManualMode + "Manual_ELT_Mode.xaml", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }

        [Fact]
        public void RingtoneKeepsTheHeadsetAndStepsTheVolumeDownToNothing()
        {
            // With the headset in, the page leaves the sound device alone.
            var phone = Open(1, @"HKLM\System\State\Hardware\Headset=dword:1", "volume=256");
            Assert.DoesNotContain("SetSoundDevice", Log);
            // From 256, one step down reaches 0x0; the next press logs nothing, so the volume
            // stops at zero.
            Assert.Contains("device: Sound.SetSoundVolume(0x0)", phone.Do("key 0x76"));
            Assert.Equal("", phone.Do("key 0x76"));

            phone.Do("tap button_Ring");
            Assert.StartsWith(ManualMode + "Manual_ELT_Mode.xaml", phone.Page);
        }

        [Fact]
        public void VibratorRunsTwoSecondsOnAndOneOffUntilTheWindowsKey()
        {
            var phone = Open(2);
            Assert.Equal("  textBlock1: \"On\"", phone.Line("textBlock1"));
            Assert.Equal("1", PhoneState.Phone.Get("vibrator"));
            // The motor runs 2000 ms and rests 1000 ms before restarting, and textBlock1 follows
            // with On and Off.
            Assert.Contains("device: VibrateController.Stop()", phone.Do("wait 2100"));
            Assert.Equal("  textBlock1: \"Off\"", phone.Line("textBlock1"));
            Assert.Contains("device: VibrateController.Start(2000ms)", phone.Do("wait 1000"));
            Assert.Equal("  textBlock1: \"On\"", phone.Line("textBlock1"));

            phone.Do("key 0x5B");
            Assert.StartsWith(ManualMode + "Manual_ELT_Mode.xaml", phone.Page);
            // Leaving the page must turn the vibrator off.
            Assert.Equal("0", PhoneState.Phone.Get("vibrator"));
        }

        [Fact]
        public void EltPageRunsItsChainUntilTheLcdStepThatHasNoPage()
        {
            var phone = new Phone();
            var failed = new List<string>();
            // Collects every navigation that fails, so the test sees where the chain stopped.
            phone.Shell.Frame.NavigationFailed += (s, e) => failed.Add(e.Uri.OriginalString);
            // REP=2 sets the chain to run twice; within 100 ms it tries its first step.
            phone.Do("open " + EltPage + "?REP=2", "wait 100");

            // Exactly one navigation failed, to the LCD step, and the ELT page stays current with
            // the keys still captured.
            Assert.Equal(new[] { "/FactoryMenu/2.ELT Mode/2.Manual Mode/ELT1_LCD.xaml?pageName=Automatic Mode" }, failed);
            Assert.Equal(EltPage + "?REP=2", phone.Page);
            Assert.True(PhoneState.Phone.AllKeys);
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void CameraModeShowsTheViewfinderForItsTimeThenAgainAndTheWindowsKeyEndsTheChain()
        {
            var phone = new Phone();
            // Opening the chain page first makes the camera step run as part of Automatic Mode, so
            // its text shows the first of two runs.
            phone.Do("open " + EltPage + "?REP=2", "wait 100", "open " + ManualMode + "ELT4_CameraMode.xaml?pageName=Automatic Mode");
            Assert.Equal("  textBlockTime: \"1/2 Time(s)\"", phone.Line("textBlockTime"));
            var pages = new List<string>();
            phone.Shell.Frame.Navigated += (s, e) => pages.Add(e.Uri.OriginalString.Replace(ManualMode, ""));

            phone.Do("wait 1100");
            Assert.Equal(new[] { "ELT_CameraShow.xaml" }, pages);
            // No navigation happens in the next 4800 ms; within 300 ms more the chain returns to
            // the camera mode page and shows the viewfinder again for run two.
            phone.Do("wait 4800");
            Assert.Single(pages);
            phone.Do("wait 300");
            Assert.Equal(new[] { "ELT_CameraShow.xaml", "ELT4_CameraMode.xaml?pageName=Automatic Mode", "ELT_CameraShow.xaml" }, pages);

            // 0x5B ends the whole chain at the main page, logs Backlight.ALCControl(1) and
            // releases the keys.
            Assert.Contains("device: Backlight.ALCControl(1)", phone.Do("key 0x5B"));
            Assert.Equal("/MainPage.xaml", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }
    }
}
