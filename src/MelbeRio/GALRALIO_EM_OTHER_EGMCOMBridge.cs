/*
 * Registers SysInfoComDLL.dll with the COM bridge, then creates its system-info object and exposes
 * it through cominterface for callers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.InteropServices;
using HybridApp;

namespace MelbeRio
{
    public class GALRALIO_EM_OTHER_EGMCOMBridge
    {
        public GALRALIO_EM_OTHER_EGMCOMBridge()
        {
            string strDll = "SysInfoComDLL.dll";
            Guid guid = new Guid("853D4FCF-CC34-4c04-8C87-70EFDDA2D38E");
            ComBridge.RegisterComDll(strDll, guid);
            cominterface = (ILGEComSysteminfo)new CLGEComSysteminfoComObject();
        }

        public ILGEComSysteminfo cominterface { get; set; }
    }
}
