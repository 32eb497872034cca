/*
 * Builds the accessory-device overview pages for one panel. PlaceOverview collects the project
 * pages of the panel's plant, marks the overview pages that are empty or hold no overview
 * functions as reusable, then finds the panel's main functions and sorts terminals, buttons and
 * switches into separate lists. Each list is grouped by identical parts, and the overview macro of
 * each device is inserted down the page. CurrentPage, CurrentPoint and pageindex are shared across
 * calls, so each insertion continues where the last one ended and a new page is taken once the
 * drop point passes the bottom limit. Unused reusable pages are deleted at the end, and placement
 * or header failures are collected in a localized error text that is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplAddin.Addin1.PlaceDevice;
using static Eplan.EplApi.DataModel.MasterData.WindowMacro.Enums;






namespace Eplan.EplAddin.Addin1.Report
{
    /// <summary>
    /// 海外设备清册
    /// </summary>
    class OverseasDeviceOverview
    {
        /// <summary>
        /// Localized text area "Report" with prefix "DeviceOverview"; its indexer supplies the
        /// phrases appended to ErrorMessage.
        /// </summary>
        UILanguageArea lanArea;
        List<Page> Panelpages;//根据屏型取得的页表
        /// <summary>
        /// Overview pages of this panel that may be cleared and refilled; GetPage hands them out in
        /// list order before it creates any new page.
        /// </summary>
        private List<Page> SpareOverviewPages = new List<Page>();
        private Page CurrentPage;
        /// <summary>
        /// Lowest Y a main-form group may reach; once CurrentPoint.Y falls below it, the group is
        /// moved to the next page.
        /// </summary>
        private double endY = 30;
        /// <summary>
        /// Point where the next macro is aligned on CurrentPage; DrawPageTitle resets it to (12,
        /// 276) and each insertion moves it down.
        /// </summary>
        private PointD CurrentPoint;
        /// <summary>
        /// Count of spare pages already handed out by GetPage; pages from this index on are deleted
        /// after placement.
        /// </summary>
        private int pageindex = 0;
        /// <summary>
        /// Stays null until the first problem; each problem adds one line of the form "name
        /// message".
        /// </summary>
        private string ErrorMessage;
        private List<string> ErrorDevsLst = new List<string>();

        public OverseasDeviceOverview(Project project, PanelStruct panel)
        {
            this.Prj = project;

            panelStruct = panel;
            LoadUILanguage();
        }

        private void LoadUILanguage()
        {
            lanArea = UILanguage.GetUILanguage().GetArea("Report");
            lanArea.ClearPrefix();
            lanArea.SetPrefix("DeviceOverview");
        }
        /// <summary>
        /// The call order matters: Panelpages must be filled before GetSpareDevPages reads it, and
        /// the spare list must exist before GetDevices calls GetPage. The result is null when
        /// nothing failed.
        /// </summary>
        public String PlaceOverview()
        {
            // Pages are matched on the full plant with prefix, while GetDevices filters functions
            // by panelStruct.Plantwithout.
            Panelpages = Prj.Pages.Where(page => page.Properties.DESIGNATION_FULLPLANT_WITHPREFIX == panelStruct.FullPlant).ToList<Page>();
            GetSpareDevPages();
            GetDevices();
            return ErrorMessage;
        }

        //panelstruct
        PanelStruct panelStruct
        {
            get; set;
        }

        Project Prj
        {
            get; set;
        }

        private void GetDevices()
        {
            var eDMObjectsFinder = new DMObjectsFinder(this.Prj);
            var eFunctionsFilter = new FunctionsFilter();
            var functionBasePropertyList = new FunctionBasePropertyList();
            functionBasePropertyList.DESIGNATION_FULLPLANT = panelStruct.Plantwithout;

            eFunctionsFilter.SetFilteredPropertyList(functionBasePropertyList);

            // Only main functions under the panel's plant are used. Terminals go straight to
            // otherdevices. Devices are sorted by the zh_CN display text of their function
            // definition. All other categories are skipped.
            var enumerable = eDMObjectsFinder.GetFunctions(eFunctionsFilter, false).Where(t => t.IsMainFunction);

            List<Function> switches = new List<Function>();
            List<Function> alarmswitches = new List<Function>();
            List<Function> Buttons = new List<Function>();
            List<Function> otherdevices = new List<Function>();
            foreach (var func in enumerable)
            {
                if (func.Category == Function.Enums.Category.cTerminal)
                {
                    otherdevices.Add(func);
                }
                else if (func.Category == Function.Enums.Category.cDevice)
                {
                    if (func.FunctionDefinition.GroupName.GetStringToDisplay(ISOCode.Language.L_zh_CN).Contains("开关/按钮,"))
                    {
                        string funcName = func.FunctionDefinition.Name.GetStringToDisplay(ISOCode.Language.L_zh_CN);
                        // The button test runs first, so a name containing both markers counts as
                        // a button. Devices in the group that match neither marker are dropped.
                        if (funcName.Contains("按钮,"))
                            Buttons.Add(func);
                        else if (funcName.Contains("开关,"))
                            switches.Add(func);
                    }
                }
            }
            // A first page is prepared only when something will be placed. The spare-page cleanup
            // below still runs when nothing is placed.
            if (switches.Any() || Buttons.Any()|| otherdevices.Any())
            {
                GetPage();
            }
            // Switches, then buttons, then other devices share the same running page and point, so
            // each list continues right after the previous one.
            if(switches.Any())
            {


                PlacedOverview(GroupDevice(switches, true), true);

            }
            if (Buttons.Any())
            {


                PlacedOverview(GroupDevice(Buttons, false), false);

            }
            if (otherdevices.Any())
            {

                PlacedOverview(GroupDevice(otherdevices, false), false);

            }
            // Example: with three spare pages and two of them used, pageindex is 2 and only the
            // third is removed. Newly created pages do not advance pageindex.
            for (int i=pageindex;i < SpareOverviewPages.Count;i++)
            {
                SpareOverviewPages[i].Remove();
            }
        }

        /// <summary>
        /// Each device joins the first existing group whose first member matches it, or else starts
        /// a new group, so the input order is kept. A device without parts never matches and always
        /// forms its own group.
        /// </summary>
        private List<List<Function>> GroupDevice(List<Function> devs,bool isSwitch)
        {
            var devslst = new List<List<Function>>();
            foreach (var dev in devs)
            {
                bool flag = false;
                foreach(var grp in devslst)
                {
                    if(isSwitch)
                    {
                        if (CompareSwitchparts(grp[0], dev))
                        {
                            grp.Add(dev);
                            flag = true;
                            break;
                        }
                    }
                    else
                    {
                        if (CompareDeviceparts(grp[0], dev))
                        {
                            grp.Add(dev);
                            flag = true;
                            break;
                        }
                    }
                }
                if(!flag)
                {
                    devslst.Add(new List<Function>() { dev });
                }
            }
            return devslst;
        }

        private bool CompareDeviceparts(Function func1, Function func2)
        {
            // Both functions need at least one part, the same number of parts, and the same part
            // at every position. Order counts, so parts [A, B] do not match [B, A].
            if (func1.ArticleReferences.Count() != 0 && func2.ArticleReferences.Count() != 0 && func1.ArticleReferences.Count() == func2.ArticleReferences.Count())
            {
                for (int i = 0; i < func1.ArticleReferences.Count(); i++)
                {
                    if (!PartRef.IsSamePartRef(func1.ArticleReferences[i], func2.ArticleReferences[i]))
                        return false;
                }
                return true;
            }
            return false;
        }

        private bool CompareSwitchparts(Function func1, Function func2)
        {
            if (func1.ArticleReferences.Count() != 0 && func2.ArticleReferences.Count() != 0 && func1.ArticleReferences.Count() == func2.ArticleReferences.Count())
            {
                for (int i = 0; i < func1.ArticleReferences.Count(); i++)
                {
                    if (!PartRef.IsSamePartRef(func1.ArticleReferences[i], func2.ArticleReferences[i]))
                        return false;
                }
                // Switches must also agree on FUNC_TYPE indices 0 through 10.
                for (int i = 0; i < 11; i++)
                {
                    if(func1.Properties.FUNC_TYPE[i]!=func2.Properties.FUNC_TYPE[i])
                        return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// In each group, the first device placed successfully uses the main form and later ones
        /// use the sub form. If the first device fails, the next one is tried as the main form.
        /// </summary>
        private void PlacedOverview(List<List<Function>> GroupDevs,bool isSwitch)
        {

            List<Group> DevGroups = new List<Group>();

            foreach (var DevGrp in GroupDevs)
            {
                var DevGrps = new List<Group>();
                bool IsPlaceformain = false;
                foreach (var dev in DevGrp)
                {
                    if (!IsPlaceformain)
                    {
                        Group DevGroup = PlacedDev(dev, true, CurrentPage, CurrentPoint);
                        if (DevGroup != null)
                        {
                            IsPlaceformain = true;
                            DevGrps.Add(DevGroup);

                            // PlacedDev has already moved CurrentPoint below the new group. If
                            // that point is under endY, the group is moved to the start point of a
                            // fresh page using the same corner alignment as in PlacedDev, and
                            // CurrentPoint is then read from the moved outline.
                            if (CurrentPoint.Y < endY)
                            {
                                GetPage();
                                DevGroup.Page = CurrentPage;
                                DevGroup.Location = CurrentPoint;
                                PointD[] pointds = EplanCommonFunction.GetGroupOutPoint(DevGroup);
                                PointD OuterPoint = new PointD(pointds[0].X, pointds[1].Y);
                                DevGroup.Location = new PointD(DevGroup.Location.X - OuterPoint.X + CurrentPoint.X, DevGroup.Location.Y - OuterPoint.Y + CurrentPoint.Y);
                                pointds = EplanCommonFunction.GetGroupOutPoint(DevGroup);
                                CurrentPoint = pointds[0];
                            }
                            if(isSwitch)
                            {
                                // A page that receives a switch gets FUNC_PLCNO index 100 set to
                                // 2. GetPage sets it to 0 on every page it hands out.
                                CurrentPage.Properties.FUNC_PLCNO[100] = 2;
                            }
                        }
                    }
                    else
                    {
                        Group SubDevGrp = PlacedDev(dev, false, CurrentPage, CurrentPoint);
                        if (SubDevGrp != null)
                        {
                            DevGrps.Add(SubDevGrp);

                            // A sub-form group that runs past the limit is removed and placed
                            // again on the new page, this time in main form, instead of being
                            // moved.
                            if (CurrentPoint.Y < 30)
                            {
                                SubDevGrp.Remove();
                                GetPage();
                                SubDevGrp = PlacedDev(dev, true, CurrentPage, CurrentPoint);
                            }
                            if (isSwitch)
                            {
                                CurrentPage.Properties.FUNC_PLCNO[100] = 2;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Inserts the overview window macro of the function's first part, aligns it at
        /// CurrentPoint and advances that point. It returns the placed group, or null after adding
        /// a line to ErrorMessage.
        /// </summary>
        private Group PlacedDev(Function mainfunction, bool ismainform, Page page, PointD point)
        {
            if (!mainfunction.ArticleReferences.Any())
            {
                ErrorMessage += mainfunction.Name + " " + lanArea["无部件"] + "\n";
                return null;
            }
            var artref = mainfunction.ArticleReferences[0];
            if (artref.Properties.ARTICLE_GROUPSYMBOLMACRO.IsEmpty)
            {
                ErrorMessage += mainfunction.Name + " " + lanArea["无部件宏"] + "\n";
                return null;
            }
            Settings setting = new Settings();

            string mMacro = artref.Properties.ARTICLE_GROUPSYMBOLMACRO.ToString();

            Insert insServ = new Insert();

            int formvalue = 0;
            if (!ismainform)
                formvalue = 1;
            try
            {
                // Variant 0 is the main form and variant 1 the sub form, inserted at the given
                // point in absolute coordinates.
                var placements = insServ.WindowMacro(mMacro, RepresentationType.Overview, formvalue, page, point, Insert.MoveKind.Absolute);

                List<Function> funcs = placements.OfType<Function>().ToList();
                IEnumerable<Group> groups = placements.OfType<Group>();
                foreach (var grp in groups)
                {
                    funcs.AddRange(EplanCommonFunction.GetFunctionsInGroups(grp));
                }
                Group insertedPlacements;
                // A single returned group is reused as is. Otherwise all placements are wrapped in
                // a new group so they can be measured and moved as one unit.
                if (placements.Count() == 1 && placements.First() is Group)
                {
                    insertedPlacements = (Group)placements[0];
                }
                else
                {
                    insertedPlacements = new Group();
                    insertedPlacements.Create(placements.OfType<Placement>().ToArray());
                }
                // The corner is built from the X of the first outline point and the Y of the
                // second. Example: corner (20, 250) with CurrentPoint (12, 276) shifts Location by
                // (-8, +26), putting the corner on CurrentPoint. CurrentPoint then becomes the new
                // first outline point.
                PointD[] pointds = EplanCommonFunction.GetGroupOutPoint(insertedPlacements);
                PointD OuterPoint = new PointD(pointds[0].X, pointds[1].Y);
                insertedPlacements.Location = new PointD(insertedPlacements.Location.X - OuterPoint.X + CurrentPoint.X, insertedPlacements.Location.Y - OuterPoint.Y + CurrentPoint.Y);
                pointds = EplanCommonFunction.GetGroupOutPoint(insertedPlacements);
                CurrentPoint = pointds[0];

                var nameService = new NameService();
                // Every function from the macro, including those nested in groups, takes the main
                // function's name and name parts and is marked non-main, so each shows as the same
                // device. Visible names are adjusted only after all functions are renamed.
                foreach (var func in funcs)
                {
                    func.Name = mainfunction.Name;
                    func.IsMainFunction = false;
                    func.NameParts = mainfunction.NameParts;
                }
                foreach (var func in funcs)
                {
                    nameService.AdjustVisibleName(func.Page, func);
                }
                EplanCommonFunction.UpdateDevice(mainfunction);
                return insertedPlacements;
            }
            catch (Exception ex)
            {
                // Any exception during insertion, moving or renaming is recorded with the device
                // name, and null tells the caller to skip this device.
                ErrorMessage += mainfunction.Name + " " + lanArea["宏放置失败,错误原因："] + ex.Message  + "\n";
                return null;
            }
        }
        /// <summary>
        /// A page counts as reusable when it has no placements at all, or when none of its
        /// functions is an overview main, sub, device or terminal.
        /// </summary>
        private void GetSpareDevPages()
        {
            var pages = Panelpages.Where(page => page.PageType == DocumentTypeManager.DocumentType.Overview);
            foreach (var page in pages)
            {
                if (page.AllPlacements.Count() == 0)
                {
                    SpareOverviewPages.Add(page);
                }
                else
                {
                    if (page.Functions.All(t => t.Category != Eplan.EplApi.DataModel.Function.Enums.Category.cOverviewMain && t.Category!=Eplan.EplApi.DataModel.Function.Enums.Category.cOverviewSub && t.Category!=Eplan.EplApi.DataModel.Function.Enums.Category.cOverviewDevice && t.Category!=Eplan.EplApi.DataModel.Function.Enums.Category.cOverviewTerminal))
                    {
                        SpareOverviewPages.Add(page);
                    }
                }
            }
        }
        /// <summary>
        /// Reuses the next spare page after clearing all its placements, or creates a new overview
        /// page. Either way it sets the title, draws the header (which resets CurrentPoint) and
        /// makes the page CurrentPage.
        /// </summary>
        private  void GetPage()
        {
            MultiLangString pagetitle = new MultiLangString();
            pagetitle.AddString(ISOCode.Language.L___, "ACCESSARIES MATERIAL LIST");
            pagetitle.AddString(ISOCode.Language.L_zh_CN, "附件设备列表");

            // pageindex advances only when a spare page is reused.
            if (SpareOverviewPages.Count>=pageindex+1)
            {
                var page = SpareOverviewPages[pageindex++];
                page.Properties.PAGE_TITLE[0] = pagetitle;
                page.RemoveSubPlacements(page.AllPlacements);
                DrawPageTitle(page);
                CurrentPage = page;
                CurrentPage.Properties.FUNC_PLCNO[100] = 0;
            }
            else
            {
                Page NewPage = new Page();
                PagePropertyList pagepro = new PagePropertyList();

                // New pages take only the designation parts that panelStruct actually sets; empty
                // parts are left unset.
                if (!string.IsNullOrEmpty(panelStruct.Plant1))
                {
                    pagepro.DESIGNATION_PLANT = panelStruct.Plant1;
                }
                if (!string.IsNullOrEmpty(panelStruct.Plant2))
                {
                    pagepro.DESIGNATION_SUBPLANT1 = panelStruct.Plant2;
                }
                if (!string.IsNullOrEmpty(panelStruct.Functionalassignment1))
                {
                    pagepro.DESIGNATION_FUNCTIONALASSIGNMENT = panelStruct.Functionalassignment1;
                }
                if (!string.IsNullOrEmpty(panelStruct.Functionalassignment2))
                {
                    pagepro.DESIGNATION_SUBFUNCTIONALASSIGNMENT1 = panelStruct.Functionalassignment2;
                }
                if (!string.IsNullOrEmpty(panelStruct.Place1))
                {
                    pagepro.DESIGNATION_PLACEOFINSTALLATION = panelStruct.Place1;
                }
                if (!string.IsNullOrEmpty(panelStruct.Place2))
                {
                    pagepro.DESIGNATION_SUBPLACEOFINSTALLATION1 = panelStruct.Place2;
                }

                NewPage.Create(Prj, DocumentTypeManager.DocumentType.Overview, pagepro);
                NewPage.Properties.PAGE_TITLE[0] = pagetitle;
                DrawPageTitle(NewPage);
                CurrentPage = NewPage;
                CurrentPage.Properties.FUNC_PLCNO[100] = 0;
                // Index 101 is set to 1 only on pages created here, never on reused ones.
                CurrentPage.Properties.FUNC_PLCNO[101] = 1;
                
            }
        }
        /// <summary>
        /// The header macro is inserted with its origin at (12, 288). Content starts at (12, 276),
        /// and this point is set even when the header fails, so placement can still go ahead.
        /// </summary>
        private void DrawPageTitle(Page page)
        {
            try
            {
                String macroPath = "$(MD_MACROS)\\AGraph\\MacroListTitle.ema";
                PointD Location = new PointD(12, 288);
                Insert insert = new Insert();
                var macroelements = insert.WindowMacro(macroPath, RepresentationType.Overview, 0, page, Location, Insert.MoveKind.Absolute);
                // The header elements are wrapped in a new group unless exactly one element came
                // back or the first element is already a group.
                if (macroelements.Count() != 1 && macroelements.First() is Group == false)
                {
                    Group newGroup = new Group();
                    newGroup.Create(macroelements.OfType<Placement>().ToArray());
                }
                CurrentPoint = new PointD(12, 276);
            }
            catch (Exception)
            {
                ErrorMessage += page.Name + " " + lanArea["页面生成表头失败"] + "\n" ;
                CurrentPoint = new PointD(12, 276);
            }
        }
    }
}
