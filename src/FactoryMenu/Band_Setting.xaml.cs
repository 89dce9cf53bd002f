/*
 * Lists the bands and hands the index of a tapped, enabled row to UtilTestCVB.SetBandSetting. On
 * arrival it takes its title and heading from the query string, binds the band view model once and
 * numbers the visible rows. The selection is cleared after every pick and on leaving, so the same
 * band can be chosen again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class Band_Setting : PhoneApplicationPage
    {
        UtilTestCVB m_UtilTestCVB = UtilTestCVB.Default;

        public Band_Setting()
        {
            InitializeComponent();
        }

        // Select Index None
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Clearing here lets the same row raise SelectionChanged again when it is tapped after
            // coming back.
            this.MainListBox.SelectedIndex = -1;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pageName = "";
            string strItemPosition = "";

            if (NavigationContext.QueryString.TryGetValue("pageName", out pageName))
            {
                ApplicationTitle.Text = pageName;
            }
            // Retrieve the selectedItem param from query string
            if (NavigationContext.QueryString.TryGetValue("selectedItem", out strItemPosition))
            {
                // selectedItem is a row index that picks the heading from the modem setting list,
                // so it must be a valid row there; int.Parse throws on text that is not a number.
                int itemPositon = int.Parse(strItemPosition);
                ListTitle.Text = App._Modem_Setting_ViewModel.Items[itemPositon].LabelName;
            }


            // Set the data context of the listbox control to the sample data
            if (DataContext == null)
            {
                // Bound only on the first visit, so a revisit keeps the existing data context.
                DataContext = App._Band_Setting_ViewModel;
            }

            #region AUTO NUMBER LISTING
            // Only visible rows raise the counter, but every row gets a label; visible, hidden,
            // visible give "1.", "1.", "2.".
            int itemCount = 0;
            foreach (ItemViewModel item in MainListBox.Items)
            {
                if (item.LabelVisibility == Visibility.Visible)
                {
                    itemCount++;
                }
                item.LabelCount = itemCount.ToString() + ".";
            }
            #endregion
        }



        /// <summary>
        /// The values are list row positions, and SetBandSetting receives the index that matches
        /// them, so their order must follow the rows of the band list.
        /// </summary>
        enum StateMenuList
        {
            Automatic,                  // 0
            WCDMA_Only,                 // 1
            GSM_Only,                   // 2
            WCDMA_850,                  // 3
            WCDMA_1900,                 // 4
            WCDMA_2100,                 // 5
            GSM_850,                    // 6
            GSM_900,                    // 7
            GSM_1800,                   // 8
            GSM_1900,                   // 9
            WCDMA_900                    // 10
        }

        private void MainListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool navResult = false;

            // Setting SelectedIndex to -1 further down re-enters this handler, which stops here.
            if (this.MainListBox.SelectedIndex == -1)
                return;

            int nMainStateMenu = this.MainListBox.SelectedIndex;
            // Panel Enable
            if (((ItemViewModel)this.MainListBox.SelectedItem).LabelOpacity == ItemViewModel.dbEnabledOpacity)
            {
                // Reached only for rows whose opacity equals dbEnabledOpacity; an index outside 0
                // to 10 matches no case and sets nothing.
                switch (nMainStateMenu)
                {
                    case (int)StateMenuList.Automatic:
                    case (int)StateMenuList.WCDMA_Only:
                    case (int)StateMenuList.GSM_Only:
                    case (int)StateMenuList.WCDMA_850:
                    case (int)StateMenuList.WCDMA_1900:
                    case (int)StateMenuList.WCDMA_2100:
                    case (int)StateMenuList.GSM_850:
                    case (int)StateMenuList.GSM_900:
                    case (int)StateMenuList.GSM_1800:
                    case (int)StateMenuList.GSM_1900:
                    case (int)StateMenuList.WCDMA_900:
                        m_UtilTestCVB.SetBandSetting(nMainStateMenu);
                        break;
                }
            }
            else
            {
                this.MainListBox.SelectedIndex = -1;
            }

            // navResult is never set on this page, so the selection is always cleared after a
            // pick.
            if (!navResult)
            {
                this.MainListBox.SelectedIndex = -1;
            }
        }
    }
}
