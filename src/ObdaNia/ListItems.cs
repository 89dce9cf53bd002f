/*
 * Holds, for the whole app, the option lists of the GPS settings and the state of one pick: the
 * list number, the item and a title. The setters and getters only store and return these values,
 * so a caller must set the list number before either GetSelectString reads it.
 */
using System;

namespace ObdaNia
{
    /// <summary>
    /// The lists the GPS settings pick from (ListItemsPage), and the list, item and title of the pick in progress.
    /// </summary>
    public class ListItems
    {
        private static ListItems _instance;

        /// <summary>
        /// Twelve slots, filled only at 0, 1 and 6 to 11; slots 2 to 5 stay null.
        /// </summary>
        private string[][] selectStrings = new string[12][];
        private int nSelectStrings;
        private int nSelectItem;
        private string strTitle;

        public static ListItems GetInstance()
        {
            if (_instance == null)
                _instance = new ListItems();

            return _instance;
        }

        private ListItems()
        {
            // QCT1
            selectStrings[0] = new string[] { "Warm", "Cold", "HotStandby", "L2", "Optimistic warm", "PDR" };   // Aiding Data: cold start type
            selectStrings[1] = new string[] { "Disable", "Enable" };                                            // Auto Answer
            selectStrings[9] = new string[] { "0 sec", "1 sec", "2 sec", "5 sec", "10 sec", "20 sec", "30 sec", "60 sec" };   // Interval: hint value
            // Index 2, Standalone, stands for fix mode 3.
            selectStrings[10] = new string[] { "MS Assisted", "MS Based", "Standalone" };                       // Operation Mode: GPS_FIX_MODE - 1
            selectStrings[11] = new string[] { "On", "Off" };                                                   // Intermediate Data: no fix data

            // QCT3
            selectStrings[6] = new string[] { "Normal Test", "Air Test" };                                      // Test Type - 1
            selectStrings[7] = new string[] { "SMS Only", "SMS With Call", "Call Only" };                       // GPS_AIRTEST_E_TYPE - 1
            selectStrings[8] = new string[] { "Dwell", "1SV", "Dwell Continuous", "1SV Continuous", "Q" };      // GPS_AIRTEST_SEARCH_E_TYPE
        }

        public void SetSelectStrings(int nStrings)
        {
            // Not checked against the array; a bad number shows only on a read.
            nSelectStrings = nStrings;
        }

        public int GetSelectStringsNum()
        {
            return nSelectStrings;
        }

        public string[] GetSelectString()
        {
            // Null for slots 2 to 5; a number outside 0 to 11 throws IndexOutOfRangeException.
            return selectStrings[nSelectStrings];
        }

        public string GetSelectString(int nItem)
        {
            // Slots 2 to 5 throw NullReferenceException here; nItem must lie inside the chosen
            // list.
            return selectStrings[nSelectStrings][nItem];
        }

        public void SetSelectItem(int nItem)
        {
            nSelectItem = nItem;
        }

        public int GetSelectItem()
        {
            return nSelectItem;
        }

        public void SetTitle(string str)
        {
            strTitle = str;
        }

        public string GetTitle()
        {
            return strTitle;
        }
    }
}
