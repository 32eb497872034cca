/*
 * Turns placements of property 20301 on selected terminals back into property 20201, choosing
 * index 31 or 41 per device. Terminals are gathered from the selection and, recursively, from
 * selected groups, then grouped by full device tag. Each device gets one flag, set when any of its
 * terminals uses symbol variant 1 or 5. Failing that, the flag is set when all of its terminals,
 * sorted by Y, are at least 12 apart. Placements move to layer 512 and take index 31 when the flag
 * is set and 41 when it is not; existing 20201 placements are re-indexed to match, all within one
 * undo step.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.HEServices;
using Eplan.EplApi.MasterData;
using Eplan.EplAddin.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.总览转换
{
    public class 海外插件总览转国内 : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            using (new UndoManager().CreateUndoStep())
            {
                SelectionSet selection = new SelectionSet();
                List<Terminal> terminals = selection.Selection.OfType<Terminal>().Where(i => (int)i.Category == 300 && i.ManualPlacementType == (DocumentTypeManager.DocumentType)3).ToList();
                foreach (Group group in selection.Selection.OfType<Group>())
                {
                    terminals.AddRange(GetPLCTerminalsFromGroup(group));
                }
                // With no matching terminals the prompt is shown and true is returned without
                // touching any placement.
                if (terminals.Count == 0)
                {
                    MessageBox.Show(UILanguage.GetUILanguage()["总览转换", "请选择PLC端子总览！"]);
                    return true;
                }
                // First throws when no layer with Id 512 exists, before anything is changed.
                GraphicalLayer layer = selection.GetCurrentProject(true).LayerTable.Layers.First(i => i.Id == 512);
                // Grouping by the full device tag string lets the index be decided once per device
                // and then applied to all of its terminals.
                IEnumerable<IGrouping<string, Terminal>> groupTerminals = terminals.GroupBy(i => i.Properties.FUNC_FULLDEVICETAG.ToString());
                foreach (IGrouping<string, Terminal> group in groupTerminals)
                {
                    bool hasInOut = false;
                    foreach(Terminal terminal in group)
                    {
                        // A terminal with no symbol variant is skipped rather than read, and the
                        // first variant 1 or 5 found ends the search for that device.
                        if(terminal.SymbolVariant != null)
                        {
                            if(terminal.SymbolVariant.VariantNr == 1 || terminal.SymbolVariant.VariantNr == 5)
                            {
                                hasInOut = true;
                                break;
                            }
                        }
                    }
                    if (!hasInOut)
                    {
                        // The flag becomes true only when every consecutive Y gap is 12 or more.
                        // For Y values 0, 12, 24 both gaps are 12, so the flag is set; for 0, 12,
                        // 20 the second gap of 8 clears it and stops the loop. A device with a
                        // single terminal never enters the loop and stays unflagged.
                        List<Terminal> validTerminals = group.OrderBy(i => i.Location.Y).ToList();
                        bool isDoubleGroup = false;
                        for(int i = 1; i < validTerminals.Count(); i++)
                        {
                            if(validTerminals[i].Location.Y - validTerminals[i-1].Location.Y >= 12)
                            {
                                isDoubleGroup = true;
                            }
                            else
                            {
                                isDoubleGroup = false;
                                break;
                            }
                        }
                        if(isDoubleGroup)
                        {
                            hasInOut = true;
                        }
                    }
                    foreach(Terminal terminal in group)
                    {
                        PropertyPlacement[] properties = terminal.PropertyPlacements;
                        foreach (PropertyPlacement property in properties)
                        {
                            // The new id takes 20201 and then its index from the flag. X offsets
                            // of 6 and -6 are pulled in to 4.5 and -4.5, the reverse of the shift
                            // made by 块属性转关联参考.
                            if (property.DisplayedProperty == 20301)
                            {
                                AnyPropertyId id = new AnyPropertyId();
                                id = 20201;
                                if (hasInOut)
                                {
                                    id.Index = 31;
                                }
                                else
                                {
                                    id.Index = 41;
                                }
                                property.DisplayedProperty = id;
                                property.Layer = layer;
                                property.Height = -16002;
                                EplApi.Base.PointD point = property.Location;
                                if (point.X == 6)
                                {
                                    point.X = 4.5;
                                }
                                if (point.X == -6)
                                {
                                    point.X = -4.5;
                                }
                                property.Location = point;
                                property.RowSpacing = -16002;
                            }
                            // Placements that already show 20201 are re-indexed so the whole
                            // device agrees with the flag. A placement just converted above
                            // already carries the matching index, so it is not rewritten a second
                            // time.
                            if(hasInOut && property.DisplayedProperty.AsInt == 20201 && property.DisplayedProperty.Index == 41)
                            {
                                AnyPropertyId id = new AnyPropertyId();
                                id = 20201;
                                id.Index = 31;
                                property.DisplayedProperty = id;
                                property.Layer = layer;
                                property.Height = -16002;
                                property.RowSpacing = -16002;
                            }
                            // This mirrors the previous case: without the flag, index 31 is turned
                            // into 41 with the same layer, height and row spacing.
                            if(!hasInOut && property.DisplayedProperty.AsInt == 20201 && property.DisplayedProperty.Index == 31)
                            {
                                AnyPropertyId id = new AnyPropertyId();
                                id = 20201;
                                id.Index = 41;
                                property.DisplayedProperty = id;
                                property.Layer = layer;
                                property.Height = -16002;
                                property.RowSpacing = -16002;
                            }
                        }
                    }
                }

            }

            MessageBox.Show(UILanguage.GetUILanguage()["总览转换", "转换成功！"]);
            return true;
        }
        /// <summary>
        /// Collects terminals depth first: those directly in this group that pass the category 300
        /// and placement type 3 filter, then those of each nested group.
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
        /// Registered as 海外插件总览转国内 with ordinal 20.
        /// </summary>
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "海外插件总览转国内";
            Ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }
    }
}
