/*
 * Places an overview graphic for each switch device of one panel onto overview pages. The graphics
 * are laid out top-down in two columns, and failures are reported as text. PlaceOverview limits
 * the project pages to the panel's plant and collects reusable overview pages. GetDevices then
 * selects the switch main functions and passes them to PlacedOverview. That method calls PlacedDev
 * to insert each device's overview macro, then moves the returned group by its bounds, calling
 * GetPage whenever a group would pass the bottom limit. Spare pages are reused in order before new
 * ones are created, and any spare pages left over are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.DataModel.PageAndTitleBlock;
using static Eplan.EplApi.DataModel.MasterData.WindowMacro;

namespace Eplan.EplAddin.Addin1.Report
{
    class ChinaDeviceOverview
    {
        //实例化国际化
        UILanguageArea lanArea;

        /// <summary>
        /// Count of spare pages already handed out by GetPage; after placement, spare pages from
        /// this index on are deleted.
        /// </summary>
        private int pageindex = 0;
        /// <summary>
        /// Y falls as rows go down: each page starts at this top-left point, the second column
        /// starts at secondcolumnX, a group's right edge may reach endX, and a new page is taken
        /// once a row drops below endY.
        /// </summary>
        private PointD startponit = new PointD(16, 284);
        private double secondcolumnX = 216;
        private double endX = 408;
        /// <summary>
        /// Bottom of the group placed in the first column of the current row, read when the second
        /// column finishes the row.
        /// </summary>
        private double rowY;

        /// <summary>
        /// Project pages whose full plant designation matches the panel; only these are searched
        /// for spare overview pages.
        /// </summary>
        List<Page> Panelpages;
        /// <summary>
        /// Overview pages that may be cleared and reused, kept in the order GetSpareDevPages found
        /// them.
        /// </summary>
        List<Page> SpareOverviewPages = new List<Page>();
        /// <summary>
        /// rowdistance is the vertical gap left below the lower group of a row.
        /// </summary>
        double rowdistance = 8, endY = 30;

        /// <summary>
        /// Target page and insertion point for the next group; GetPage resets both.
        /// </summary>
        Page CurrentPage;
        PointD CurrentPoint;

        List<string> ErrorDevsLst = new List<string>();
        /// <summary>
        /// Stays null until the first error is appended, so PlaceOverview returns null when every
        /// device was placed.
        /// </summary>
        string ErrorMessage;

        public ChinaDeviceOverview(Project project, PanelStruct panel)
        {
            Prj = project;
            panelStruct = panel;
            LoadUILanguage();
        }

        /// <summary>
        /// Error texts in PlacedDev are looked up through this area, with the DeviceOverview prefix
        /// applied.
        /// </summary>
        private void LoadUILanguage()
        {
            lanArea = UILanguage.GetUILanguage().GetArea("Report");
            lanArea.ClearPrefix();
            lanArea.SetPrefix("DeviceOverview");
        }

        public string PlaceOverview()
        {
            // Must run before GetSpareDevPages, which reads Panelpages.
            Panelpages = Prj.Pages.Where(page=>page.Properties.DESIGNATION_FULLPLANT_WITHPREFIX==panelStruct.FullPlant).ToList();
            GetSpareDevPages();
            GetDevices();
            return ErrorMessage;
        }

        PanelStruct panelStruct { get; set; }

        Project Prj { get; set; }
        /// <summary>
        /// Keeps main functions of category 600 whose zh-CN function definition group name and
        /// definition name contain the switch texts, then places them.
        /// </summary>
        private void GetDevices()
        {
            DMObjectsFinder dMObjectsFinder = new DMObjectsFinder(Prj);
            FunctionsFilter functionsFilter = new FunctionsFilter();
            FunctionBasePropertyList functionBasePropertyList = new FunctionBasePropertyList();
            functionBasePropertyList.DESIGNATION_FULLPLANT = panelStruct.Plantwithout;
            functionsFilter.SetFilteredPropertyList(functionBasePropertyList);
            var functions = dMObjectsFinder.GetFunctions(functionsFilter, false).Where(t=>t.IsMainFunction);
            List<Function> SwitchFunctions = new System.Collections.Generic.List<Function>();
            foreach (var func in functions)
            {
                if (func.Category== (Function.Enums.Category)600)
                {
                    var definitionGroupName = func.FunctionDefinition.GroupName.GetStringToDisplay(ISOCode.Language.L_zm_CN);
                    if (definitionGroupName.Contains("开关/按钮,"))
                    {
                        var definitionName= func.FunctionDefinition.Name.GetStringToDisplay(ISOCode.Language.L_zm_CN);
                        if (definitionName.Contains("开关,"))
                        {
                            SwitchFunctions.Add(func);
                        }
                    }
                }
            }
            // A first page is fetched only when at least one switch exists, so with no switches no
            // spare page is consumed.
            if (SwitchFunctions.Any())
            {
                GetPage();
                PlacedOverview(SwitchFunctions);
            }
            // Deletes the spare pages GetPage did not hand out; with no switches pageindex is 0
            // and every spare page is removed.
            for (int i = pageindex; i < SpareOverviewPages.Count(); i++)
            {
                SpareOverviewPages[i].Remove();
            }
        }

        void PlacedOverview(System.Collections.Generic.List<Function> Devs)
        {

            List<Group> groups = new System.Collections.Generic.List<Group>();

            //放置设备
            foreach (Function fun in Devs)
            {
                if (CurrentPoint.Y < endY) GetPage();
                Group group = PlacedDev(fun, CurrentPage, CurrentPoint);
                if (group != null)
                {
                    // Index 0 is used as the low corner, whose Y is the bottom compared against
                    // endY, and index 1 as the high corner, whose X is the right edge; outVector
                    // is therefore the group's top-left corner.
                    var outPut = EplanCommonFunction.GetGroupOutPoint(group);
                    var outVector = new PointD(outPut[0].X, outPut[1].Y);
                    // The group runs below the bottom limit, so it moves to a new page and is
                    // realigned so its top-left corner lands on the start point.
                    if (outPut[0].Y < endY)
                    {
                        GetPage();
                        group.Page = CurrentPage;
                        group.Location = CurrentPoint;
                        outPut = EplanCommonFunction.GetGroupOutPoint(group);
                        outVector = new PointD(outPut[0].X, outPut[1].Y);
                        group.Location = new PointD(group.Location.X - outVector.X + CurrentPoint.X, group.Location.Y - outVector.Y + CurrentPoint.Y);
                        outPut = EplanCommonFunction.GetGroupOutPoint(group);
                    }
                    // Example: a first group at (16,284) with right edge 150 and bottom 240 fits
                    // left of 216, so the next point becomes (216,284) and rowY becomes 240.
                    if (CurrentPoint.X == startponit.X)
                    {
                        // A group wider than the first column takes the whole row, so the next
                        // group starts in the first column below it.
                        if (outPut[1].X > secondcolumnX)
                        {
                            //换行
                            CurrentPoint = new PointD(startponit.X, outPut[0].Y - rowdistance);
                        }
                        else
                        {
                            //换列并更新行坐标
                            CurrentPoint = new PointD(secondcolumnX, CurrentPoint.Y);
                            rowY = outPut[0].Y;
                        }
                    }
                    else if (CurrentPoint.X == secondcolumnX)
                    {
                        // The next row starts below the lower of the two groups; continuing the
                        // example, a second group with bottom 250 gives rowY 240 < 250, so the
                        // next point is (16,232).
                        if (rowY < outPut[0].Y)
                            CurrentPoint = new PointD(startponit.X, rowY - rowdistance);
                        else
                            CurrentPoint = new PointD(startponit.X, outPut[0].Y - rowdistance);
                        // A second-column group that passes endX is moved to the start of the next
                        // row, on a new page if that row is below endY, and the following row
                        // starts below it.
                        if (outPut[1].X > endX)
                        {
                            if (CurrentPoint.Y < endY) GetPage();
                            group.Page = CurrentPage;
                            group.Location = CurrentPoint;
                            outPut = EplanCommonFunction.GetGroupOutPoint(group);
                            outVector = new PointD(outPut[0].X, outPut[1].Y);
                            group.Location = new PointD(group.Location.X - outVector.X + CurrentPoint.X, group.Location.Y - outVector.Y + CurrentPoint.Y);
                            outPut = EplanCommonFunction.GetGroupOutPoint(group);

                            // If the group still reaches below endY after that move, it goes onto
                            // a fresh page and is realigned there.
                            if (outPut[0].Y < endY)
                            {
                                GetPage();
                                group.Page = CurrentPage;
                                group.Location = CurrentPoint;
                                outPut = EplanCommonFunction.GetGroupOutPoint(group);
                                outVector = new PointD(outPut[0].X, outPut[1].Y);
                                group.Location = new PointD(group.Location.X - outVector.X + CurrentPoint.X, group.Location.Y - outVector.Y + CurrentPoint.Y);
                                outPut = EplanCommonFunction.GetGroupOutPoint(group);
                            }
                            CurrentPoint = new PointD(startponit.X, outPut[0].Y - rowdistance);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 放置设备并返回如果设备全矩
        /// </summary>
        Group PlacedDev(Function mainfunction, Page page, PointD point)
        {
            // Devices without an article or without a group symbol macro are skipped with a
            // message, and PlacedOverview leaves CurrentPoint unchanged for a null result.
            if (mainfunction.ArticleReferences.Any()==false)
            {
                ErrorMessage += mainfunction.Name + " " + lanArea["无部件"] + "\n";
                return null;

            }
            // Only the first article reference supplies the macro.
            var artile = mainfunction.ArticleReferences[0];

            if (artile.Properties.ARTICLE_GROUPSYMBOLMACRO.IsEmpty)
            {
                ErrorMessage += mainfunction.Name + " " + lanArea["无部件宏"] + "\n";
                return null;
            }

            Settings macroSettings = new Settings();
            string winmacro = artile.Properties.ARTICLE_GROUPSYMBOLMACRO.ToString();
            Insert winMacroIns = new Insert();
            int variantNo = 0;
            try
            {
                // Inserts variant 0 of the macro's overview representation on the given page, with
                // point as the handle.
                var macroObjs = winMacroIns.WindowMacro(winmacro
                    , WindowMacro.Enums.RepresentationType.Overview, variantNo, page, point, Insert.MoveKind.PointIsHandle);
                // Functions are taken both directly from the insert result and from groups inside
                // it, so the renaming below also reaches nested ones.
                var functions = macroObjs.OfType<Function>().ToList();
                var macroGroups = macroObjs.OfType<Group>();
                foreach (var gro in macroGroups)
                {
                    functions.AddRange(EplanCommonFunction.GetFunctionsInGroups(gro));
                }
                Group group;
                // A single returned group is reused; otherwise all inserted placements are wrapped
                // in a new group so they can be measured and moved together.
                if (macroObjs.Count() == 1 && macroObjs.First() is Group)
                    group = macroObjs[0] as Group;
                else
                {
                    group = new Group();
                    group.Create(macroObjs.OfType<Placement>().ToArray());
                }
                PointD[] pnts = EplanCommonFunction.GetGroupOutPoint(group);
                PointD pointD = new PointD((pnts[0].X), pnts[1].Y);
                // Moves the group so its bounding corner lands on CurrentPoint, as the later
                // realignments do; later code always reads the group's bounds again after the
                // move.
                group.Location = new PointD(group.Location.X - pointD.X + CurrentPoint.X, group.Location.Y - pointD.Y + CurrentPoint.Y);
                pnts = EplanCommonFunction.GetGroupOutPoint(group);

                NameService nameService = new NameService();
                foreach (var item in functions)
                {
                    // Inserted functions take the main function's name and name parts and are
                    // marked as not main, so the device keeps a single main function.
                    item.Name = mainfunction.Name;
                    item.IsMainFunction = false;
                    item.NameParts = mainfunction.NameParts;
                }
                // Visible names are adjusted in a second loop, only after every inserted function
                // carries the new name.
                foreach (var item in functions)
                {
                    nameService.AdjustVisibleName(item.Page, item);
                }
                EplanCommonFunction.UpdateDevice(mainfunction);
                return group;
            }
            catch (Exception e)
            {
                // Any exception during insertion, grouping or renaming is reported with its
                // message, and the device gets no layout step.
                ErrorMessage += mainfunction.Name + " " + lanArea["宏放置失败,错误原因："] + e.Message+ "\n";
                return null;
            }
        }

        /// <summary>
        /// 获取没有放置图框的可用页面
        /// </summary>
        void GetSpareDevPages()
        {
            // Only overview pages are candidates; a page counts as spare when it is empty or none
            // of its functions has one of the listed categories.
            var SpareOverviewpages = Panelpages.Where(page => page.PageType == DocumentTypeManager.DocumentType.Overview);
            foreach (var item in SpareOverviewpages)
            {
                if (item.AllPlacements.Length == 0)
                {
                    SpareOverviewPages.Add(item);
                }
                else if (item.Functions.All(t => t.Category != (Function.Enums.Category)301 
                && t.Category != (Function.Enums.Category)300 && t.Category != (Function.Enums.Category)100
                && t.Category != (Function.Enums.Category)104 && t.Category != (Function.Enums.Category)1303))
                {
                    SpareOverviewPages.Add(item);
                }
            }
        }


        /// <summary>
        /// 获取没有放置图框的可用页面
        /// </summary>
        void GetPage()
        {
            MultiLangString multiLangString = new MultiLangString();
            multiLangString.AddString(ISOCode.Language.L_en_US, "SWITCH OVERVIEW");
            multiLangString.AddString(ISOCode.Language.L_zm_CN, "把手接线图");

            // Equivalent to pageindex < Count; spare pages are used in order, and each is cleared
            // of all placements before reuse.
            if (SpareOverviewPages.Count >= pageindex + 1)
            {
                var page = SpareOverviewPages[pageindex++];
                page.Properties[new AnyPropertyId(11011)] = multiLangString;
                page.RemoveSubPlacements(page.AllPlacements);
                CurrentPage = page;
            }
            else
            {
                // With no spare page left, a new overview page is created carrying only the
                // non-empty designation parts of the panel.
                Page page = new Page();
                PagePropertyList pagePropertyList = new PagePropertyList();
                if(!string.IsNullOrEmpty(panelStruct.Plant1))
                    pagePropertyList.DESIGNATION_PLANT = panelStruct.Plant1;
                if (!string.IsNullOrEmpty(panelStruct.Plant2))
                    pagePropertyList.DESIGNATION_SUBPLANT1 = panelStruct.Plant2;
                if (!string.IsNullOrEmpty(panelStruct.Functionalassignment1))
                    pagePropertyList.DESIGNATION_FUNCTIONALASSIGNMENT = panelStruct.Functionalassignment1;
                if (!string.IsNullOrEmpty(panelStruct.Functionalassignment2))
                    pagePropertyList.DESIGNATION_SUBFUNCTIONALASSIGNMENT1 = panelStruct.Functionalassignment2;
                if (!string.IsNullOrEmpty(panelStruct.Place1))
                    pagePropertyList.DESIGNATION_PLACEOFINSTALLATION = panelStruct.Place1;
                if (!string.IsNullOrEmpty(panelStruct.Place2))
                    pagePropertyList.DESIGNATION_SUBPLACEOFINSTALLATION1 = panelStruct.Place2;

                page.Create(Prj, DocumentTypeManager.DocumentType.Overview, pagePropertyList);//创建页时输入页属性
                page.Properties[new AnyPropertyId(11011)] = multiLangString;
                CurrentPage = page;
            }
            // Both branches end here, so reused and new pages get the same property values and the
            // layout restarts at the top-left.
            CurrentPage.Properties[new AnyPropertyId(11901), 100] = 2;
            CurrentPage.Properties[new AnyPropertyId(11901), 101] = 1;
            CurrentPoint = startponit;
            // Clears the previous page's row bottom; the first group placed in the first column
            // sets it again.
            rowY = double.MaxValue;
        }
    }
}
