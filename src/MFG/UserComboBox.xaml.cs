/*
 * Implements a two-item ON/OFF picker. Tapping the SelectedItem button while closed plays story1
 * to open the list of TextBlocks in AnimateCanvas, and tapping it while open plays story2 and
 * restores the last committed index. Tapping an item while open closes the list and commits that
 * item. SelectedIndex is a dependency property clamped to -1..Count-1. Its change callback updates
 * the button text, highlights the matching TextBlock and raises SelectedIndexChanged, using
 * _oldIndex as the previous value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MFG
{
    public partial class UserComboBox : UserControl
    {
        /// <summary>
        /// Arguments carry the previous and the new index.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<int> SelectedIndexChanged;

        //  아이템 종류 리스트 입니다.
        //  각각의 케이스를 개별적으로 자유롭게 추가 가능합니다.
        private List<String> itemsName = new List<string> { "ON", "OFF" };
        
        /// <summary>
        /// True while the list is closed, false while it is open.
        /// </summary>
        private bool _seletedState = true;
        /// <summary>
        /// Last committed index, reported as the old value and restored when the list closes
        /// without a choice.
        /// </summary>
        private int _oldIndex = -1;

        //  선택된 인덱스 값.. 설정에 따라 자동으로 아이템을 보여줌.
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            // Clamps out-of-range values, so 5 becomes 1 and -3 becomes -1.
            set { SetValue(SelectedIndexProperty, Math.Max(-1, Math.Min(itemsName.Count - 1, value))); }
        }


        /// <summary>
        /// The callback runs only when the stored value actually changes, starting from the default
        /// of -1.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex", typeof(int), typeof(UserComboBox), 
            new PropertyMetadata(-1, new PropertyChangedCallback(SelectedChanged))
            );
        
        // (핵심) 인덱스가 변경되었을 시 
        private static void SelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UserComboBox obj = d as UserComboBox;
            if (obj != null )
            {
                // An index of -1 leaves the button empty.
                obj.SelectedItem.Content = obj.SelectedIndex < 0 ? null : obj.itemsName[obj.SelectedIndex];

                //  출력되는 컨트롤 벨류를 바꿔주는 코드입니다.
                for (int i = 0; i < obj.AnimateCanvas.Children.Count; i++)
                {
                    // Child order matches itemsName because the constructor adds the TextBlocks in
                    // list order; the selected one turns blue.
                    if (i == obj.SelectedIndex)
                    {   //  현재 선택되어 있는 아이템 하이라이팅
                        (obj.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Color.FromArgb(255, 30, 144, 255));
                    }
                    else
                    {
                        (obj.AnimateCanvas.Children[i] as TextBlock).Foreground = new SolidColorBrush(Colors.Black);
                    }
                }

                obj.UpdateLayout();
                if (obj.SelectedIndexChanged != null)
                    obj.SelectedIndexChanged(obj, new RoutedPropertyChangedEventArgs<int>(obj._oldIndex, obj.SelectedIndex));
                // Updated after the event is raised, so handlers receive the previous index as the
                // old value.
                obj._oldIndex = obj.SelectedIndex;
            }
        }

        //  메인 액셔니 코드 셋 입니다.
        public UserComboBox()
        {
            InitializeComponent();
            
            _oldIndex = SelectedIndex;


            for( int i = 0 ; i < itemsName.Count; ++i)
            {
                 //아이템의 갯수만큼 TextBlock에 아이템들을 표시
                 TextBlock tb = new TextBlock();
                    
                 tb.Name = "item" + i.ToString();     
                 tb.Text = itemsName[i];
                 // Items are stacked 50 apart, so the second item starts at top 50.
                 tb.Margin = new Thickness(0, 50 * i, 0, 0);

                 tb.Width = 440;
                 tb.Height = 50;
                 tb.VerticalAlignment = VerticalAlignment.Center;
                                 
                 tb.FontSize = 22.5;
                 tb.FontFamily = new FontFamily("Segoe WP Bold");
                    
                 tb.Padding = new Thickness(10);
                 tb.RenderTransformOrigin = new Point(0.5, 0.5);
                    
                 // Each item gets its own group of identity transforms.
                 TransformGroup MyTransformGroup = new TransformGroup();
                 MyTransformGroup.Children.Add(new ScaleTransform());
                 MyTransformGroup.Children.Add(new SkewTransform());
                 MyTransformGroup.Children.Add(new RotateTransform());
                 MyTransformGroup.Children.Add(new TranslateTransform());
                 tb.RenderTransform = MyTransformGroup;
                    
                 tb.MouseLeftButtonDown += new MouseButtonEventHandler(item_MouseLeftButtonDown);
                 
                 AnimateCanvas.Children.Add(tb);
            }
        }

        void item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Finds the item by its text, so duplicate names resolve to the first match, and a
            // miss gives Count, which the setter clamps to the last index.
            int index = 0;
            foreach (string name in itemsName)
            {
                if (name == (sender as TextBlock).Text)
                {
                    break;
                }
                index++;
            }

            // Item taps act only while the list is open.
            if (!_seletedState)
            {
                story2.Begin();
                // Tapping the already committed item only closes the list.
                if (_oldIndex != index)
                {
                    SelectedIndex = index;
                }
                _seletedState = true;
            }
        }
        // 리스트를 터치 했을 때 팝업되는 핵심 이벤트 헨들러 코드
        private void SelectedItem_Click(object sender, RoutedEventArgs e)
        {
            if (_seletedState)  //펼치기
            {
                StaticCanvas.Opacity = 0;
                story1.Begin();
                _seletedState = false;
            }
            else                //닫기
            {
                story2.Begin();
                // Closing without a choice puts back the last committed index.
                SelectedIndex = _oldIndex;
                _seletedState = true;
            }
        }
    }
}
