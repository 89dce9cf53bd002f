using System.Windows.Controls;
using System.Windows.Input;

namespace FactoryMenu
{
    public class GALRALIO_FM_HwSensor
    {
        public enum GALRALIO_HW_SENSOR_STATUS
        {
            /// <summary>
            /// This is the only member. default(GALRALIO_HW_SENSOR_STATUS) is 0, which names no
            /// member.
            /// </summary>
            SENSOR_EXIST = 1,
        }

        // What a proximity sensor reads: 1 far, 0 near
        public enum GALRALIO_HW_PROX_SENSOR_DATA
        {
            PROX_IS_NEAR = 0,
            PROX_IS_FAR = 1,
        }
    }

    // A sensor's state as StatusALSSensor/StatusProxiSensor take it
    public enum Enum_SensorStatus
    {
        SENSOR_OFF = 0,
        SENSOR_ON = 1,
    }

    public class GALRALIO_FM_PhoneInfo
    {
        // "Radio Ready State" (HKLM\System\State\Phone)
        public enum SIM_READY
        {
            Not_READY_FOR_SIM = 0,
            READY_FOR_SIM = 1,
        }
    }

    // The registry hives as UtilTestCVB takes them
    public enum CCmdDef
    {
        HKEY_LOCAL_MACHINE = 2,
    }

    // Hardware keys (PlatformKeyCode)
    public enum KeyCode
    {
        VK_ESCAPE = 0x1B,
        /// <summary>
        /// This is 91 decimal, which AccelerometerTest compares as a literal. It has the same value
        /// as VK_LWIN.ID.
        /// </summary>
        KEY_SIDEVOLUMEMIDDLE = 0x5B,    // the exit key of the test pages
        KEY_SIDEVOLUMEUP = 0x75,
        KEY_SIDEVOLUMEDOWN = 0x76,
    }

    // The Windows key (VK_LWIN): the exit key of the touch test
    public static class VK_LWIN
    {
        public const int ID = 0x5B;
    }

    /// <summary>
    /// A key of KeyPage_QTest: its code, its cell and whether it was pressed
    /// </summary>
    public class KeyItem_Quatadex
    {
        public Key LG_Key { get; set; }
        public int LG_PlatformKeyCode { get; set; }
        public bool LG_Checked { get; set; }
        public Border LG_KeyBlock { get; set; }
    }

    /// <summary>
    /// A key of KeyPage2: its code, its cell and whether it was pressed
    /// </summary>
    public class KeyItem_2
    {
        /// <summary>
        /// It has the same members as KeyItem_Quatadex but is a separate type, so one cannot stand
        /// in for the other.
        /// </summary>
        public Key LG_Key { get; set; }
        public int LG_PlatformKeyCode { get; set; }
        public bool LG_Checked { get; set; }
        public Border LG_KeyBlock { get; set; }
    }
}
