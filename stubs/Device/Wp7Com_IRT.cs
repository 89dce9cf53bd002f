// Stand-in for the phone's native Wp7Com_IRT.dll (IIRT): the modem's IRT state, kept in the phone's
// state ("irt.state"); while "irt.error" is set the modem refuses and that is the reply, else "OK".
using System;
using System.Text;
using PhoneState;

namespace FactoryMenu
{
    internal class CCOM_IRTComObject : IIRT
    {
        private static readonly string[] States = { "STOP", "START", "INIT", "DEINIT", "FTM", "ONLINE" };

        public void SetTestIRTState(int IRTInput, StringBuilder IRTDataBuf)
        {
            string state = IRTInput >= 0 && IRTInput < States.Length ? States[IRTInput] : IRTInput.ToString();
            Phone.Log("IRT.SetTestIRTState(" + state + ")");
            string error = Phone.Get("irt.error");
            if (error == null)
                Phone.Set("irt.state", state);
            IRTDataBuf.Append(error ?? "OK");
        }
    }
}
