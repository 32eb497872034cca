// Stand-in for EPLAN's built-in action GfDialogManagerDoModal (the properties dialog of the
// selected object), the base action that an add-in action of that name overrides. EPLAN would let
// the user edit the properties; the stand-in only says that it was opened and changes nothing.
using System;
using Eplan.EplApi.ApplicationFramework;

namespace Eplan.EplApi.HEServices
{
    internal class PropertyDialogAction : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            Console.WriteLine("GfDialogManagerDoModal: 属性对话框 (stand-in: nothing changed)");
            return true;
        }

        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "GfDialogManagerDoModal";
            Ordinal = 10;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties) { }
    }
}
