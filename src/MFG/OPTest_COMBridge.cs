using System;
using FactoryMenu;

namespace MFG
{
    /// <summary>
    /// The provisioning XML (IMfgTest of the MfgTest COM DLL) for the OP Test page: the same
    /// bridge as the Other Setting pages'.
    /// </summary>
    internal static class OPTest_COMBridge
    {
        public static IMfgTest MfgTestInterface { get { return MelbeRio.GALRALIO_EM_OTHER_COMBridge.MfgTestInterface; } }

        public static void Initialize()
        {
            MelbeRio.GALRALIO_EM_OTHER_COMBridge.Initialize();
        }
    }
}
