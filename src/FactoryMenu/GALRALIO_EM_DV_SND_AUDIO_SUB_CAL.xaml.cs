/*
 * Edits the audio sub-system calibration for one of seven device-type tables through
 * SoundComm.GetSubSystemCAL and SetSubSystemCAL. Three UserComboBox controls built in code pick
 * the table, the input level and the boost level. Tables 0, 1, 4 and 6 use the boost setting, and
 * tables 2, 3 and 5 use the input setting; the unused combo has its button disabled and is shown
 * at index 0. The output value appears in the text box 57 lower than the value exchanged with the
 * device, and btnSet adds the 57 back. Every table change and every set re-reads the table through
 * GetData, so the screen reflects what the device returns.
 */
#pragma warning disable 1591

namespace FactoryMenu
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;
    using System.Collections.Generic;
    using System.Windows.Controls.Primitives;

    public partial class GALRALIO_EM_DV_SND_AUDIO_SUB_CAL : PhoneApplicationPage
    {
        # region Private Members
        SoundComm cSoundComm;
        /// <summary>
        /// The selected index of this combo is also the table number passed to SoundComm.
        /// </summary>
        private UserComboBox cbDeviceType;
        private UserComboBox cbInput;
        private UserComboBox cbBoost;
        #endregion

        public GALRALIO_EM_DV_SND_AUDIO_SUB_CAL()
        {
            this.cSoundComm = SoundComm.Default;

            InitializeComponent();

            // The boost and input combos are built before the device-type combo because its
            // selection handler and GetData set and read both of them.
            this.Create_UserCB_Boost();
            this.Create_UserCB_Input();
            this.Create_UserCB_DeviceType();

            // Starts on table 0, which uses boost, so the enable states below match what
            // cbUser_SelectedIndexChanged sets for that table.
            this.cbDeviceType.SelectedIndex = 0;

            this.cbInput.IsEnabledBtn = false;
            this.cbBoost.IsEnabledBtn = true;

            // Loads table 0 explicitly so that the fields are filled when the page opens.
            GetData();
        }

        private void Create_UserCB_DeviceType()
        {
            StackPanel stp = new StackPanel();

            // 생성 Combobox의 리스트
            List<string> Mylist = new List<string>() { "Speaekr_Voice"
                                                     , "Speaekr_Media"
                                                     , "Headset_Voice"
                                                     , "Headset_Media"
                                                     , "Speaker_Headset_Speaker"
                                                     , "Speaker_Headset_Headset"
                                                     , "Speaker_Ring"
            };

            // 콤보 박스를 VS 툴박스에서 끌어다 쓰는 컨트롤이 아니고, 리스트를 받아서 해당 콤보 박스를 만드는게 이 메서드의 역할
            this.cbDeviceType = new UserComboBox(Mylist,     // 평소에 List를 이런식으로 생성한다.
                                                 stp,    // 입력받은 리스트에 해당하는 UserComboBox를 stp(새로 생성된 스택 페널)에 담는다. 
                                                 8,      // 입력 받은 리스트에 해당하는 UserComboBox에서 보고 싶은 아이템 개수.
                                                 300,    // 콤보 박스 odth
                                                 false   // 버튼 사용안함
                                                 );

            // 생성된 UserCombobox에 이벤트 리스너 달아줌
            this.cbDeviceType.SelectedIndexChanged += cbUser_SelectedIndexChanged;

            // The left margin of 170 lines the combos up; the top margins of 60, 170 and 280 stack
            // the three panels 110 apart inside SubGrid.
            stp.Margin = new Thickness(170, 60, 30, 0);
            stp.HorizontalAlignment = HorizontalAlignment.Left;
            stp.VerticalAlignment = VerticalAlignment.Top;

            // 새로 생성된 UserCombobox들을 페널 스택에 담아줌
            stp.Children.Add(this.cbDeviceType);

            // 현재의 SubGird에 페널을 담아줌
            this.SubGrid.Children.Add(stp);
        }

        /// <summary>
        /// An item's position in this list is the value btnSet sends as the input and the index
        /// GetData selects, so reordering the list changes the values written.
        /// </summary>
        private void Create_UserCB_Input()
        {
            StackPanel stp = new StackPanel();

            // 생성 Combobox의 리스트
            List<string> Mylist = new List<string>() { "LM(SP0_HP0)WM(-6)"
                                                     , "LM(SP0_HP1.5)WM(-3)"
                                                     , "LM(SP0_HP3)WM(0)"
                                                     , "LM(SP0_HP6)WM(3.5)"
                                                     , "LM(SP0_HP9)WM(6)"
                                                     , "LM(SP0_HP12)WM(12)"
                                                     , "LM(SP0_HP15)WM(18)"
                                                     , "LM(SP0_HP18)"
                                                     , "LM(SP6_HP0)"
                                                     , "LM(SP6_HP1.5)"
                                                     , "LM(SP6_HP3)"
                                                     , "LM(SP6_HP6)"
                                                     , "LM(SP6_HP9)"
                                                     , "LM(SP6_HP12)"
                                                     , "LM(SP6_HP15)"
                                                     , "LM(SP6_HP18)"
            };


            // 콤보 박스를 VS 툴박스에서 끌어다 쓰는 컨트롤이 아니고, 리스트를 받아서 해당 콤보 박스를 만드는게 이 메서드의 역할
            this.cbInput = new UserComboBox(Mylist,     // 평소에 List를 이런식으로 생성한다.
                                            stp,    // 입력받은 리스트에 해당하는 UserComboBox를 stp(새로 생성된 스택 페널)에 담는다. 
                                            10,      // 입력 받은 리스트에 해당하는 UserComboBox에서 보고 싶은 아이템 개수.
                                            300,    // 콤보 박스 odth
                                            false   // 버튼 사용안함
                                            ); 

            // 생성된 UserCombobox에 이벤트 리스너 달아줌
            this.cbInput.SelectedIndexChanged += cbDummy_SelectedIndexChanged;

            stp.Margin = new Thickness(170, 170, 30, 0);
            stp.HorizontalAlignment = HorizontalAlignment.Left;
            stp.VerticalAlignment = VerticalAlignment.Top;

            // 새로 생성된 UserCombobox들을 페널 스택에 담아줌
            stp.Children.Add(this.cbInput);

            // 현재의 SubGird에 페널을 담아줌
            this.SubGrid.Children.Add(stp);
        }
            

        /// <summary>
        /// An item's position in this list is the value btnSet sends as the boost and the index
        /// GetData selects, so reordering the list changes the values written.
        /// </summary>
        private void Create_UserCB_Boost()
        {
            StackPanel stp = new StackPanel();

            // 생성 Combobox의 리스트
            List<string> Mylist = new List<string>() { "0db"
                                                     , "1.5db"
                                                     , "3db"
                                                     , "4.5db"
                                                     , "6db"
                                                     , "7.5db"
                                                     , "9db"
                                                     , "12db"
            };

            // 콤보 박스를 VS 툴박스에서 끌어다 쓰는 컨트롤이 아니고, 리스트를 받아서 해당 콤보 박스를 만드는게 이 메서드의 역할
            this.cbBoost = new UserComboBox(Mylist,     // 평소에 List를 이런식으로 생성한다.
                                            stp,    // 입력받은 리스트에 해당하는 UserComboBox를 stp(새로 생성된 스택 페널)에 담는다. 
                                            9,      // 입력 받은 리스트에 해당하는 UserComboBox에서 보고 싶은 아이템 개수.
                                            300,    // 콤보 박스 odth
                                            false   // 버튼 사용안함
                                            );

            // 생성된 UserCombobox에 이벤트 리스너 달아줌
            this.cbBoost.SelectedIndexChanged += cbDummy_SelectedIndexChanged;

            stp.Margin = new Thickness(170, 280, 30, 0);
            stp.HorizontalAlignment = HorizontalAlignment.Left;
            stp.VerticalAlignment = VerticalAlignment.Top;

            // 새로 생성된 UserCombobox들을 페널 스택에 담아줌
            stp.Children.Add(this.cbBoost);

            // 현재의 SubGird에 페널을 담아줌
            this.SubGrid.Children.Add(stp);
        }
        /// <summary>
        /// Returns without sending anything; values are written only by btnSet.
        /// </summary>
        private void BTN_GALRALIO_EM_DV_SND_AUDIO_Close(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetData();
        }

        private void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // The table index is passed unchanged, and the setting that the table does not use
            // stays 0, matching GetData, which shows the unused combo at index 0. An index outside
            // 0 to 6 sends both settings as 0.
            int nTable = this.cbDeviceType.SelectedIndex;
            int nInput = 0;
            int nBoost = 0;

            switch (this.cbDeviceType.SelectedIndex)
            {
                case 0:
                case 1:
                case 4:
                case 6:
                    nBoost = this.cbBoost.SelectedIndex;
                    break;
                case 2:
                case 3:
                case 5:
                    nInput = this.cbInput.SelectedIndex;
                    break;
            }
            int nOutput = 0;

            // Text that SoundComm.IsIgnoreChar accepts counts as no entry, and nothing is sent.
            if (cSoundComm.IsIgnoreChar(this.txtOutput.Text))
            {
                MessageBox.Show("Enter to Output", "Error", MessageBoxButton.OK);
                this.txtOutput.Focus();
                return;
            }
            // TryParse also fails on values outside the int range, which gives the same message.
            if (!int.TryParse(this.txtOutput.Text, out nOutput))
            {
                MessageBox.Show("Enter to only number and hyphen(-)", "Error", MessageBoxButton.OK);
                this.txtOutput.Focus();
                return;
            }

            // Example: entering -6 sends 51 and entering 0 sends 57; GetData subtracts 57 again
            // for display.
            nOutput += 57;

            if (cSoundComm.SetSubSystemCAL(nTable, nInput, nBoost, nOutput))
            {
            }
            else
            {
                MessageBox.Show("SetSubSystemCAL() failed", "Error", MessageBoxButton.OK);
            }

            // The table is re-read even after a failed set, so the fields show the device's values
            // rather than what was typed.
            this.GetData();
        }

        private void txtOutput_LostFocus(object sender, RoutedEventArgs e)
        {
            // This check only tests characters when focus leaves the box and sends nothing; text
            // that IsIgnoreChar accepts is left for btnSet to reject.
            if(cSoundComm.IsIgnoreChar(this.txtOutput.Text))
            {
                return;
            }
            else if (!cSoundComm.AreAllValidNumericChars(this.txtOutput.Text))
            {
                MessageBox.Show("Enter to only number and hyphen(-)", "Error", MessageBoxButton.OK);
                this.txtOutput.Focus();
            }
        }

        private void GetData()
        {
            int inputMode = 0;
            int boostMode = 0;
            int value = 0;
            // The ref values start at 0 and are filled by the device; on failure, the combos and
            // text box keep their old contents.
            int nTable = this.cbDeviceType.SelectedIndex;

            if (cSoundComm.GetSubSystemCAL(nTable, ref inputMode, ref boostMode, ref value))
            {
                switch (nTable)
                {
                    case 0:
                    case 1:
                    case 4:
                    case 6:
                        // The returned mode is used directly as the combo index, and the unused
                        // combo is reset to 0.
                        this.cbBoost.SelectedIndex = boostMode;
                        this.cbInput.SelectedIndex = 0;
                        break;
                    case 2:
                    case 3:
                    case 5:
                        this.cbInput.SelectedIndex = inputMode;
                        this.cbBoost.SelectedIndex = 0;
                        break;
                }
                // Example: a returned value of 60 is shown as 3.
                value = value - 57;
                this.txtOutput.Text = value.ToString() ;
            }
            else
            {
                MessageBox.Show("GetSubSystemCAL() failed", "Error", MessageBoxButton.OK);
            }
        }
        private void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables the combo that the selected table uses and disables the other, then reloads
            // so that the shown values belong to the new table.
            switch (this.cbDeviceType.SelectedIndex)
            {
                case 0:
                case 1:
                case 4:
                case 6:
                    this.cbInput.IsEnabledBtn = false;
                    this.cbBoost.IsEnabledBtn = true;
                    break;
                case 2:
                case 3:
                case 5:
                    this.cbInput.IsEnabledBtn = true;
                    this.cbBoost.IsEnabledBtn = false;
                    break;
            }
            GetData();
        }   
        private void cbDummy_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


    }
}

#pragma warning restore 1591
