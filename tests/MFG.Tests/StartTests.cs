/*
 * Checks the start page, the way back from the Engineer Menu to closing the app, and what leaving
 * and returning does to the GPS and the idle timer. Each test drives Phone commands and reads the
 * page, the current URI or the printed device calls.
 */
using System.Linq;
using Xunit;

namespace MFG.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTheMfgMainPage()
        {
            var phone = new Phone();
            Assert.Equal("/MainPage.xaml", phone.Page);
            Assert.Contains("MainListBox: items [\"1. Factory Menu\", \"2. OP Test\", \"3. System Info\"] selected -1", phone.Show());
        }

        [Fact]
        public void FactoryMenuOpensTheEngineerMenuAndBackReturnsToTheStartThenCloses()
        {
            var phone = new Phone();
            phone.Do("select MainListBox 0");
            Assert.Equal("/FactoryMenu/MainPage.xaml?selectedItem=0&pageName=MFG", phone.Page);
            Assert.Contains("ListTitle: \"Factory Menu\"", phone.Show());
            Assert.Contains("\"1. Device Test\", \"2. ELT Mode\", \"3. SW Sanity Test\", \"4. Engineer Menu\", \"5. Folder Tester\"", phone.Line("MainListBox"));

            phone.Do("select MainListBox 3");
            Assert.Contains("ApplicationTitle: \"Factory Menu\"", phone.Show());
            Assert.Contains("ListTitle: \"Engineer Menu\"", phone.Show());
            Assert.Contains("\"1. Version Info\", \"2. Device Test\", \"3. Port Setting\", \"4. Modem Setting\", \"5. Call Test\", " +
                "\"6. Other Setting\", \"7. PVK Setting\", \"8. DM Account\", \"9. ERS Settings\", \"10. RTC Setting\"] selected -1", phone.Line("MainListBox"));

            phone.Do("back");
            Assert.EndsWith("selected -1", phone.Line("MainListBox"));
            phone.Do("back");
            Assert.Equal("/MainPage.xaml", phone.Page);
            // The handler is attached after the app has started, so only the Closing raised by the
            // final back can set the flag; no exception may have been caught on the way.
            bool closing = false;
            Microsoft.Phone.Shell.PhoneApplicationService.Current.Closing += (s, e) => closing = true;
            Assert.Contains("app closed", phone.Do("back"));
            Assert.True(closing);
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void LeavingTheAppStopsTheGpsAndTheIdleResetAndComingBackStartsThem()
        {
            var phone = new Phone();
            // Factory Menu item 1 is ELT Mode, whose page resets the idle timer over time; 1500 ms
            // of simulated time is enough for one reset.
            phone.Do("select MainListBox 0", "select MainListBox 1");
            Assert.Contains("device: KeybdEvent.idleTimeReset()", phone.Do("wait 1500"));

            // Deactivating prints exactly the fix stop and then the GPS close, and afterwards 2500
            // ms pass with no output, so the idle reset has stopped too.
            Assert.Equal("device: MfgTest.RunStopFixCOM()\ndevice: MfgTest.DoGPSCloseDeviceCOM()\n", phone.Do("deactivate"));
            Assert.Equal("", phone.Do("wait 2500"));

            // Activating only reopens the GPS; the idle reset resumes and the ELT page stays
            // current.
            Assert.Equal("device: MfgTest.DoGPSOpenDeviceCOM()\n", phone.Do("activate"));
            Assert.Contains("device: KeybdEvent.idleTimeReset()", phone.Do("wait 1500"));
            Assert.Equal("/FactoryMenu/2.ELT Mode/ELT_Mode.xaml?selectedItem=1&pageName=Factory Menu", phone.Page);
        }
    }
}
