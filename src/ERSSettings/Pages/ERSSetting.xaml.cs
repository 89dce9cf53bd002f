/*
 * Shows and changes whether ERS is enabled. On load it reads the stored settings through
 * ERSLibrary, decodes them into the ERSSettingsClass singleton, applies the enabled flag to the
 * library and highlights the matching choice. Each button then updates the library and the
 * singleton, saves, and moves the highlight.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using ERSSettings.Library;

namespace ERSSettings.Pages
{
    public partial class ERSSetting : PhoneApplicationPage
    {
        /// <summary>
        /// Set only at the end of ERSSetting_Loaded, so button clicks are ignored until the
        /// settings are loaded and applied.
        /// </summary>
        private bool isLoaded;

        public ERSSetting()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ERSSetting_Loaded);
        }

        private void ERSSetting_Loaded(object sender, RoutedEventArgs e)
        {
            int loadSettingsResult = ERSLibrary.Instance.LoadSettings();
            // A result of -1 is decoded with 5 and saved at once, so the next load finds stored
            // settings; any other result goes straight to DecodeAllSettings.
            if (loadSettingsResult == -1)
            {
                ERSSettingsClass.Instance.DecodeAllSettings(5);
                ERSSettingsClass.Instance.SaveAllSettings();
            }
            else
                ERSSettingsClass.Instance.DecodeAllSettings(loadSettingsResult);

            ERSLibrary.Instance.EnableErs(ERSSettingsClass.Instance.IsERSEnabled == null ? false : (bool)ERSSettingsClass.Instance.IsERSEnabled);

            // A null flag counts as disabled: null or false selects item 1, and true selects item
            // 0.
            this.SelectItem(ERSSettingsClass.Instance.IsERSEnabled == null ? 1 : ((bool)ERSSettingsClass.Instance.IsERSEnabled ? 0 : 1));
            this.isLoaded = true;
        }

        private void SelectItem(int index)
        {
            this.SelectedRectangle.Opacity = 0;
            // Items are 72 pixels apart below a 12-pixel top: index 0 puts the rectangle at 12,
            // and index 1 puts it at 84.
            this.SelectedRectangle.Margin = new Thickness(12, 12 + 72 * index, 12, 12);
            this.ShowSelection.Begin();
        }

        private void EnableButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.isLoaded)
            {
                ERSLibrary.Instance.EnableErs(true);
                ERSSettingsClass.Instance.IsERSEnabled = true;
                ERSSettingsClass.Instance.SaveAllSettings();
                this.SelectItem(0);
            }
        }

        private void DisableButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.isLoaded)
            {
                ERSLibrary.Instance.EnableErs(false);
                ERSSettingsClass.Instance.IsERSEnabled = false;
                ERSSettingsClass.Instance.SaveAllSettings();
                this.SelectItem(1);
            }
        }
    }
}
