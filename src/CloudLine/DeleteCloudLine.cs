/*
 * Removes every graphical placement whose layer is named "CloudLine" from the pages currently
 * selected and then shows a localized confirmation. If no page is selected, it removes nothing and
 * shows a localized prompt to select pages instead. All removals across all selected pages share a
 * single undo step. The action registers under the name "DeleteCloudLine".
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.E3D;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
namespace Eplan.EplAddin.Addin1.CloudLine
{
    public class DeleteCloudLine : IEplAction

    {

        public bool Execute(ActionCallingContext ctx)

        {
            SelectionSet SS = new SelectionSet(); Page[] pages = SS.GetSelectedPages();
            if (pages.Any())
            {
                // Wrapping the whole loop in one undo step lets a single undo restore every
                // removed placement on every page together.
                using (UndoStep UM = new UndoManager().CreateUndoStep())
                {
        // 获取图纸上的所有图形对象     
                    foreach (Page page in pages) {
                        GraphicalPlacement[] grs = page.AllGraphicalPlacements;
                        // 删除图层名CloudLine的云线 
                        foreach (GraphicalPlacement gr in grs) {
                            // The layer name must equal "CloudLine" exactly, so placements on any
                            // other layer are left in place.
                            if (gr.Layer.Name == "CloudLine")
                            {
                                // A grouped placement has its group locked as well as itself
                                // before removal, since removing a member also changes the group.
                                if (gr.Group != null) {
                                    gr.Group.LockObject();
                                }
                                gr.LockObject();
                                gr.Remove();
                            }
                        }
                    }
                }
                // The message text is looked up by key in the "CloudLine" language area after its
                // prefix is cleared.
                var UILanguageArea = UILanguage.GetUILanguage().GetArea("CloudLine");
                UILanguageArea.ClearPrefix();
                MessageBox.Show(UILanguageArea["删除云线成功！"]);
            }
            else {
                var UILanguageArea = UILanguage.GetUILanguage().GetArea("CloudLine");
                UILanguageArea.ClearPrefix();
                MessageBox.Show(UILanguageArea["请选择图纸页！"]);
            }
            // Returns true in both branches, including when no page was selected.
            return true;
        }
        public bool OnRegister(ref string Name, ref int Ordinal)

        {
            Name = "DeleteCloudLine";

            Ordinal = 20;



            return true;

        }

        public void GetActionProperties(ref ActionProperties actionProperties) { }
    }
}
