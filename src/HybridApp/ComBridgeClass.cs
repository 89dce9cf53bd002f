/*
 * Registers a native system-information COM library through ComBridge, creates its COM object and
 * exposes it as ILGEComSysteminfo through cominterface.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.InteropServices;

namespace HybridApp
{
    public class ComBridgeClass
    {
        public ILGEComSysteminfo cominterface { get; set; }

        public ComBridgeClass()
        {
            ComBridge.RegisterComDll("SysInfoComDLL.dll", new Guid("853D4FCF-CC34-4c04-8C87-70EFDDA2D38E"));
            this.cominterface = (ILGEComSysteminfo)new CLGEComSysteminfoComObject();
        }
    }
}
