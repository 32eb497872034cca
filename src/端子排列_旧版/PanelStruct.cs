/*
 * Holds five text values describing a panel, as a value type with one property and four public
 * fields.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Functions;
using Eplan.EplApi.DataModel.Graphics;


namespace Eplan.EplAddin.Addin1
{
    namespace 端子排列_旧版
    {




        public struct PanelStruct
        {
          
            /// <summary>
            /// Only this member is a property; each struct copy carries its own values.
            /// </summary>
            public string Description { get; set; }//描述
            public string Userdefined;//厂方标识
            public string Functionalassignment;//功能指派confirm
            public string Location; //位置标识
            public string Plant;//工厂组合

        }
        
    }

}
