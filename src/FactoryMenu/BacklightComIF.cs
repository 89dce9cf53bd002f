using System;
using System.Runtime.InteropServices;
using Microsoft.Phone.InteropServices;
using System.Windows;

namespace FactoryMenu
{
    public class BacklightComIF
    {
        // The driver levels of BacklightLevelDrv: the dimmest (off) and the full one
        public enum BACKLIGHT_LEVEL
        {
            Default1percent = 1,
            Current = 19,
        }

        private static BacklightComIF _default;

        private IWp7Com_Backlight ComDllBacklight;

        /// <summary>
        /// Created on first use. The constructor swallows every failure, so an instance always
        /// comes back, though ComDllBacklight may be null.
        /// </summary>
        public static BacklightComIF Default
        {
            get
            {
                if (_default == null)
                    _default = new BacklightComIF();

                return _default;
            }
        }

        /// <summary>
        /// The DLL is registered before the class is created. If registration returns nonzero or
        /// throws, no class is created and ComDllBacklight stays null.
        /// </summary>
        private BacklightComIF()
        {
            try
            {
                string packageID = "cdd00ff3-4483-44b8-bef1-e434c932b1a9";
                string dllFileName = "Wp7Com_Backlight.dll";
                string registerGUID = "C803735A-6CE0-457E-906F-B8CECC6FF28B";

                uint ret = ComBridge.RegisterComDll(dllFileName, new Guid(registerGUID));
                if (ret != 0)
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                var ComClassBacklight = new CWp7Com_BacklightClass();

                ComDllBacklight = (IWp7Com_Backlight)ComClassBacklight;
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Returns 0 on success, the HRESULT on a COMException, and -1 on any other failure,
        /// including a null ComDllBacklight.
        /// </summary>
        public int BacklightLevelCtl(int level)
        {
            int outBuf = 0;
            try
            {
                ComDllBacklight.BacklightLevelCtl(level, out outBuf);
            }
            catch (COMException i)
            {
                return i.ErrorCode;
            }
            catch (Exception)   // no driver (interface missing): the change failed
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// On success this returns the driver's output value, not 0. Failures return the HRESULT or
        /// -1, as in BacklightLevelCtl.
        /// </summary>
        public int BacklightLevelDrv(int level)
        {
            int outBuf = 0;
            try
            {
                ComDllBacklight.BacklightLevelDrv(level, out outBuf);
            }
            catch (COMException i)
            {
                return i.ErrorCode;
            }
            catch (Exception)   // no driver (interface missing): the change failed
            {
                return -1;
            }
            return outBuf;
        }

        /// <summary>
        /// Follows the same return rules as BacklightLevelDrv.
        /// </summary>
        public int ALCControl(int inBuf)
        {
            int outBuf = 0;
            try
            {
                ComDllBacklight.ALCControl(inBuf, out outBuf);
            }
            catch (COMException i)
            {
                return i.ErrorCode;
            }
            catch (Exception)   // no driver (interface missing): the change failed
            {
                return -1;
            }
            return outBuf;
        }
    }

    /// <summary>
    /// The ambient light control as ALCControl takes it: OPEN gives the backlight back to the
    /// ALC, as the backlight pages do when they leave
    /// </summary>
    public enum AmbientLightControlMode
    {
        OPEN = 1,
    }
}
