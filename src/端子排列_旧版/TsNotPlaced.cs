/*
 * Holds a cabinet's terminal strips that are not on any rail. The constructor removes empty
 * terminal strips within the cabinet's structure. It then collects the full device tags of the
 * cabinet's terminals and wraps each tag not claimed by a rail in a Ts with Arrange 0. AddTs and
 * RemoveTs move strips in and out and keep the list sorted. Save writes each strip's Arrange and
 * side into supplementary fields 01 and 02.
 */
using Eplan.EplApi.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eplan.EplAddin.Addin1.端子排列_旧版
{
    /// <summary>
    /// 待排列端子类
    /// </summary>
    class TsNotPlaced
    {
        /// <summary>
        /// 待排列端子集合
        /// </summary>
        public List<Ts> Terminals = new List<Ts>();

        /// <summary>
        /// 当前项目
        /// </summary>
        private Project SltPrj;

        /// <summary>
        /// 屏柜名称类
        /// </summary>
        private PanelStruct panelName;

        /// <summary>
        /// 端子排放置面，默认待排列
        /// </summary>
        private EnumSideName side = EnumSideName.NotPlaced;

        /// <summary>
        /// The PlacedTerminals rails must already be loaded, because their strips are subtracted
        /// from this list.
        /// </summary>
        public TsNotPlaced(Project SltPrj, PanelStruct PanelName, params TsInGuideRail[] PlacedTerminals)
        {
            this.SltPrj = SltPrj;
            this.panelName = PanelName;

            DMObjectsFinder ObjDMObjFinder = new DMObjectsFinder(SltPrj);
            FunctionsFilter FunctionsFilter = new FunctionsFilter();
            FunctionBasePropertyList FunctionBasePropertyList = new FunctionBasePropertyList();

            // Empty structure parts stay unset, so the filter does not narrow on them.
            if (!string.IsNullOrEmpty(panelName.Plant)) FunctionBasePropertyList.DESIGNATION_FULLPLANT_WITHPREFIX = panelName.Plant;
            if (!string.IsNullOrEmpty(panelName.Location)) FunctionBasePropertyList.DESIGNATION_FULLLOCATION_WITHPREFIX = panelName.Location;
            if (!string.IsNullOrEmpty(panelName.Functionalassignment)) FunctionBasePropertyList.DESIGNATION_FULLFUNCTIONALASSIGNMENT_WITHPREFIX = panelName.Functionalassignment;
            if (!string.IsNullOrEmpty(panelName.Userdefined)) FunctionBasePropertyList.DESIGNATION_FULLUSERDEFINED_WITHPREFIX = panelName.Userdefined;

            // The same filter object is reused. It first selects strip placements with no
            // terminals, then terminals.
            FunctionsFilter.Category = Function.Enums.Category.EndingStripPlacementCategory;
            FunctionsFilter.SetFilteredPropertyList(FunctionBasePropertyList);

            //删除空端子排
            ObjDMObjFinder.GetTerminalStrips(FunctionsFilter).Where(i => i.Terminals.Count() == 0).ToList().ForEach(i => i.Remove());

            FunctionsFilter.Category = Function.Enums.Category.TerminalsCategory;
            FunctionsFilter.SetFilteredPropertyList(FunctionBasePropertyList);

            IEnumerable<string> StripNameLst = ObjDMObjFinder.GetTerminals(FunctionsFilter).Select(i => i.Properties.FUNC_FULLDEVICETAG.ToString()).Distinct();
            foreach (TsInGuideRail item in PlacedTerminals)
            {
                // The query is evaluated lazily, only when the loop below runs. With no rails
                // passed, the result keeps the Distinct order and is not sorted.
                StripNameLst = StripNameLst.Except(item.Terminals.Select(i => i.TerminalStripFullName)).OrderBy(i => i);
            }

            foreach (string item in StripNameLst)
            {
                // A new strip starts with Arrange 0.
                Ts Ts = new Ts(SltPrj, item, 0);
                Terminals.Add(Ts);
            }
        }

        /// <summary>
        /// 端子排放置面
        /// </summary>
        public EnumSideName Side
        {
            get { return side; }
        }

        public PanelStruct PanelName
        {
            get
            {
                return panelName;
            }
        }

        /// <summary>
        /// 对端子重新进行排序
        /// </summary>
        public void Reorder()
        {
            // Sorting uses TerminalStripName, while RemoveTs matches on TerminalStripFullName.
            Terminals = Terminals.OrderBy(i => i.TerminalStripName).ToList();
        }

        /// <summary>
        /// 添加端子排
        /// </summary>
        /// <param name="SltTss"></param>
        public void AddTs(List<Ts> SltTss)
        {
            foreach (Ts item in SltTss)
            {
                // Arrange is reset to 0 when a strip returns to the unplaced list.
                item.Arrange = 0;
                Terminals.Add(item);
            }
            Reorder();
        }

        /// <summary>
        /// 移除端子排
        /// </summary>
        /// <param name="SltTss"></param>
        public void RemoveTs(List<Ts> SltTss)
        {
            foreach (var SltTs in SltTss)
            {
                // RemoveAll drops every entry with the same full name, not only the instance
                // passed in.
                Terminals.RemoveAll(i => i.TerminalStripFullName == SltTs.TerminalStripFullName);
            }
            Reorder();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void Save()
        {
            for (int i = 0; i < Terminals.Count; i++)
            {
                // Index 0 of each field is written. Side is always NotPlaced here, because no code
                // in this class changes it.
                Terminals[i].TerminalStrip.Properties.FUNC_CUSTOM_SUPPLEMENTARYFIELD01[0] = Terminals[i].Arrange.ToString();
                Terminals[i].TerminalStrip.Properties.FUNC_CUSTOM_SUPPLEMENTARYFIELD02[0] = side.ToString();
            }
        }
    }
}
