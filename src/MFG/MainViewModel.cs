using System;
using FactoryMenu;

namespace MFG
{
    /// <summary>
    /// The MFG main page's list (App.ViewModel).
    /// </summary>
    public class MainViewModel : MenuViewModel
    {
        public MainViewModel() : base("Factory Menu", "OP Test", "System Info") { }
    }
}
