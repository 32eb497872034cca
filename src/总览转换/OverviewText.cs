/*
 * On selected pages of page type 3, finds functions whose FUNC_TYPE is 3 and sets the relation of
 * their placements showing property 20025 to relation type 20064. Pages come straight from the
 * current selection, and functions of other types keep their placements unchanged. The action
 * shows no message and returns true in every case.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.HEServices;
using System.Collections.Generic;
using System.Linq;

namespace Eplan.EplAddin.Addin1.总览转换
{
    public class 总览铭牌文本修改为主功能铭牌文本 : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            SelectionSet selection = new SelectionSet();
            Project project = selection.GetCurrentProject(true);
            // Pages of any other type in the selection are filtered out before any function is
            // read.
            IEnumerable<Page> pages = selection.GetSelectedPages().Where(i => i.PageType == (DocumentTypeManager.DocumentType)3);
            string names = null;
            foreach (Page page in pages)
            {
                Function[] functions = page.Functions;
                foreach (Function function in functions)
                {
                    if (function.Properties.FUNC_TYPE == (PropertyValue)3)
                    {

                        PropertyPlacement[] placements = function.PropertyPlacements;
                        foreach (PropertyPlacement placement in placements)
                        {
                            // Every placement of this function that shows 20025 is updated, not
                            // only the first one found.
                            if (placement.DisplayedProperty == (AnyPropertyId)20025)
                            {
                                placement.Relation = (PropertyPlacement.RelationType)20064;
                            }
                        }
                        

                    }
                    else if(function.Properties.FUNC_TYPE == (PropertyValue)7)
                    {
                        names = names + function.Page.Name + "\t";
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Registered as 铭牌文本修改 with ordinal 20.
        /// </summary>
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "铭牌文本修改";
            Ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }
    }
}
