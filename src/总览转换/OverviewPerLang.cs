/*
 * Replaces each placement of property 20301 on the selected terminals with property 20031 on layer
 * 501, inside one undo step. Terminals come from the selection and, recursively, from selected
 * groups, keeping only category 300 with manual placement type 3; if none match, a prompt is shown
 * instead. X offsets of ±6 are pulled in to ±4.5 and every other position stays as it was.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.总览转换
{
    public class 总览关联参考转功能文本 : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            using (new UndoManager().CreateUndoStep()) {
                SelectionSet selection = new SelectionSet();
                List<Terminal> terminals = selection.Selection.OfType<Terminal>().Where(i => (int)i.Category == 300 && i.ManualPlacementType == (DocumentTypeManager.DocumentType)3).ToList();
                foreach (Group group in selection.Selection.OfType<Group>())
                {
                    terminals.AddRange(GetPLCTerminalsFromGroup(group));
                }
                // Returning true here still disposes the undo step, which holds no changes at that
                // point.
                if (terminals.Count == 0)
                {
                    MessageBox.Show(UILanguage.GetUILanguage()["总览转换", "请选择PLC端子总览！"]);
                    return true;
                }
                // First throws if layer 501 is missing, so in that case no placement is converted.
                GraphicalLayer layer = selection.GetCurrentProject(true).LayerTable.Layers.First(i => i.Id == 501);
                foreach (Terminal terminal in terminals)
                {
                    PropertyPlacement[] properties = terminal.PropertyPlacements;
                    foreach(PropertyPlacement property in properties)
                    {
                        // Converted placements show 20031 afterwards and no longer match this
                        // test, so a repeated run makes no further change to them.
                        if (property.DisplayedProperty == 20301)
                        {
                            AnyPropertyId id = new AnyPropertyId();
                            id = 20031;
                            property.DisplayedProperty = id;
                            property.Layer = layer;
                            property.Height = -16002;
                            // Only exact values move: 6 becomes 4.5 and -6 becomes -4.5. Because
                            // the first branch yields 4.5, the second check cannot also fire on
                            // the same point.
                            EplApi.Base.PointD point = property.Location;
                            if(point.X == 6)
                            {
                                point.X = 4.5;
                            }
                            if(point.X == -6)
                            {
                                point.X = -4.5;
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
        /// Direct matching terminals are collected first, then the results of recursing into each
        /// nested group are appended.
        /// </summary>
        private List<Terminal> GetPLCTerminalsFromGroup(Group group)
        {
            List<Terminal> terminals = group.SubPlacements.OfType<Terminal>().Where(i => (int)i.Category == 300 && i.ManualPlacementType == (DocumentTypeManager.DocumentType)3).ToList();
            IEnumerable<Group> groups = group.SubPlacements.OfType<Group>();
            foreach(Group subGroup in groups)
            {
                terminals.AddRange(GetPLCTerminalsFromGroup(subGroup));
            }
            return terminals;
        }

        /// <summary>
        /// Registered as 总览关联参考转功能文本 with ordinal 20.
        /// </summary>
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "总览关联参考转功能文本";
            Ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }
    }
}
