/*
 * Picker page driven by the shared ListItems instance: the constructor shows the string set,
 * preselected item and title the caller stored there, and the button writes the chosen index back
 * and returns, so the caller reads it on its next load.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace ObdaNia
{
    public partial class ListItemsPage : PhoneApplicationPage
    {
        ListItems listItems;
        int nLoadFlag = 0;


        public ListItemsPage()
        {
            InitializeComponent();

            listItems = ListItems.GetInstance();            // GET Instance

            int nSum = listItems.GetSelectString().Count();
            string[] str = listItems.GetSelectString();                     // Get string
            listBox1.FontSize = 60;                                         // Font size

            // Fill strings to display
            for (int i = 0; i < nSum;i++ )
            {
                listBox1.Items.Add(str[i]);
            }
            // Selected item
            listBox1.SelectedIndex = listItems.GetSelectItem();
            ApplicationTitle.Text = listItems.GetTitle();
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            nLoadFlag = 1;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected the index written back is -1.
            listItems.SetSelectItem(listBox1.SelectedIndex);

            NavigationService.GoBack();
        }
    }
}
