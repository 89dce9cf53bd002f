/*
 * Holds process-wide static settings shared between factory test pages: a mode, a selected test
 * count, an all-keys flag, auto-test progress and a camera viewfinder show time. Most properties
 * are plain get/set wrappers over private static fields. Assigning b_AllKey also pushes the value
 * to Keybd_event.Default.AllKeys, so that setter has a side effect.
 */
using System.Windows.Controls;

namespace FactoryMenu
{
    public static class ELT_GlobalClass
    {
        private static int m_mode = 0;    // 디버그모드 or 출하모드 전역변수
        public static int ELT_Global_Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        private static int m_TestCount = 0; // 선택 테스트항목 수

        public static int ELT_Global_TestCount
        {
            get { return m_TestCount; }
            set { m_TestCount = value; }
        }

        private static bool b_ISAllKey;

        public static bool b_AllKey
        {
            get { return b_ISAllKey; }
            set 
            { 
                b_ISAllKey = value;
                // AllKeys is called on every assignment, even when the value is unchanged.
                Keybd_event temp = Keybd_event.Default;

                temp.AllKeys(b_ISAllKey);
            }
        }
    }

    /// <summary>
    /// The backing fields are declared below the properties; static field initializers still run
    /// before any of them is first used.
    /// </summary>
    public static class ELT_AutoTestClass
    {
        public static bool ELT_AutoTest_mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public static int ELT_AutoTest_cur
        {
            get { return cur; }
            set { cur = value; }
        }
        public static int ELT_AutoTest_max
        {
            get { return max; }
            set { max = value; }
        }
        private static int rettype;
        public static int ELT_AutoTest_rettype
        {
            get { return rettype; }
            set { rettype = value; }
        }

        private static bool mode = false;
        private static int cur = 0;
        private static int max = 0;
    }

    public static class ELT_CameraMode
    {
        private static int m_ShowTimeSecond = 0;  // ELT_CameraShow 뷰파인더 표시 시간(초)
        public static int ELT_ShowTimeSecond
        {
            get { return m_ShowTimeSecond; }
            set { m_ShowTimeSecond = value; }
        }
    }

}
