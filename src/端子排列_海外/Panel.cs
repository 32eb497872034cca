/*
 * Models how one panel's terminal strips are spread over the guide rails of its layout page, and
 * how each side is saved. Panel finds the layout page for the panel's plant and functional
 * assignment and requires exactly one mounting plate on it. From the plate's coordinates it
 * derives anchor points for a left, a right and four cross rails. It builds a rail list for each,
 * and then the list of strips left unplaced, which subtracts the strips the rails already hold and
 * so must come last. CurrentProject turns the structure parts of terminal device tags into
 * PanelStruct values, keeping only names that parse and match a location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.HEServices;
using Eplan.EplApi.MasterData;


using Eplan.EplApi.DataModel.PageManagement;
using Eplan.EplApi.DataModel.Connectable;
using Eplan.EplApi.DataModel.Reporting;
using Eplan.EplApi.DataModel.Reporting.Exchange;
using Eplan.EplApi.DataModel.Navigation;
using Eplan.EplApi.Base;
using Eplan.EplApi.Base.Enums;
using Eplan.EplAddin.Language;

using Eplan.EplApi.DataModel.Graphics.Symbols;
using Eplan.EplApi.DataModel.Graphics.Shapes;

using Eplan.EplApi.MasterData.Graphics;



using NPOI.XSSF.UserModel;

using System.Diagnostics.Eventing.Reader;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.DataModel.Graphics.PageCompare;
using Eplan.EplApi.DataModel.Graphics.LineTypes;
using System.Security.Policy;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace Eplan.EplAddin.Addin1.端子排列_海外
{
    /// <summary>
    /// Holds the panel's terminal strips that no guide rail holds; its side is fixed at NotPlaced.
    /// </summary>
    class TsNotPlaced
    {
        public List<Ts> Terminals = new List<Ts>();
        Project SltPrj;
        private PanelStruct panelName;
        private EnumSideName side = EnumSideName.NotPlaced;
        /// <summary>
        /// Building this deletes project data. Stand-alone terminal strips of this panel that
        /// contain no terminals are removed before the remaining strips are collected.
        /// </summary>
        public TsNotPlaced(Project SltPrj, PanelStruct PanelName, params TsInGuideRail[] PlacedTerminals)
        {
            this.SltPrj = SltPrj;
            this.panelName = PanelName;
            DMObjectsFinder dmObjectsFinder = new DMObjectsFinder(SltPrj);

            FunctionsFilter functionsFilter = new FunctionsFilter();
            FunctionBasePropertyList functionBasePropertyList = new FunctionBasePropertyList();
            // Empty plant or functional assignment parts are left out of the filter, so they do
            // not narrow the search.
            if(!string.IsNullOrEmpty(panelName.Plant))
                functionBasePropertyList.DESIGNATION_FULLPLANT_WITHPREFIX = panelName.Plant;
            if(!string.IsNullOrEmpty(panelName.Functionalassignment))
                functionBasePropertyList.DESIGNATION_FULLFUNCTIONALASSIGNMENT_WITHPREFIX = panelName.Functionalassignment;
            functionsFilter.Category = Eplan.EplApi.DataModel.Function.Enums.Category.Stand_alone_terminal_strip;
            functionsFilter.SetFilteredPropertyList(functionBasePropertyList);
            dmObjectsFinder.GetTerminalStrips(functionsFilter).Where(i => i.Terminals.Count() == 0).ToList().ForEach(i=>i.Remove());
            
            functionsFilter.Category = Eplan.EplApi.DataModel.Function.Enums.Category.Terminal;
            functionsFilter.SetFilteredPropertyList(functionBasePropertyList);
            // Each strip is identified by the full device tag of its terminals, taken once per
            // strip; it is compared with the rails' TerminalStripFullName below.
            var AllTs = dmObjectsFinder.GetTerminals(functionsFilter).Select(i => ((FunctionBasePropertyList)i.Properties).FUNC_FULLDEVICETAG.ToString()).Distinct();
            foreach (var PlacedTs in PlacedTerminals)
            {
                // Each pass removes the strips one rail holds and sorts the rest by name.
                AllTs = AllTs.Except(PlacedTs.Terminals.Select(i=>i.TerminalStripFullName)).OrderBy(i=>i);
            }
            foreach (var TsName in AllTs)
            {
                // New entries start with Arrange 0, the same value AddTs gives strips moved back
                // here.
                Ts eTs = new Ts(SltPrj, TsName, 0);
                this.Terminals.Add(eTs);
            }

        }
        public EnumSideName Side
        {
            get { return side; }
        }
        public PanelStruct PanelName
        {
            get { return panelName; }
        }
        /// <summary>
        /// Sorts by TerminalStripName, not by the full name used when matching strips.
        /// </summary>
        public void Reorder()
        {
            Terminals = Terminals.OrderBy(i => i.TerminalStripName).ToList();
        }
        public void AddTs(List<Ts> SltTss)
        {
            foreach (var SltTs in SltTss)
            {
                // Arrange is reset to 0 when a strip comes back from a rail.
                SltTs.Arrange = 0;
                Terminals.Add(SltTs);
            }
            Reorder();
        }
        public void RemoveTs(List<Ts> SltTss)
        {
            foreach (var SltTs in SltTss)
            {
                // Matches by full name and removes every entry with that name, not just the first.
                Terminals.RemoveAll(i => i.TerminalStripFullName == SltTs.TerminalStripFullName);
            }
            Reorder();
        }
        public void Save()
        {
            for (int i = 0; i < Terminals.Count; ++i)
            {
                // Writes Arrange and the side name ("NotPlaced") into two indexed entries of the
                // same property, for each strip in list order.
                Terminals[i].TerminalStrip.Properties[20901, 21] = Terminals[i].Arrange.ToString();
                Terminals[i].TerminalStrip.Properties[20901, 20] = side.ToString();
            }
        }
    }
    /// <summary>
    /// Owns one layout page, its mounting plate, six rail lists and the unplaced list, all tied to
    /// one PanelStruct.
    /// </summary>
    class Panel
    {
        public TsNotPlaced NotPlacedTerminals;
        public TsInGuideRail LeftTerminals, RightTerminals, CrossTerminals1, CrossTerminals2, CrossTerminals3, CrossTerminals4;
        Eplan.EplApi.DataModel.Page LayoutPage;
        private PanelStruct panelName;
        Eplan.EplApi.DataModel.Function MountingPlate;
        PointD LeftGuideRail, RightGuideRail, CrossGuideRail1, CrossGuideRail2, CrossGuideRail3, CrossGuideRail4;
        Eplan.EplApi.DataModel.Project SltPrj;
        public Panel(Project SltPrj, PanelStruct PanelName)
        {
            this.panelName = new PanelStruct();
            this.panelName = PanelName;
            this.SltPrj = SltPrj;
            // Order matters: the page must be found before GetPlate, and GetPlate sets
            // MountingPlate and the rail points that the rail lists below receive.
            LayoutPage = GetLayoutPage();
            GetPlate(LayoutPage);
            this.LeftTerminals = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Left, this.panelName, LeftGuideRail);
            this.RightTerminals = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Right, this.panelName, RightGuideRail);
            this.CrossTerminals1 = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Cross1, this.panelName, CrossGuideRail1);
            this.CrossTerminals2 = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Cross2, this.panelName, CrossGuideRail2);
            this.CrossTerminals3 = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Cross3, this.panelName, CrossGuideRail3);
            this.CrossTerminals4 = new TsInGuideRail(SltPrj, LayoutPage, MountingPlate, EnumSideName.Cross4, this.panelName, CrossGuideRail4);
            // Built last because it excludes whatever the six rails already hold.
            this.NotPlacedTerminals = new TsNotPlaced(SltPrj, PanelName, LeftTerminals, RightTerminals, CrossTerminals1, CrossTerminals2, CrossTerminals3, CrossTerminals4);
        }
        public PanelStruct PanelName
        {
            get { return panelName; }
        }

        private Eplan.EplApi.DataModel.Page GetLayoutPage()
        {
            PagesFilter pagesFilter = new PagesFilter();
            pagesFilter.DocumentType = DocumentTypeManager.DocumentType.Layout;
            PagePropertyList pagePropertyList = new PagePropertyList();
            if (!string.IsNullOrEmpty(panelName.Plant))
                pagePropertyList.DESIGNATION_FULLPLANT_WITHPREFIX = panelName.Plant;
            if (!string.IsNullOrEmpty(panelName.Functionalassignment))
                pagePropertyList.DESIGNATION_FULLFUNCTIONALASSIGNMENT_WITHPREFIX = panelName.Functionalassignment;
            pagesFilter.SetFilteredPropertyList(pagePropertyList);
            // The filter is set on the project itself and stays in place after this call.
            SltPrj.Filter = pagesFilter;
            var LayoutPageQuery = SltPrj.Pages.Where(i => i.PageType == DocumentTypeManager.DocumentType.Layout);
            // Throws when the panel has no layout page; if several match, the first is used.
            if (LayoutPageQuery.Count() == 0)
            {
                throw new Exception("未找到布置图！");
            }
            return LayoutPageQuery.First();
        }
        private void GetPlate(Eplan.EplApi.DataModel.Page LayoutPage)
        {
            var FunctionQuery = LayoutPage.Functions.Where(i => i.Category == Eplan.EplApi.DataModel.Function.Enums.Category.Mounting_plate).ToList();
            // Zero or several mounting plates both throw, so the rail points always come from a
            // single plate.
            if (!(FunctionQuery.Count() == 1))
            {
                throw new Exception("布置图未找到安装板！");
            }
            MountingPlate = FunctionQuery.First();
            // Example: a plate at (0, 2000) gives Left (1044, 1780), Right (1628, 1780), Cross1
            // (1111, 148), Cross2 (1111, 276), Cross3 (1111, 394) and Cross4 (1111, 532).
            LeftGuideRail = new PointD(MountingPlate.Properties.INSTANCE_XCOORD.ToDouble() + 1044, MountingPlate.Properties.INSTANCE_YCOORD.ToDouble() - 220);
            RightGuideRail = new PointD(LeftGuideRail.X + 584, LeftGuideRail.Y);
            CrossGuideRail1 = new PointD(MountingPlate.Properties.INSTANCE_XCOORD.ToDouble() + 1111, MountingPlate.Properties.INSTANCE_YCOORD.ToDouble() - 1852);
            CrossGuideRail2 = new PointD(CrossGuideRail1.X, CrossGuideRail1.Y + 128);
            CrossGuideRail3 = new PointD(CrossGuideRail1.X, CrossGuideRail1.Y + 246);
            CrossGuideRail4 = new PointD(CrossGuideRail1.X, CrossGuideRail1.Y + 384);
        }
        public void ReOrder()
        {
            this.NotPlacedTerminals.Reorder();
            this.LeftTerminals.Reorder();
            this.RightTerminals.Reorder();
            this.CrossTerminals1.Reorder();
            this.CrossTerminals2.Reorder();
            this.CrossTerminals3.Reorder();
            this.CrossTerminals4.Reorder();
        }
        public void SaveAndPlace()
        {
            // The filter is reset and limited to the Document category before the query; the
            // removal runs before any list is saved, so it clears what the page held beforehand.
            LayoutPage.Filter.ResetFilter();
            LayoutPage.Filter.Category = Function.Enums.Category.Document;
            var terminalQuery = LayoutPage.Functions.Where(i => i.Properties.FUNC_CATEGORY_GROUP_ID == "8/1/2");
            foreach (var terminal in terminalQuery)
            {
                terminal.Remove();
            }
            // The unplaced list is saved first, then each rail saves and places its strips in the
            // fixed order left, right, cross 1 to 4.
            this.NotPlacedTerminals.Save();
            this.LeftTerminals.SaveAndPlaced();
            this.RightTerminals.SaveAndPlaced();
            this.CrossTerminals1.SaveAndPlaced();
            this.CrossTerminals2.SaveAndPlaced();
            this.CrossTerminals3.SaveAndPlaced();
            this.CrossTerminals4.SaveAndPlaced();
            MessageBox.Show("端子排放置成功");
        }
    }

    /// <summary>
    /// Lists the panels of a project: names come from terminals with FUNC_TYPE 1, and each name
    /// that parses gets a PanelStruct.
    /// </summary>
    public class CurrentProject
    {
        public Project SltPrj;
        public List<string> PanelNameLst = new List<string>();
        public List<PanelStruct> PanelStructLst = new List<PanelStruct>();
        public CurrentProject(Project SltPrj)
        {
            this.SltPrj = SltPrj;
            DMObjectsFinder dmObjectsFinder = new DMObjectsFinder(SltPrj);
            FunctionsFilter functionsFilter = new FunctionsFilter();
            functionsFilter.Category = Eplan.EplApi.DataModel.Function.Enums.Category.Terminal;
            FunctionBasePropertyList functionBasePropertyList = new FunctionBasePropertyList();
            functionBasePropertyList.FUNC_TYPE = 1;
            functionsFilter.SetFilteredPropertyList(functionBasePropertyList);
            // Panel names are the distinct structure parts of the device tags, sorted; an empty
            // name can occur and is reported below as an empty structure.
            this.PanelNameLst = dmObjectsFinder.GetTerminals(functionsFilter).Select(i => ((FunctionBasePropertyList)i.Properties).FUNC_DEVICETAG_ONLYSTRUCTURES.ToString()).Distinct().OrderBy(i => i).ToList();
            if (PanelNameLst.Count() == 0)
                throw new Exception("获取屏柜名称失败");
            string ErrStr = null;
            List<string> ErrLst = new List<string>();
            for (int i = 0; i < this.PanelNameLst.Count; ++i)
            {
                string PanelName = PanelNameLst[i];
                PanelStruct curPanel = new PanelStruct();
                // A fresh PanelStruct is made for each name because AnalysisStruct appends to its
                // fields.
                if (CurrentProject.AnalysisStruct(PanelName, ref curPanel, SltPrj))
                    this.PanelStructLst.Add(curPanel);
                else
                {
                    ErrLst.Add(PanelName);
                    if (PanelName.Length == 0)
                    {
                        ErrStr += "空项目结构\n";
                    }
                    else
                    {
                        ErrStr += PanelName + "\n";
                    }
                }
            }
            // After this, PanelNameLst holds only names that parsed, in the same order as
            // PanelStructLst.
            PanelNameLst = PanelNameLst.Except(ErrLst).ToList();
            // ErrStr stays null when every name parsed, so the message appears only when at least
            // one name failed.
            if (ErrStr != null)
            {
                MessageBox.Show("下列端子项目结构不合法：\n" + ErrStr);
            }
        }
        /// <summary>
        /// The result is false for an empty name and for one that no location has. The parts are appended with +=, so the
        /// caller must pass a fresh PanelStruct, as the constructor does. Characters from the
        /// first '=' on go to Plant, for example "=P1" gives "=P1"; the location is looked up by
        /// the name without '='. With no '=', the whole name goes to Plant.
        /// </summary>
        public static bool AnalysisStruct(string PanelName, ref PanelStruct PanelStruct , Project SltPrj)
        {
            if (PanelName.Length == 0)
                return false;
            bool hasFunctionalassignment;
            // A leading "==" marks a functional assignment. For example, "==A1=P1" is cut to
            // "A1=P1", giving Functionalassignment "==A1" and Plant "=P1".
            if (PanelName[0] == '=' && PanelName[1] == '=')
            {
                PanelName = PanelName.Remove(0, 2);
                PanelStruct.Functionalassignment = "==";
                hasFunctionalassignment = true;
            }
            else
            {
                hasFunctionalassignment = false;
            }
            int equalCharPos = PanelName.IndexOf('=');
            // Characters before the first remaining '=' go to the functional assignment only when
            // "==" led the name; the rest go to Plant.
            for (int i = 0; i < PanelName.Count(); ++i)
            {
                if (hasFunctionalassignment && i < equalCharPos)
                {
                    PanelStruct.Functionalassignment += PanelName[i];
                    continue;
                }
                else if ( i >= equalCharPos)
                {
                    PanelStruct.Plant += PanelName[i];
                }
            }
            string PanelPlantString = PanelStruct.Plant;
            // Only the first location whose name matches is used.
            var Location = SltPrj.GetLocationObjects(Project.Hierarchy.ProjectStructure).Where(i => i.Properties.LOCATION_NAME.ToString() == PanelPlantString.TrimStart('=')).FirstOrDefault();
            if (Location == null)
                return false;
            string Description1 = null;
            string Description2 = null;
            // A description that cannot be read stays null and adds nothing to the text built
            // below.
            try
            {
                Description1 = Location.Properties.LOCATION_NAME_3.ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
            }
            catch (Exception eErr)
            {
            }
            try
            {
                Description2 = Location.Properties.LOCATION_NAME_1.ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
            }
            catch (Exception eErr)
            {

            }
            // Plant "=P1" with descriptions "Main" and "Cabinet" gives "=P1  \tMain Cabinet".
            PanelStruct.Description = PanelStruct.Plant + "  	" + Description1 + " " + Description2;
            return true;
        }
    }
}
