/*
 * Moves each selected 3D placement one level up its hierarchy by making its grandparent its new
 * parent, while leaving it at the same world position. Items in the selection that are not 3D
 * placements are ignored. All moves share one undo step, and the action registers as "UpLevel".
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.E3D;
using Eplan.EplApi.HEServices;
namespace Eplan.EplAddin.Addin1.ProPanel
{
    public class UpLevel : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            SelectionSet SS = new SelectionSet();

            IEnumerable<Placement3D> pISel = from item in SS.Selection
                                             where item is Placement3D
                                             select item as Placement3D;


            using (UndoStep UM = new UndoManager().CreateUndoStep())
            {
                //获取运动前的世界坐标
                foreach (Placement3D v in pISel)
                {
                    // The world transform is read before the parent changes so it can be written
                    // back afterwards, keeping the object where it was in space.
                    Matrix3D AbPlacementWorld = v.AbsoluteTransformation;
                    // The object, its old parent, the top-level parent and the installation space
                    // are all locked before any of them is changed.
                    v.LockObject();
                    v.Parent.LockObject();
                    v.TopLevelParent.LockObject();
                    v.InstallationSpace.LockObject();

                    v.Parent = v.Parent.Parent;

                    // Reassigning the saved absolute transform after reparenting keeps the world
                    // position unchanged under the new parent.
                    v.AbsoluteTransformation = AbPlacementWorld;
                }
            }
            // Returns true even when the selection holds no 3D placement.
            return true;
        }
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "UpLevel";
            Ordinal = 20;
            return true;
        }
        public void GetActionProperties(ref ActionProperties actionProperties) {}
    }
}
