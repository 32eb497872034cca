/*
 * Registers an EPLAN action named "端子排列_海外" that, when run, opens the frm_Terminals form modally.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.HEServices;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.端子排列_海外
{
    public class 端子排列Action : IEplAction
    {

        public bool Execute(ActionCallingContext ctx)
        {
            frm_Terminals frm = new frm_Terminals();

            // ShowDialog blocks until the form closes, and Execute returns true whatever the user
            // did in it.
            frm.ShowDialog();

            return true;
        }


        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "端子排列_海外";
            Ordinal = 20;

            return true;
        }
        // optional function for registering context menus
        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }
    }
}
