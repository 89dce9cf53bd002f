using System;
using Xunit;

namespace MFG.Tests
{
    public class EngineerDeviceTests
    {
        const string Folder = "/FactoryMenu/6.Engineer Menu/2.Device Test/";
        const string DeviceTest = Folder + "Device_Test_Engineer.xaml?selectedItem=1&pageName=Engineer Menu";
        const string E900 = @"HKLM\System\Platform\DeviceTargetingInfo\MODeviceName=SELSALIO-E900";

        /// <summary>From the start: Engineer Menu, Device Test, then the items PATH, on a phone with STATE.</summary>
        static Phone Open(int[] path, params string[] state)
        {
            var phone = new Phone(state);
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
            Assert.True(PhoneState.Phone.AllKeys);
            phone.Do("key 131", "key 130", "key 117", "key 118", "key 91", "key 124");
            Assert.Equal("  border_Camera1: background #FF008000", phone.Line("border_Camera1"));
            Assert.Equal("", phone.Line("border_Q")); // the E900 has no qwerty keys

            phone.Do("key 0x1B");
            Assert.Equal(DeviceTest, phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
        }
    }
}
