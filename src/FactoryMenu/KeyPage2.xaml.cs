/*
 * Runs a hardware key test page: every key under test has an on-screen block that turns red while
 * the key is held and green once it has been released, and the page navigates back once every
 * listed key has been released at least once. On arrival, the page reads a device name from the
 * registry and then the test mode from the query string. That order matters, because the mode
 * setter builds the key list and the layout depends on the device name. Key events are matched to
 * list entries by platform key code only. Keeping focus on the cancel button lets the page keep
 * receiving hard key events.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Devices;
using System.Windows.Threading;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using System.Windows.Navigation;
using Microsoft.Phone.Info;
using System.Windows.Media.Effects;
using Microsoft.Phone.Net.NetworkInformation;

namespace FactoryMenu
{
    public partial class KeyPage2 : PhoneApplicationPage
    {
        public KeyPage2()
        {
            InitializeComponent();
            // Locks the page to portrait and wires the key handlers here, so they are active
            // before any key list exists; they need KeyItems to be filled by the mode setter
            // before the first key arrives.
            this.SupportedOrientations = SupportedPageOrientation.Portrait;
            this.Loaded += new RoutedEventHandler(PhoneApplicationPage_Loaded);
            this.KeyDown += new KeyEventHandler(PhoneApplicationPage_KeyDown);
            this.KeyUp += new KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_CancelMain.Click += (b, d) =>
            {
                this.NavigationService.GoBack();
            };
            // Moving focus straight back whenever the button loses it keeps a focused element on
            // the page, which the hard key handlers rely on for the whole test.
            this.button_CancelMain.LostFocus += (b, d) =>
            {
                this.button_CancelMain.Focus();
            };
        }

        private string _MODeviceName;
        public string MODeviceName
        {
            get { return _MODeviceName; }
            // The setter does more than store the name: a matching device gets a different layout.
            // Setting it after KeyTestMode would leave the key list built for the wrong device.
            set
            {
                _MODeviceName = value;
                // An exact comparison. OnNavigatedTo trims the registry value to the length of
                // this literal first, so in effect this is a prefix test on the registry string.
                if (this.MODeviceName == "SELSALIO-E900")
                {
                    this.border_UP.HorizontalAlignment = HorizontalAlignment.Left;
                    this.border_DW.HorizontalAlignment = HorizontalAlignment.Left;
                    this.button_CancelMain.HorizontalAlignment = HorizontalAlignment.Right;
                    // Removing the keyboard grid leaves only the side and navigation key blocks
                    // visible for this device.
                    this.LayoutRoot.Children.Remove(this.ContentGrid_Qwerty);
                }
            }
        }

        private string _KeyTestMode;
        public string KeyTestMode
        {
            get { return _KeyTestMode; }
            set
            {
                // Assigns and branches in one step. Any value other than the two cases is still
                // stored but builds no key list, so KeyItems stays as it was.
                switch (_KeyTestMode = value)
                {
                    case "KeyTestAll":
                        KeyInit_Qwerty();
                        break;
                    case "FolderKeyTest":
                        KeyInit_Folder();
                        break;
                }
            }
        }

        public List<KeyItem_2> KeyItems { get; set; }
        /// <summary>
        /// Builds the shortest test: three navigation keys. Both keyboard grids are taken off the
        /// layout, so only their blocks remain visible.
        /// </summary>
        public void KeyInit_Folder()
        {
            // 폴더폰 일 경우 ContentGrid_Qwerty 제거
            this.LayoutRoot.Children.Remove(this.ContentGrid_Qwerty);
            // Removing an element that is not in the collection is harmless, so this still works
            // when the device-name setter has already removed the keyboard grid.
            this.LayoutRoot.Children.Remove(this.ContentGrid_Atlantic);
            RotateTransform rotationTransform = new RotateTransform();
            // An angle of 0 replaces whatever transform the button had, so it is drawn unrotated
            // in this layout.
            rotationTransform.Angle = 0;
            this.button_CancelMain.RenderTransform = rotationTransform;
            // Two of the three entries carry Key.None, so they can be matched only through their
            // platform code, which is how both key handlers search.
            this.KeyItems
                = new List<KeyItem_2> { 
                    new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 91, LG_Checked = false, LG_KeyBlock = this.border_Home }
                    , new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 124, LG_Checked = false, LG_KeyBlock = this.border_Search }
                    , new KeyItem_2 { LG_Key = Key.Back, LG_PlatformKeyCode = 27, LG_Checked = false, LG_KeyBlock = this.border_Back }
                }
            ;
        }
        public void KeyInit_Qwerty()
        {
            // Reads the device name, so MODeviceName must already be set when KeyTestMode is
            // assigned.
            if (this.MODeviceName == "SELSALIO-E900")
            {
                // Seven side and navigation keys for the device whose keyboard grid was removed.
                // Every entry starts unchecked, and completion needs all of them released once.
                this.KeyItems
                    = new List<KeyItem_2> { 
                        new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 131, LG_Checked = false, LG_KeyBlock = this.border_Camera1 }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 130, LG_Checked = false, LG_KeyBlock = this.border_Camera2 }
                        ,new KeyItem_2 { LG_Key = Key.VolumeUp, LG_PlatformKeyCode = 117, LG_Checked = false, LG_KeyBlock = this.border_UP }
                        ,new KeyItem_2 { LG_Key = Key.VolumeDown, LG_PlatformKeyCode = 118, LG_Checked = false, LG_KeyBlock = this.border_DW }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 91, LG_Checked = false, LG_KeyBlock = this.border_Home }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 124, LG_Checked = false, LG_KeyBlock = this.border_Search }
                        ,new KeyItem_2 { LG_Key = Key.Back, LG_PlatformKeyCode = 27, LG_Checked = false, LG_KeyBlock = this.border_Back }
                    }
                ;
            }
            else
            {
                // The full list: the letter keys, the special and arrow keys, then the same seven
                // side and navigation entries as the shorter list. Two entries use Key.Back but
                // differ in platform code and block, so each must be released separately.
                this.KeyItems
                    = new List<KeyItem_2> { 
                        new KeyItem_2 { LG_Key = Key.Q, LG_PlatformKeyCode = 81, LG_Checked = false, LG_KeyBlock = this.border_Q }
                        ,new KeyItem_2 { LG_Key = Key.A, LG_PlatformKeyCode = 65, LG_Checked = false, LG_KeyBlock = this.border_A }
                        ,new KeyItem_2 { LG_Key = Key.W, LG_PlatformKeyCode = 87, LG_Checked = false, LG_KeyBlock = this.border_W }
                        ,new KeyItem_2 { LG_Key = Key.S, LG_PlatformKeyCode = 83, LG_Checked = false, LG_KeyBlock = this.border_S }
                        ,new KeyItem_2 { LG_Key = Key.Z, LG_PlatformKeyCode = 90, LG_Checked = false, LG_KeyBlock = this.border_Z }
                        ,new KeyItem_2 { LG_Key = Key.E, LG_PlatformKeyCode = 69, LG_Checked = false, LG_KeyBlock = this.border_E }
                        ,new KeyItem_2 { LG_Key = Key.D, LG_PlatformKeyCode = 68, LG_Checked = false, LG_KeyBlock = this.border_D }
                        ,new KeyItem_2 { LG_Key = Key.X, LG_PlatformKeyCode = 88, LG_Checked = false, LG_KeyBlock = this.border_X }
                        ,new KeyItem_2 { LG_Key = Key.R, LG_PlatformKeyCode = 82, LG_Checked = false, LG_KeyBlock = this.border_R }
                        ,new KeyItem_2 { LG_Key = Key.F, LG_PlatformKeyCode = 70, LG_Checked = false, LG_KeyBlock = this.border_F }
                        ,new KeyItem_2 { LG_Key = Key.C, LG_PlatformKeyCode = 67, LG_Checked = false, LG_KeyBlock = this.border_C }
                        ,new KeyItem_2 { LG_Key = Key.T, LG_PlatformKeyCode = 84, LG_Checked = false, LG_KeyBlock = this.border_T }
                        ,new KeyItem_2 { LG_Key = Key.G, LG_PlatformKeyCode = 71, LG_Checked = false, LG_KeyBlock = this.border_G }
                        ,new KeyItem_2 { LG_Key = Key.V, LG_PlatformKeyCode = 86, LG_Checked = false, LG_KeyBlock = this.border_V }
                        ,new KeyItem_2 { LG_Key = Key.Y, LG_PlatformKeyCode = 89, LG_Checked = false, LG_KeyBlock = this.border_Y }
                        ,new KeyItem_2 { LG_Key = Key.H, LG_PlatformKeyCode = 72, LG_Checked = false, LG_KeyBlock = this.border_H }
                        ,new KeyItem_2 { LG_Key = Key.B, LG_PlatformKeyCode = 66, LG_Checked = false, LG_KeyBlock = this.border_B }
                        ,new KeyItem_2 { LG_Key = Key.U, LG_PlatformKeyCode = 85, LG_Checked = false, LG_KeyBlock = this.border_U }
                        ,new KeyItem_2 { LG_Key = Key.J, LG_PlatformKeyCode = 74, LG_Checked = false, LG_KeyBlock = this.border_J }
                        ,new KeyItem_2 { LG_Key = Key.N, LG_PlatformKeyCode = 78, LG_Checked = false, LG_KeyBlock = this.border_N }
                        ,new KeyItem_2 { LG_Key = Key.I, LG_PlatformKeyCode = 73, LG_Checked = false, LG_KeyBlock = this.border_I }
                        ,new KeyItem_2 { LG_Key = Key.K, LG_PlatformKeyCode = 75, LG_Checked = false, LG_KeyBlock = this.border_K }
                        ,new KeyItem_2 { LG_Key = Key.M, LG_PlatformKeyCode = 77, LG_Checked = false, LG_KeyBlock = this.border_M }
                        ,new KeyItem_2 { LG_Key = Key.O, LG_PlatformKeyCode = 79, LG_Checked = false, LG_KeyBlock = this.border_O }
                        ,new KeyItem_2 { LG_Key = Key.L, LG_PlatformKeyCode = 76, LG_Checked = false, LG_KeyBlock = this.border_L }
                        ,new KeyItem_2 { LG_Key = Key.P, LG_PlatformKeyCode = 80, LG_Checked = false, LG_KeyBlock = this.border_P }
                        ,new KeyItem_2 { LG_Key = Key.CapsLock, LG_PlatformKeyCode = 16, LG_Checked = false, LG_KeyBlock = this.border_Caps } // CapsLock
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 207, LG_Checked = false, LG_KeyBlock = this.border_Fn }
                        ,new KeyItem_2 { LG_Key = Key.Enter, LG_PlatformKeyCode = 13, LG_Checked = false, LG_KeyBlock = this.border__E } // Enter
                        ,new KeyItem_2 { LG_Key = Key.Space, LG_PlatformKeyCode = 32, LG_Checked = false, LG_KeyBlock = this.border_Space } // Space
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 190, LG_Checked = false, LG_KeyBlock = this.border_Period } // OemPeriod
                        ,new KeyItem_2 { LG_Key = Key.Left, LG_PlatformKeyCode = 37, LG_Checked = false, LG_KeyBlock = this.border__L } // Left
                        ,new KeyItem_2 { LG_Key = Key.Up, LG_PlatformKeyCode = 38, LG_Checked = false, LG_KeyBlock = this.border__U } // Up
                        ,new KeyItem_2 { LG_Key = Key.Down, LG_PlatformKeyCode = 40, LG_Checked = false, LG_KeyBlock = this.border__D } // Down
                        ,new KeyItem_2 { LG_Key = Key.Back, LG_PlatformKeyCode = 8, LG_Checked = false, LG_KeyBlock = this.border__B } // back
                        ,new KeyItem_2 { LG_Key = Key.Right, LG_PlatformKeyCode = 39, LG_Checked = false, LG_KeyBlock = this.border__R } // Right
                        ,new KeyItem_2 { LG_Key = Key.LeftAlt, LG_PlatformKeyCode = 122, LG_Checked = false, LG_KeyBlock = this.border_Sym } // LeftAlt
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 202, LG_Checked = false, LG_KeyBlock = this.border__S }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 199, LG_Checked = false, LG_KeyBlock = this.border_ae }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 188, LG_Checked = false, LG_KeyBlock = this.border_Comma } // OemComma
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 131, LG_Checked = false, LG_KeyBlock = this.border_Camera1 }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 130, LG_Checked = false, LG_KeyBlock = this.border_Camera2 }
                        ,new KeyItem_2 { LG_Key = Key.VolumeUp, LG_PlatformKeyCode = 117, LG_Checked = false, LG_KeyBlock = this.border_UP }
                        ,new KeyItem_2 { LG_Key = Key.VolumeDown, LG_PlatformKeyCode = 118, LG_Checked = false, LG_KeyBlock = this.border_DW }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 91, LG_Checked = false, LG_KeyBlock = this.border_Home }
                        ,new KeyItem_2 { LG_Key = Key.None, LG_PlatformKeyCode = 124, LG_Checked = false, LG_KeyBlock = this.border_Search }
                        ,new KeyItem_2 { LG_Key = Key.Back, LG_PlatformKeyCode = 27, LG_Checked = false, LG_KeyBlock = this.border_Back }
                    }
                ;
            }
        }

        private bool b_ISAllKey;
        /// <summary>
        /// The setter forwards the new value to Keybd_event.Default.AllKeys on every assignment.
        /// Load sets it true and OnNavigatingFrom sets it false, so each visit makes one call of
        /// each kind.
        /// </summary>
        public bool b_AllKey
        {
            get
            {
                return b_ISAllKey;
            }
            set
            {
                b_ISAllKey = value;
                Keybd_event.Default.AllKeys(b_ISAllKey);
            }
        }

        // 페이지 첨 로드 부분에서..하드키 이벤트를 획득하기 위하여,,,핸들러 구현,,,처음에 뷰에 포커스를 주는 부분이 필요함,,,
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before the button takes focus, so the forwarded call has happened before the
            // first key can arrive.
            this.b_AllKey = true;
            this.button_CancelMain.Focus();
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Reset before the base navigation runs, so the forwarded call is made on every way of
            // leaving, whether the cancel button, the finished test or another navigation.
            this.b_AllKey = false;
            base.OnNavigatingFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs args)
        {
            string me_DeviceName = "";
            int cb_Data;
            // Reads the device name from the registry into me_DeviceName. The length written to
            // cb_Data is not used afterwards.
            UtilTestCVB.Default.GetRegistry("MODeviceName", (int)CCmdDef.HKEY_LOCAL_MACHINE, "System\\Platform\\DeviceTargetingInfo", out me_DeviceName, out cb_Data);
            // Keeps at most 13 characters, the length of the literal. A 20-character value keeps
            // its first 13, while a 5-character value is kept whole and can never equal the
            // literal.
            this.MODeviceName = me_DeviceName.Substring(0, System.Math.Min(me_DeviceName.Length, "SELSALIO-E900".Length));
            // Without this key in the query string, no mode is set, no key list is built and no
            // grid is removed for the mode.
            if (base.NavigationContext.QueryString.ContainsKey("KeyTestMode"))
            {
                this.KeyTestMode = base.NavigationContext.QueryString["KeyTestMode"];
            }
        }
        private void PhoneApplicationPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Matches on platform code rather than Key, because many entries carry Key.None. More
            // than one entry with the same code would all be highlighted.
            IEnumerable<KeyItem_2> lr_KeysTextBlock = from x in this.KeyItems
                                                      where x.LG_PlatformKeyCode == e.PlatformKeyCode
                                                      select x;
            if (lr_KeysTextBlock.Any())
            {
                foreach (KeyItem_2 xx in lr_KeysTextBlock)
                {
                    // Red marks a key as currently held. The block's Child is cast to TextBlock,
                    // so each block is expected to hold a TextBlock for its text to turn white.
                    xx.LG_KeyBlock.Background = new SolidColorBrush(Colors.Red);
                    (xx.LG_KeyBlock.Child as TextBlock).Foreground = new SolidColorBrush(Colors.White);
                }
            }
        }
        /// <summary>
        /// A release marks the key green and checked. Pressing the same key again changes nothing
        /// in the count, because LG_Checked only ever goes from false to true here.
        /// </summary>
        private void PhoneApplicationPage_KeyUp(object sender, KeyEventArgs e)
        {
            IEnumerable<KeyItem_2> lr_KeysTextBlock = from x in this.KeyItems
                                                      where x.LG_PlatformKeyCode == e.PlatformKeyCode
                                                      select x;
            if (lr_KeysTextBlock.Any())
            {
                foreach (KeyItem_2 xx in lr_KeysTextBlock)
                {
                    // The text colour set on KeyDown is left as it is, so a tested key shows white
                    // text on green.
                    xx.LG_KeyBlock.Background = new SolidColorBrush(Colors.Green);
                    xx.LG_Checked = true;
                }
                // The completion check runs only when the released key was in the list. For
                // example, in folder mode the third distinct release among the three entries finds
                // no unchecked item and leaves the page; unlisted keys never trigger the check.
                if (!(from x in this.KeyItems
                      where x.LG_Checked == false
                      select x).Any())
                {
                    // Leaving the page runs OnNavigatingFrom, which sets b_AllKey back to false.
                    this.NavigationService.GoBack();
                }
            }
        }

    }
}
