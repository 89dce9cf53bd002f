#pragma warning disable 1591

namespace FactoryMenu {
    
    
    /// <summary>
    /// Automatic_Folder_Tester
    /// </summary>
    public partial class Automatic_Folder_Tester : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutAuto;
        
        internal System.Windows.Controls.Grid ContentGrid;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/MFG;component/FactoryMenu/7.Folder%20Tester/Automatic_Folder_Tester.xaml", System.UriKind.Relative));
            this.LayoutAuto = ((System.Windows.Controls.Grid)(this.FindName("LayoutAuto")));
            this.ContentGrid = ((System.Windows.Controls.Grid)(this.FindName("ContentGrid")));
        }
    }
}

#pragma warning restore 1591
