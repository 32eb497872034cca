/*
 * Rewrites the displayed-property placements of selected terminals inside one undo step. Execute
 * gathers terminals of category 300 with manual placement type 3. Some come straight from the
 * selection and others from selected groups, searched recursively by GetPLCTerminalsFromGroup. It
 * then switches each placement showing property 20201 at index 31 or 41 to property 20301 on layer
 * 441, with fixed height and row spacing, and pushes X offsets of ±4.5 out to ±6. OnRegister
 * exposes the action as 块属性转关联参考.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.总览转换
{
    public class 块属性转关联参考 : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            using (new UndoManager().CreateUndoStep())
            {
                SelectionSet selection = new SelectionSet();
                // This uses the same filter as GetPLCTerminalsFromGroup, so terminals picked
                // directly and terminals found inside groups are treated alike.
                List<Terminal> terminals = selection.Selection.OfType<Terminal>().Where(i => (int)i.Category == 300 && i.ManualPlacementType == (DocumentTypeManager.DocumentType)3).ToList();
                foreach (Group group in selection.Selection.OfType<Group>())
                {
                    terminals.AddRange(GetPLCTerminalsFromGroup(group));
                }
                // When nothing matches, a localized prompt is shown and the action still returns
                // true; leaving the using block closes the undo step, which holds no changes.
                if (terminals.Count == 0)
                {
                    MessageBox.Show(UILanguage.GetUILanguage()["总览转换", "请选择PLC端子总览！"]);
                    return true;
                }
                // First throws if the project has no layer with Id 441, and this happens before
                // any placement has been changed.
                GraphicalLayer layer = selection.GetCurrentProject(true).LayerTable.Layers.First(i => i.Id == 441);
                foreach (Terminal terminal in terminals)
                {
                    PropertyPlacement[] properties = terminal.PropertyPlacements;
                    foreach(PropertyPlacement property in properties)
                    {
                        // Only placements of 20201 at index 41 or 31 are rewritten; once switched
                        // to 20301 they no longer match, so running the action again leaves them
                        // alone.
                        if (property.DisplayedProperty.AsInt == 20201 && (property.DisplayedProperty.Index == 41 || property.DisplayedProperty.Index == 31))
                        {
                            AnyPropertyId id = new AnyPropertyId();
                            id = 20301;
                            property.DisplayedProperty = id;
                            property.Layer = layer;
                            property.Height = 2.5;
                            // The location is edited and then assigned back. X must equal exactly
                            // 4.5 or -4.5 to move, so 4.5 becomes 6, -4.5 becomes -6, and any
                            // other X, such as 3, is kept.
                            EplApi.Base.PointD point = property.Location;
                            if(point.X == 4.5)
                            {
                                point.X = 6;
                            }
                            if(point.X == -4.5)
                            {
                                point.X = -6;
                            }
                            property.Location = point;
                            property.RowSpacing = -16002;
                        }
                    }
                }

            }
            MessageBox.Show(UILanguage.GetUILanguage()["总览转换", "转换成功！"]);
            return true;
        }
        /// <summary>
        /// Walks the group tree depth first, with the same category 300 and placement type 3 filter
        /// as Execute. Terminals directly under this group come first, then those of each nested
        /// group in order.
        /// </summary>
        private List<Terminal> GetPLCTerminalsFromGroup(Group group)
        {
            List<Terminal> terminals = group.SubPlacements.OfType<Terminal>().Where(i => (int)i.Category == 300 && i.ManualPlacementType == (DocumentTypeManager.DocumentType)3).ToList();
            IEnumerable<Group> groups = group.SubPlacements.OfType<Group>();
            foreach (Group subGroup in groups)
            {
                terminals.AddRange(GetPLCTerminalsFromGroup(subGroup));
            }
            return terminals;
        }

        /// <summary>
        /// Registers the action under the name 块属性转关联参考 with ordinal 20.
        /// </summary>
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "块属性转关联参考";
            Ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }
    }
}
