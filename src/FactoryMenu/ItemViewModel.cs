/*
 * Bindable menu-list entry. Each setter stores the new value and raises PropertyChanged only when
 * the value differs, so the list redraws only on real changes.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace FactoryMenu
{
    /// <summary>
    /// One entry of a menu list: its name, its number and whether it shows and is enabled.
    /// </summary>
    public class ItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// MenuPage opens an item only when its LabelOpacity equals this value exactly; any other
        /// value makes the entry disabled. New items copy this value when they are created, so
        /// changing it later affects only items made afterwards.
        /// </summary>
        public static double dbEnabledOpacity = 1.0;

        private string _labelName;
        public string LabelName
        {
            get { return _labelName; }
            set
            {
                if (value != _labelName)
                {
                    _labelName = value;
                    NotifyPropertyChanged("LabelName");
                }
            }
        }

        /// <summary>
        /// Stays null until a page or view model numbers the item, for example "3.".
        /// </summary>
        private string _labelCount;
        public string LabelCount
        {
            get { return _labelCount; }
            set
            {
                if (value != _labelCount)
                {
                    _labelCount = value;
                    NotifyPropertyChanged("LabelCount");
                }
            }
        }

        /// <summary>
        /// Starts Visible; MenuPage's numbering counts only Visible items.
        /// </summary>
        private Visibility _labelVisibility = Visibility.Visible;
        public Visibility LabelVisibility
        {
            get { return _labelVisibility; }
            set
            {
                if (value != _labelVisibility)
                {
                    _labelVisibility = value;
                    NotifyPropertyChanged("LabelVisibility");
                }
            }
        }

        private double _labelOpacity = dbEnabledOpacity;
        public double LabelOpacity
        {
            get { return _labelOpacity; }
            set
            {
                if (value != _labelOpacity)
                {
                    _labelOpacity = value;
                    NotifyPropertyChanged("LabelOpacity");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
