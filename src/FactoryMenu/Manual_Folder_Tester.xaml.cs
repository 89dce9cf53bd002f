/*
 * Manual Folder Tester menu page: its four entries open the LCD receiver, touch, light sensor and
 * proximity sensor tests in list order. The page is titled from the Folder Tester entry picked.
 */
using System;

namespace FactoryMenu
{
    public partial class Manual_Folder_Tester : MenuPage
    {
        public Manual_Folder_Tester()
            : base(() => App._Folder_Tester_ViewModel, () => App._Manual_Folder_Tester_ViewModel,
                   "/7.Folder Tester/2.Manual/1.LCDRCV/LCDRCV.xaml",
                   "/7.Folder Tester/2.Manual/2.Touch/TouchTest.xaml",
                   "/7.Folder Tester/2.Manual/3.Light Sensor/ALSSensor.xaml",
                   "/7.Folder Tester/2.Manual/4.Proximity Sensor/PROXISensor.xaml")
        {
            InitializeComponent();
        }
    }
}
