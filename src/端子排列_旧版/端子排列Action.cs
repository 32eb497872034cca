using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;

namespace Eplan.EplAddin.Addin1.端子排列_旧版
{
    /// <summary>
    /// 端子排列Action类
    /// </summary>
    public class 端子排列Action : Eplan.EplApi.ApplicationFramework.IEplAction
    {
        /// <summary>
        /// 重载Execute方法
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public bool Execute(ActionCallingContext ctx)
        {
            // Modal: the action returns only after the form is closed, and always reports success.
            frm_Terminals frm = new frm_Terminals();
            frm.ShowDialog();
            return true;
        }

        /// <summary>
        /// 重载OnRegister方法
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Ordinal"></param>
        /// <returns></returns>
        public bool OnRegister(ref string Name, ref int Ordinal)
        {                       //标题
            // This is the action name used to call it; Ordinal sets its registration order.
            Name = "端子排列_旧版";
            Ordinal = 20   ;//位置
            return true;
        }

        /// <summary>
        /// GetActionProperties方法
        /// </summary>
        /// <param name="actionProperties"></param>
        public void GetActionProperties(ref EplApi.ApplicationFramework.ActionProperties actionProperties)
        {
        }
    }
}
