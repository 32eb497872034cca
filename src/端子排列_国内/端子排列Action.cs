/*
 * When run, this EPLAN action opens the frm_Terminals window modally and reports success.
 */
using System.Windows.Forms;
using Eplan.EplApi;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Collections;
using Eplan.EplApi.Gui;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.HEServices;
using Eplan.EplApi.DataModel.Functions;
using Eplan.EplApi.DataModel.Hardware;
using Eplan.EplApi.DataModel.Structures;


namespace Eplan.EplAddin.Addin1.端子排列_国内
{
    public class 端子排列Action : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            frm_Terminals a = new frm_Terminals();

            // ShowDialog blocks until the window closes, so Execute returns only after the user
            // finishes; the dialog result is discarded.
            a.ShowDialog();

            // Returns true whatever happened inside the form.
            return true;
        }

        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            // Callers invoke the action by this registered name.
            Name = "端子排列_国内";
            Ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
            
        }
    }

}
