// Stand-in for the phone's native Wp7Com_Backlight.dll (IWp7Com_Backlight): the LCD backlight's
// level and the ambient light control, kept in the phone's state (backlight.level,
// backlight.drv, backlight.alc).
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CWp7Com_BacklightClass : IWp7Com_Backlight
    {
        public void BacklightLevelCtl(int nlevel, out int errorno)
        {
            Phone.Log("Backlight.BacklightLevelCtl(" + nlevel + ")");
            Phone.Set("backlight.level", nlevel);
            errorno = 0;
        }

        public void BacklightLevelDrv(int nlevel, out int errorno)
        {
            Phone.Log("Backlight.BacklightLevelDrv(" + nlevel + ")");
            Phone.Set("backlight.drv", nlevel);
            errorno = 0;
        }

        public void ALCControl(int inBuf, out int errorno)
        {
            Phone.Log("Backlight.ALCControl(" + inBuf + ")");
            Phone.Set("backlight.alc", inBuf);
            errorno = 0;
        }
    }
}
