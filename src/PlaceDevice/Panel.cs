/*
 * Builds a model of one cabinet's mounting layout from a project, then places its unplaced parts.
 * The constructor finds the one cabinet function for the plant designation. It reads the mounting
 * areas on that cabinet's layout page into rails and a front plate, and files the page's function
 * graphics under those areas. It then groups the plant's article references by full device tag
 * into terminal strips, links and plain devices. Devices are attached to a rail or the front
 * plate, or kept in the unplaced, other, spare-link or wrong-placed lists. The unplaced list feeds
 * a filtered, sorted view that listeners follow through RefreshUnplacedDevice, and PlacedAllRail
 * writes counts, removes wrong graphics and has each rail place its devices under temporary layout
 * settings.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eplan.EplAddin.Addin1.PlaceDevice
{
    /// <summary>
    /// 面板
    /// </summary>
    public class Panel
    {
        /// <summary>
        /// 面板信息数据
        /// </summary>
        private PanelStruct panelInfo;
        /// <summary>
        /// 导轨列表
        /// </summary>
        private List<Rail> _rails = new List<Rail>();
        /// <summary>
        /// 所有的布置设备
        /// </summary>
        private List<Device> _alldevs = new List<Device>();
        /// <summary>
        /// 未布置的设备
        /// </summary>
        private List<Device> _unplacedDevices = new List<Device>();
        /// <summary>
        /// 未安装的设备更具筛选条件
        /// </summary>
        private List<Device> _unplacedDeviceswithFilter = new List<Device>();
        /// <summary>
        /// 其他设备
        /// </summary>
        private List<Device> _otherDevices = new List<Device>();

        /// <summary>
        /// 是否显示指定类型的挂件，筛选类型
        /// </summary>
        private bool[] _filter = new bool[Enum.GetValues(typeof(DeviceType)).Length];
        /// <summary>
        /// 错误放置的出图功能块
        /// </summary>
        private List<Function> _wrongPlaced = new List<Function>();
        /// <summary>
        /// 面板项目
        /// </summary>
        private Project prj;
        /// <summary>
        /// 屏柜功能
        /// </summary>
        private Function _plate;
        /// <summary>
        /// 未放置的挂件的放置顺序输出类型
        /// </summary>
        private OrderType _ordertype;

        /// <summary>
        /// 预留的概览连接列表
        /// </summary>
        private List<Link> _spareLinkOverview = new List<Link>();

        /// <summary>
        /// 预留的布置连接列表
        /// </summary>
        private List<Link> _spareLinkLayout = new List<Link>();

        /// <summary>
        /// 布置的元件
        /// </summary>
        private List<ArticleReference> placedPartrefs;

        /// <summary>
        /// 概览连接
        /// </summary>
        private LinkOverview linkoverview;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="prj">面板项目</param>
        /// <param name="panelInfo">面板信息</param>
        public Panel(Project prj, PanelStruct panelInfo)
        {
            // PanelInfo and Prj are set first because GetPlate and GetDevices search Prj by
            // PanelInfo.Plantwithout.
            PanelInfo = panelInfo;
            Prj = prj;
            Linkoverview = new LinkOverview(prj, this);
            // The call order matters. GetPlate sets Plate, which LayoutPage reads. GetPlacedArea
            // then fills Rails and Frontplate, and GetPlacedFunctioninRail and GetDevices test
            // positions against them. GetPlate and GetPlacedArea throw instead of returning false,
            // so construction fails when there is not exactly one cabinet or there is no mounting
            // area.
            GetPlate();
            GetPlacedArea();
            GetPlacedFunctioninRail();
            GetDevices();
            // Runs only after GetPlacedFunctioninRail has filled each rail's PlacedFuncs and
            // GetDevices has filled its PlacedDevices.
            foreach (var item in Rails)
            {
                item.OrderFuncsWithPlacedOrder();
            }
            // The factories add to UnplacedDevices in place, which does not refilter. Assigning
            // the sorted copy through the setter rebuilds UnplacedDeviceswithFilter and raises
            // RefreshUnplacedDevice.
            UnplacedDevices = UnplacedDevices.OrderBy(i => i.Fullname).ToList();
            // OtherDevices has no filtered view, so sorting it here only changes its display
            // order.
            OtherDevices = OtherDevices.OrderBy(i => i.Fullname).ToList();
        }
        #region 属性

        /// <summary>
        /// 面板信息
        /// </summary>

        public PanelStruct PanelInfo
        {
            get
            {
                return panelInfo;
            }

            set
            {
                panelInfo = value;
            }
        }
        /// <summary>
        /// 屏柜功能
        /// </summary>
        public Function Plate
        {
            get
            {
                return _plate;
            }

            set
            {
                _plate = value;
            }
        }
        /// <summary>
        /// 导轨列表
        /// </summary>
        public List<Rail> Rails
        {
            get
            {
                return _rails;
            }

            set
            {
                _rails = value;
            }
        }
        /// <summary>
        /// 院里图化的布置页
        /// </summary>
        public Page LayoutPage
        {
            get
            {
                // Read from Plate each time, so it is usable only after GetPlate has set Plate.
                // Before that the field is null and this getter throws.
                return Plate.Page;
            }
        }
        /// <summary>
        /// 有效的挂件数
        /// </summary>
        public List<Device> Alldevs
        {
            get
            {
                return _alldevs;
            }

            private set
            {
                _alldevs = value;
            }
        }
        /// <summary>
        /// 未布置的挂件列表
        /// </summary>
        public List<Device> UnplacedDevices
        {
            get
            {
                return _unplacedDevices;
            }

            // Replacing the whole list reruns filtering and sorting, so the filtered view and its
            // listeners stay in step. Changing the list in place does not do this, and such
            // callers run GetUnplacedDeviceswithFilter themselves.
            set
            {
                _unplacedDevices = value;
                GetUnplacedDeviceswithFilter();
            }
        }
        /// <summary>
        /// 其他类型挂件
        /// </summary>
        public List<Device> OtherDevices
        {
            get
            {
                return _otherDevices;
            }

            private set
            {
                _otherDevices = value;
            }
        }
        /// <summary>
        /// 未布置挂件通过筛选
        /// </summary>
        public List<Device> UnplacedDeviceswithFilter
        {
            get
            {
                return _unplacedDeviceswithFilter;
            }

            private set
            {
                _unplacedDeviceswithFilter = value;
            }
        }
        /// <summary>
        /// 刷新未放置的挂件
        /// </summary>
        public event Action RefreshUnplacedDevice;
        /// <summary>
        /// 过滤规则
        /// </summary>
        private bool[] Filter
        {
            get
            {
                return _filter;
            }

            // The array holds one flag per DeviceType value and starts all false, so the filtered
            // view stays empty until SetFilter turns a type on.
            set
            {
                _filter = value;
            }
        }
        /// <summary>
        /// 未放置的挂件的放置顺序输出类型
        /// </summary>
        public OrderType Ordertype
        {
            get
            {
                return _ordertype;
            }

            // Changing the sort order rebuilds the filtered view at once and raises the refresh
            // event.
            set
            {
                _ordertype = value;
                GetUnplacedDeviceswithFilter();
            }
        }
        /// <summary>
        /// 全部的功能块
        /// </summary>
        public List<Function> AllPlacedFunctions { get; set; }
        /// <summary>
        /// 布置的元件
        /// </summary>
        public List<ArticleReference> PlacedPartrefs
        {
            get
            {
                return placedPartrefs;
            }

            set
            {
                placedPartrefs = value;
            }
        }
        /// <summary>
        /// 错误放置的挂件
        /// </summary>
        public List<Function> WrongPlaced
        {
            get
            {
                return _wrongPlaced;
            }

            set
            {
                _wrongPlaced = value;
            }
        }
        /// <summary>
        /// 前安装板
        /// </summary>
        public FrontPlate Frontplate { get; private set; }
        /// <summary>
        /// 预留的概览连接列表
        /// </summary>
        public List<Link> SpareLinkOverview
        {
            get
            {
                return _spareLinkOverview;
            }

            set
            {
                _spareLinkOverview = value;
            }
        }
        /// <summary>
        /// 预留的布置连接列表
        /// </summary>
        public List<Link> SpareLinkLayout
        {
            get
            {
                return _spareLinkLayout;
            }

            set
            {
                _spareLinkLayout = value;
            }
        }
        /// <summary>
        /// 概览连接
        /// </summary>
        internal LinkOverview Linkoverview
        {
            get
            {
                return linkoverview;
            }

            set
            {
                linkoverview = value;
            }
        }

        /// <summary>
        /// 面板项目
        /// </summary>
        public Project Prj
        {
            get
            {
                return prj;
            }

            private set
            {
                prj = value;
            }
        }

        #endregion

        /// <summary>
        /// 得到屏柜
        /// </summary>
        bool GetPlate()
        {
            // Searches the whole project for Article-category functions whose full plant
            // designation equals this panel's, which is how the cabinet part is found.
            DMObjectsFinder dMObjectsFinder = new DMObjectsFinder(Prj);
            FunctionsFilter filter = new FunctionsFilter();
            filter.Category = Function.Enums.Category.Article;
            FunctionBasePropertyList propertyList = new FunctionBasePropertyList();
            propertyList.DESIGNATION_FULLPLANT = PanelInfo.Plantwithout;
            filter.SetFilteredPropertyList(propertyList);

            var plates = dMObjectsFinder.GetFunctions(filter);
            var actullplates = new List<Function>();
            if (plates.Count() > 0)
            {
                // A candidate counts as the cabinet only if it has exactly one article reference
                // and both its second and third descriptions are non-empty. Both descriptions are
                // read in en-US and compared to fixed category strings.
                foreach (var item in plates)
                {
                    if (item.ArticleReferences.Count() == 1)
                    {
                        if (!item.ArticleReferences[0].Properties.ARTICLE_DESCR2.IsEmpty
                           && !item.ArticleReferences[0].Properties.ARTICLE_DESCR3.IsEmpty)
                        {
                            var descr2 = item.ArticleReferences[0].Properties.ARTICLE_DESCR2.ToMultiLangString().GetString(ISOCode.Language.L_en_US);
                            var descr3 = item.ArticleReferences[0].Properties.ARTICLE_DESCR3.ToMultiLangString().GetString(ISOCode.Language.L_en_US);
                            if (descr2 == "01Cubicle" && descr3 == "18Cubicle_and_Accessory")
                            {
                                actullplates.Add(item);
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }
            }
            // Needs exactly one match. Zero or several matches both throw, so this method never
            // returns false.
            if (actullplates.Count == 1)
            {
                Plate = actullplates[0];
                return true;
            }
            else
            {
                throw new Exception("未找到屏柜布置，请手动放置屏柜布置！");
            }
        }


        /// <summary>
        /// 得到 屏柜的安放区域
        /// </summary>
        bool GetPlacedArea()
        {
            // Resets any filter left on the shared page object before limiting it to Article
            // functions. GetPlacedFunctioninRail resets it again for the same reason.
            LayoutPage.Filter.ResetFilter();
            LayoutPage.Filter.Category = Function.Enums.Category.Article;
            // Mounting areas are article-category functions on the layout page whose zh-CN
            // definition name is 安装面. They must have no article reference and lie inside the
            // cabinet's bounds.
            var platelist = LayoutPage.Functions.Where(i => i.FunctionDefinition.Name.GetString(ISOCode.Language.L_zh_CN) == "安装面" && i.ArticleReferences.Count() == 0 && PlateArea.IsInPlate(i, Plate)).ToList();
            if (platelist.Count == 0)
            {
                throw new Exception("未找到安装区域,请手动放置安装区！");
            }

            foreach (Function item in platelist)
            {
                // An area named FrontPlate or -FrontPlate becomes the front plate, and a later one
                // replaces an earlier one. Every other area becomes a rail.
                if (item.VisibleName == "FrontPlate" || item.VisibleName == "-FrontPlate")
                {
                    Frontplate = new FrontPlate(item, this);
                }
                else
                {
                    var rail = new Rail(item, this);

                    Rails.Add(rail);
                }

            }
            if (Rails.Any())
            {
                // Rails are ordered by Direction, highest first, then by full device tag, with an
                // empty tag sorted as "". Later loops that test positions check rails in this
                // order.
                Rails = Rails.OrderByDescending(f => f.Direction).ThenBy(f => f.PlateBox.Properties.FUNC_DEVICETAG_FULL.IsEmpty ? "" : f.PlateBox.Properties.FUNC_DEVICETAG_FULL.ToString()).ToList();
            }
            return true;
        }
        /// <summary>
        /// 得到布置的设备
        /// </summary>
        void GetDevices()
        {
            DMObjectsFinder finder = new DMObjectsFinder(Prj);
            ArticleReferencesFilter articleRefsFilter = new ArticleReferencesFilter();
            ArticleReferencePropertyList propertyList = new ArticleReferencePropertyList();
            propertyList.DESIGNATION_FULLPLANT = PanelInfo.Plantwithout;
            articleRefsFilter.SetFilteredPropertyList(propertyList);
            // Only references whose owner passes IsUsefullPartref are kept, so article, raceway
            // and category-400 owners drop out here.
            ArticleReference[] alldevs = finder.GetArticleReferences(articleRefsFilter).Where(partref => IsUsefullPartref(partref)).ToArray();
            // References that belong to an article placement are the ones already drawn on a
            // layout page.
            PlacedPartrefs = alldevs.Where(partref => partref.BelongsToArticlePlacement).ToList();
            // Every reference sharing one full device tag with separators forms one group and so
            // one device. Schematic and placement references of the same device therefore land
            // together.
            var Devices = alldevs.GroupBy(partref => partref.Properties.FUNC_DEVICETAG_FULL_WITHSEPARATOR.ToString());
            foreach (var item in Devices)
            {
                // The terminal test runs before the link test, so a group that passes both is
                // built as a terminal strip.
                var group = item.ToList();
                //****************************端子排**************************************
                if (GroupIsTerminal(group))
                {
                    TerminalFactory(group);
                }
                //*************************************连接***********************************
                else if (GroupIsLink(group))
                {
                    LinkFactory(group);
                }
                //***********************************其他设备***********************************************
                else
                {
                    DeviceFactory(group);
                }
            }
        }
        /// <summary>
        /// 挂件工厂
        /// </summary>
        private void TerminalFactory(List<ArticleReference> group)
        {
            // These are the references not belonging to an article placement. A group made only of
            // placement references produces no strip.
            var left = group.Where(p => p.BelongsToArticlePlacement == false).ToList();
            if (!left.Any())
            {
                return;
            }
            // The first reference's cross-referenced objects stand for the whole group. Without a
            // master terminal among them, every schema-graphic function and terminal strip found
            // there goes to WrongPlaced for PlacedAllRail to delete.
            var mtlist = group[0].CrossReferencedObjectsAll.OfType<Terminal>()
                .Where(i => i.Category == Function.Enums.Category.Terminal && i.ManualPlacementType == DocumentTypeManager.DocumentType.MasterTerminal).ToList();
            if (!mtlist.Any())
            {
                WrongPlaced.AddRange(group[0].CrossReferencedObjectsAll.OfType<Function>()
                    .Where(f => f.ManualPlacementType == DocumentTypeManager.DocumentType.SchemaGraphic
                    || f.Category == Function.Enums.Category.TerminalStrip));
                return;
            }
            // Exactly one terminal strip function is wanted. None creates a locked strip named
            // after the first master terminal, one is reused, and with several the first is kept
            // and each valid extra is removed from the project.
            var ts = group[0].CrossReferencedObjectsAll.OfType<TerminalStrip>().Where(i => i.Category == Function.Enums.Category.TerminalStrip).ToList();
            int tscount = ts.Count();
            TerminalStrip tmpts;
            if (tscount == 0)
            {
                //生产一个端子排
                tmpts = new TerminalStrip();
                var fd = new FunctionDefinition(Prj, Function.Enums.Category.TerminalStrip, 1, 1);

                tmpts.Create(Prj, fd);
                tmpts.LockDevice(true);
                tmpts.Name = mtlist[0].Name;
                tmpts.NameParts = mtlist[0].NameParts;
            }
            else if (tscount == 1)
            {
                tmpts = ts.First();
            }
            else
            {
                tmpts = ts.First();
                for (int i = 1; i < ts.Count(); i++)
                {
                    if (ts[i].IsValid)
                        ts[i].Remove();
                }
            }
            // A strip without a part gets one, and its reference joins the group. Every later
            // branch can then read tmpts.ArticleReferences[0].
            if (tmpts.ArticleReferences.Count() == 0)
            {
                tmpts.AddArticleReference("PXC.KLM-A", "1", 1);
                group.AddRange(tmpts.ArticleReferences);
            }
            // Recomputed because the group may have just grown by the strip's new reference.
            left = group.Where(p => p.BelongsToArticlePlacement == false).ToList();
            // A strip needs a terminal part to form a TStrip; its own part alone is not offered.
            if (!left.Any(p => p.ParentObject is Terminal)) return;
            // Schema-graphic functions are the strip's drawn layout graphics. With none, all the
            // strip's remaining references form one unplaced TStrip.
            var mf = group[0].CrossReferencedObjectsAll.OfType<Function>().Where(i => i.ManualPlacementType == DocumentTypeManager.DocumentType.SchemaGraphic);
            if (!mf.Any())
            {
                var t = new TStrip(left, this);
                Alldevs.Add(t);
                UnplacedDevices.Add(t);
                return;
            }
            // Graphics of definition Id 2 that carry no part are handled first. The first of them
            // anchors a single TStrip for all remaining references, and any other such graphics
            // become WrongPlaced.
            var prim = mf.Where(i => i.Category == Function.Enums.Category.Function && i.FunctionDefinition.Id == 2);
            var prim1 = prim.Where(p => p.ArticleReferences.Any() == false);
            if (prim1.Any())
            {
                var tmpf = prim1.First();
                var t = new TStrip(left, this);
                Alldevs.Add(t);
                foreach (var item in Rails)
                {
                    // The strip joins the first rail in Rails order whose box holds the anchor
                    // graphic.
                    if (PlateArea.IsInPlate(tmpf, item.PlateBox))
                    {
                        t.PlacedRail = item;
                        item.PlacedDevices.Add(t);
                        t.PlacedRail = item;

                        t.RightPlacedLayout = tmpf;
                        if (prim1.Count() > 1)
                        {
                            WrongPlaced.AddRange(prim1.Except(new Function[] { tmpf }));
                        }
                        return;
                    }
                }
                //不在任何导航轨当中
                OtherDevices.Add(t);
            }
            else
            {
                // Reached when every Id 2 graphic already has a part. If there are no Id 3
                // graphics, the first Id 2 graphic anchors one TStrip as above. When it lies on no
                // rail, the strip is kept only in Alldevs.
                var prim_n = mf.Where(i => i.Category == Function.Enums.Category.Function && i.FunctionDefinition.Id == 3);
                if (!prim_n.Any() && prim.Any())
                {
                    var tmpf = prim.First();
                    var t = new TStrip(left, this);
                    Alldevs.Add(t);
                    foreach (var item in Rails)
                    {
                        if (PlateArea.IsInPlate(tmpf, item.PlateBox))
                        {
                            t.PlacedRail = item;
                            item.PlacedDevices.Add(t);
                            t.PlacedRail = item;

                            t.RightPlacedLayout = tmpf;
                            if (prim.Count() > 1)
                            {
                                WrongPlaced.AddRange(prim.Except(new Function[] { tmpf }));
                            }
                            return;
                        }
                    }
                    //不在任何导轨当中
                }
                else
                {
                    // Otherwise the Id 3 graphics are split per rail, and a graphic whose position
                    // lies in two rails' boxes is listed under both.
                    Dictionary<Rail, List<Function>> dic = new Dictionary<Rail, List<Function>>();
                    foreach (var item in prim_n)
                    {
                        foreach (var rail in Rails)
                        {
                            if (PlateArea.IsInPlate(item, rail.PlateBox))
                            {
                                if (dic.Keys.Any(d => d == rail))
                                {
                                    dic[rail].Add(item);
                                }
                                else
                                {
                                    dic[rail] = new List<Function> { item };
                                }
                            }
                        }
                    }
                    var keys = dic.Keys.ToList();
                    // Inside each rail, graphics are sorted by TStrip.GetTerminalNum, then by
                    // terminal number text. The rails are then sorted by their first graphic the
                    // same way, so terminals fill rails in numeric order.
                    for (int i = 0; i < dic.Count; i++)
                    {
                        dic[keys[i]] = dic[keys[i]].OrderBy(t => TStrip.GetTerminalNum(t)).ThenBy(t => t.Properties.FUNC_PINORTERMINALNUMBER.ToString()).ToList();
                    }

                    dic = dic.OrderBy(t => TStrip.GetTerminalNum(t.Value[0])).ThenBy(t => t.Value[0].Properties.FUNC_PINORTERMINALNUMBER.ToString()).ToDictionary(t => t.Key, t => t.Value);
                    // The strip's own reference is taken out so that only terminal references are
                    // counted and dealt out. It is added back once, to the first rail's strip.
                    left.Remove(tmpts.ArticleReferences[0]);
                    // Terminal references are sorted with the same keys as the graphics, so the
                    // nth terminal meets the nth graphic slot.
                    var leftt = left.OrderBy(t => TStrip.GetTerminalNum((Function)t.ParentObject)).ThenBy(t => ((Function)t.ParentObject).Properties.FUNC_PINORTERMINALNUMBER.ToString()).ToList();
                    foreach (var item in dic)
                    {
                        int artcount = leftt.Count();
                        int devcount = item.Value.Count();
                        TStrip t;
                        // A rail with at least as many graphics as remaining terminals takes them
                        // all and ends the loop. Example: 10 terminals and rails with 4 and 8
                        // graphics give 4 terminals plus the strip reference to the first rail and
                        // 6 to the second.
                        if (devcount >= artcount)
                        {
                            if (item.Key == dic.First().Key)
                            {
                                leftt.Add(tmpts.ArticleReferences[0]);
                            }
                            t = new TStrip(leftt, this);
                            Alldevs.Add(t);

                            t.PlacedRail = item.Key;
                            item.Key.PlacedDevices.Add(t);
                            t.PlacedRail = item.Key;
                            t.RightPlacedLayout = item.Value[0];
                            leftt.Clear();
                            break;
                        }
                        // A rail with fewer graphics takes the next devcount terminals only.
                        // Example: 10 terminals and rails with 4 and 3 graphics give 4, then 3,
                        // and leave 3.
                        var tmplist = leftt.GetRange(0, devcount).ToList();

                        if (item.Key == dic.First().Key)
                        {
                            tmplist.Add(tmpts.ArticleReferences[0]);
                        }
                        left.Add(tmpts.ArticleReferences[0]);

                        t = new TStrip(tmplist, this);
                        Alldevs.Add(t);

                        t.PlacedRail = item.Key;
                        item.Key.PlacedDevices.Add(t);
                        t.PlacedRail = item.Key;
                        t.RightPlacedLayout = item.Value[0];
                        // The used terminals are removed so the next rail starts where this one
                        // stopped.
                        leftt.RemoveRange(0, devcount);
                    }
                    // Terminals left after every rail is filled form an unplaced TStrip. When no
                    // graphic lies on a rail, the strip's own reference goes with them.
                    if (leftt.Any())
                    {
                        //处理多出来的跨栏，理论不可能存在
                        if (!dic.Any()) leftt.Add(tmpts.ArticleReferences[0]);
                        // When no Id 3 graphic lies on any rail, the loop above does nothing, and
                        // this single unplaced strip receives all terminals plus the strip
                        // reference.
                        var t = new TStrip(leftt, this);
                        Alldevs.Add(t);
                        UnplacedDevices.Add(t);
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// 非端子排组生产工厂
        /// </summary>
        private void DeviceFactory(List<ArticleReference> group)
        {
            Device dev;
            // Here leftArt holds the references that do belong to an article placement, which is
            // the reverse of its use in TerminalFactory.
            var leftArt = group.Where(p => p.BelongsToArticlePlacement == true).ToList();
            if (!leftArt.Any())
            {
                // With nothing drawn on a layout page, the whole group becomes one unplaced
                // device.
                dev = new Device(group, this);
                Alldevs.Add(dev);
                UnplacedDevices.Add(dev);
            }
            else
            {
                // The device is built from the non-placement references. If every reference is a
                // placement, the whole group is used instead.
                List<ArticleReference> placedArt = group.Except(leftArt).ToList();
                if (!placedArt.Any())
                {
                    dev = new Device(group, this);
                }
                else
                {
                    dev = new Device(placedArt, this);

                }
                Alldevs.Add(dev);
                // Each placement reference's owner function is tested against rails in order, and
                // the first one found inside a rail attaches the device there. Placement
                // references on the front plate are not tested here.
                bool trueplaced = false;
                foreach (var item in leftArt)
                {
                    Function tmpfunc = (Function)item.ParentObject;
                    foreach (var rail in Rails)
                    {
                        if (PlateArea.IsInPlate(tmpfunc, rail.PlateBox))
                        {
                            trueplaced = true;
                            rail.PlacedDevices.Add(dev);
                            dev.PlacedRail = rail;
                            dev.RightPlacedLayout = tmpfunc;
                            break;
                        }
                    }
                    if (trueplaced)
                    {
                        break;
                    }
                }

                // When no placement lies on a rail, the first reference decides the list, because
                // the loop ends after one pass. A positive not-placed count sends the device to
                // UnplacedDevices, and otherwise it goes to OtherDevices.
                if (!trueplaced)
                {
                    bool isOtherDev = false;
                    foreach (var item in group)
                    {
                        if (item.Properties.ARTICLEREF_COUNT_NOTPLACED.ToInt() > 0) isOtherDev = true;
                        break;
                    }
                    if (!isOtherDev)
                    {
                        OtherDevices.Add(dev);
                    }
                    else
                    {
                        UnplacedDevices.Add(dev);
                    }
                }
            }
        }
        private void LinkFactory(List<ArticleReference> group)
        {
            Link lk;
            // As in DeviceFactory, leftArt holds the placement references.
            var leftArt = group.Where(p => p.BelongsToArticlePlacement == true).ToList();
            if (!leftArt.Any())
            {
                // A link with no layout placement becomes a spare overview link if IsSpareLink, or
                // an unplaced device if not. Independently of that, IsHasOverview adds it to the
                // overview link list.
                lk = new Link(group, this);
                Alldevs.Add(lk);
                if (lk.IsSpareLink)
                {
                    SpareLinkOverview.Add(lk);

                }
                else
                {
                    UnplacedDevices.Add(lk);
                }
                if (lk.IsHasOverview)
                {
                    Linkoverview.Alloverviewlinklist.Add(lk);
                }
            }
            else
            {
                List<ArticleReference> placedArt = group.Except(leftArt).ToList();
                if (!placedArt.Any())
                {
                    // A link whose references are all placements goes only to SpareLinkLayout and
                    // never to the overview list.
                    lk = new Link(group, this);
                    Alldevs.Add(lk);
                    SpareLinkLayout.Add(lk);
                }
                else
                {
                    lk = new Link(placedArt, this);
                    Alldevs.Add(lk);

                    // Spare links go to SpareLinkLayout, and to SpareLinkOverview too when they
                    // have an overview. Other links join UnplacedDevices even if a placement below
                    // later attaches them to the front plate.
                    if (lk.IsSpareLink)
                    {
                        SpareLinkLayout.Add(lk);
                        if (lk.IsHasOverview)
                        {
                            SpareLinkOverview.Add(lk);
                        }
                    }
                    else
                    {
                        UnplacedDevices.Add(lk);
                    }
                    if (lk.IsHasOverview)
                    {
                        Linkoverview.Alloverviewlinklist.Add(lk);
                    }
                }
                // Links are attached only to the front plate, never to rails. The first placement
                // inside its box wins, and nothing happens when there is no front plate.
                foreach (var item in leftArt)
                {
                    Function tmpfunc = (Function)item.ParentObject;
                    if (Frontplate != null && PlateArea.IsInPlate(tmpfunc, Frontplate.PlateBox))
                    {
                        Frontplate.PlacedDevices.Add(lk);
                        lk.PlacedRail = Frontplate;
                        lk.RightPlacedLayout = tmpfunc;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 判断一个partref集合是否属于一个端子排的集合
        /// </summary>
        bool GroupIsTerminal(List<ArticleReference> group)
        {
            // Because && binds tighter than ||, the test reads Terminal or TerminalStrip or
            // (Function category with definition Id 2 or 3). One matching reference is enough to
            // mark the whole group.
            return group.Any(p =>
            {
                if (p.ParentObject is Function)
                {
                    Function tmpf = (Function)p.ParentObject;
                    if (tmpf.Category == Function.Enums.Category.Terminal || tmpf.Category == Function.Enums.Category.TerminalStrip
                        || tmpf.Category == Function.Enums.Category.Function && (tmpf.FunctionDefinition.Id == 2 || tmpf.FunctionDefinition.Id == 3)) return true;
                    return false;
                }
                return false;
            });
        }

        /// <summary>
        /// 判断一个partref集合是否为跨栏连接
        /// </summary>
        bool GroupIsLink(List<ArticleReference> group)
        {
            // One reference whose descriptions, read in en-US, equal the connection-device and
            // link category strings is enough to treat the group as a link. Empty descriptions
            // never match.
            return group.Any(p =>
            {
                if (p.ParentObject is Function)
                {
                    Function tmpf = (Function)p.ParentObject;
                    if (p.Properties.ARTICLE_DESCR3.IsEmpty || p.Properties.ARTICLE_DESCR2.IsEmpty)
                    {
                        return false;
                    }
                    else
                    {
                        var descr3 = p.Properties.ARTICLE_DESCR3.ToMultiLangString().GetString(ISOCode.Language.L_en_US);
                        var descr2 = p.Properties.ARTICLE_DESCR2.ToMultiLangString().GetString(ISOCode.Language.L_en_US);
                        if (descr3 == "05Electrical_Connection_Device" && descr2 == "03Link") return true;
                        return false;
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// 得到所有的功能图形并查找它们的位置
        /// </summary>
        bool GetPlacedFunctioninRail()
        {
            // Resets the Article-only filter that GetPlacedArea left on the page, so that
            // function-category graphics are returned.
            LayoutPage.Filter.ResetFilter();
            AllPlacedFunctions = LayoutPage.Functions.Where(i => i.Category == Function.Enums.Category.Function).ToList();
            foreach (var item in AllPlacedFunctions)
            {
                foreach (var rail in Rails)
                {
                    // A graphic is filed under the first rail holding it only. The front plate is
                    // tested separately, so a graphic can belong to both a rail and the front
                    // plate.
                    if (PlateArea.IsInPlate(item, rail.PlateBox))
                    {
                        rail.PlacedFuncs.Add(item);
                        break;
                    }
                }
                if (Frontplate != null && PlateArea.IsInPlate(item, Frontplate.PlateBox))
                {
                    Frontplate.PlacedFuncs.Add(item);
                }
            }
            return true;
        }
        /// <summary>
        /// 得到通过筛选的未安装的挂件列表
        /// </summary>
        public void GetUnplacedDeviceswithFilter()
        {
            // The current filtered list is cleared and refilled in UnplacedDevices order. The sort
            // below then replaces it with a new list, except in the default case, which keeps this
            // list.
            UnplacedDeviceswithFilter.Clear();
            foreach (var item in UnplacedDevices)
            {
                // Slots 0 to 5 are read as Link, Terminal, SafetyDevice, Relay, TestBlock and
                // Other. SetFilter writes slot (int)type, so the two agree only while the enum
                // values follow this order.
                if (Filter[0] == true && item.Type == DeviceType.Link)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else if (Filter[1] == true && item.Type == DeviceType.Terminal)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else if (Filter[2] == true && item.Type == DeviceType.SafetyDevice)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else if (Filter[3] == true && item.Type == DeviceType.Relay)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else if (Filter[4] == true && item.Type == DeviceType.TestBlock)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else if (Filter[5] == true && item.Type == DeviceType.Other)
                {
                    UnplacedDeviceswithFilter.Add(item);
                }
                else
                {

                }

            }
            // Each order sorts by one key first and breaks ties by the other key, then by
            // GetFirstNum of NameCounter and of NameSuffix. Only the first key changes direction
            // in the descending orders.
            Func<List<Device>, List<Device>> orderlist;
            switch (Ordertype)
            {
                case OrderType.ByPrefix:
                    orderlist = i => i.OrderBy(device => device.Prefix)
                                    .ThenBy(device => device.Code)
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameCounter))
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameSuffix)).ToList();
                                    
                    break;
                case OrderType.ByPrefixDescending:
                    orderlist = i => i.OrderByDescending(device => device.Prefix)
                                    .ThenBy(device => device.Code)
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameCounter))
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameSuffix)).ToList();
                    break;
                case OrderType.ByCode:
                    orderlist = i => i.OrderBy(device => device.Code)
                                    .ThenBy(device => device.Prefix)
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameCounter))
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameSuffix)).ToList();
                    break;
                case OrderType.ByCodeDescending:
                    orderlist = i => i.OrderByDescending(device => device.Code)
                                    .ThenBy(device => device.Prefix)
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameCounter))
                                  .ThenBy(device => EplanCommonFunction.GetFirstNum(device.NameSuffix)).ToList();
                    break;
                default:
                    // Any other OrderType value leaves the filtered list in UnplacedDevices order.
                    orderlist = i => i;
                    break;
            }
            UnplacedDeviceswithFilter = orderlist(UnplacedDeviceswithFilter);
            // Listeners are told after the list is final, so they read the sorted result.
            if (RefreshUnplacedDevice != null)
            {
                RefreshUnplacedDevice();
            }
        }
        /// <summary>
        /// 将未布置挂件变成已布置
        /// </summary>
        public void UnplacedDevicestoPlaced(List<Device> SltDevices)
        {
            // Assigning through the setter already refilters. The explicit call below runs the
            // filter and the event a second time.
            UnplacedDevices = UnplacedDevices.Except(SltDevices).ToList();
            GetUnplacedDeviceswithFilter();
        }
        /// <summary>
        /// 将已布置挂件变成未布置
        /// </summary>
        public void PlacedDevicetoUnplaced(List<Device> SltDevices)
        {
            // Passing the current count as the index appends at the end. Terminal strips with a
            // matching full name may be merged instead (see ListAddDevice).
            UnplacedDevices = DeviceListAddDevices(SltDevices, UnplacedDevices, UnplacedDevices.Count());
            GetUnplacedDeviceswithFilter();
        }
        /// <summary>
        /// 将未布置挂件变成已布置
        /// </summary>
        public void UnplacedDevicestoPlaced(Device Dev)
        {
            // Removal in place does not pass the setter, so filtering is run explicitly.
            UnplacedDevices.Remove(Dev);
            GetUnplacedDeviceswithFilter();
        }
        /// <summary>
        /// 将已布置挂件变成未布置
        /// </summary>
        public void PlacedDevicetoUnplaced(Device Dev)
        {
            UnplacedDevices = DeviceListAddDevice(Dev, UnplacedDevices, UnplacedDevices.Count());
            GetUnplacedDeviceswithFilter();
        }
        /// <summary>
        /// 设置过滤规则
        /// </summary>
        public void SetFilter(DeviceType filttype, bool isSelet)
        {
            // The enum's integer value is used directly as the array index, so it must be below
            // the number of DeviceType values.
            Filter[(int)filttype] = isSelet;
            GetUnplacedDeviceswithFilter();
        }

        /// <summary>
        /// 是否应该被布置的出图对象
        /// </summary>
        bool IsMainFuncOrLayout(Function i)
        {
            // Any Function-category object counts. Otherwise a main function counts if its
            // placement type is neither single-line graphic nor -3 and it has a part, and a main
            // terminal counts if it has a part.
            if (i.Category == Function.Enums.Category.Function)
            {
                return true;
            }
            else if (i.IsMainFunction && i.ManualPlacementType != DocumentTypeManager.DocumentType.SingleLineGraphic
               && (int)i.ManualPlacementType != -3 && i.ArticleReferences.Any())
            {
                return true;
            }
            else
            {
                if (i is Terminal)
                {
                    Terminal j = (Terminal)i;
                    if (j.IsMainTerminal && j.ArticleReferences.Any())
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 布置，填充数量，挂件属性
        /// </summary>
        public void PlacedAllRail()
        {
            // The count covers unplaced devices and rail devices only. Devices on the front plate
            // or in OtherDevices are not counted.
            List<Device> allpd = new List<Device>();
            allpd.AddRange(UnplacedDevices);
            foreach (var item in Rails)
            {
                allpd.AddRange(item.PlacedDevices);
            }
            //填充数量
            var tslist = allpd.OfType<TStrip>();
            // A strip split over several rails gives several TStrips with one full name. Example:
            // two rail pieces and one unplaced piece set the first strip's part count to 3.
            var fnames = tslist.GroupBy(t => t.Fullname);
            foreach (var item in fnames)
            {
                if (item.First().MainFunction != null)
                {
                    item.First().MainFunction.ArticleReferences[0].Count = item.Count();
                }
            }
            //处理未布置的挂件的展开属性和工业化属性
            foreach (var item in UnplacedDevices)
            {
                // Open and force-width properties are cleared on unplaced devices only.
                if (item.MainFunction != null)
                {
                    item.MainFunction.Properties.ARTICLE_OPEN = "";
                    item.MainFunction.Properties.ARTICLEREF_FORCE_WIDTH_USE = "";
                }
            }
            //布置功能
            try
            {
                // Graphics outside a placement group are removed on their own. Inside a group,
                // only the graphic is removed when the group holds other functions, and otherwise
                // the whole group goes. An exception here stops the loop silently and placement
                // continues.
                foreach (var item in WrongPlaced)
                {
                    if (item.Group == null && item.IsValid)
                    {
                        item.Remove();
                    }
                    else
                    {
                        if (item.Group.SubPlacements.OfType<Function>().Count() > 1 && item.IsValid)
                        {
                            item.Remove();
                        }
                        else if (item.Group.IsValid)
                        {
                            item.Group.Remove();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            //原有设定
            Settings set = new Settings();
            // The four user settings are saved first so that the finally block can restore them
            // whatever rail placement does.
            string tmpmacrosize = set.GetStringSetting(@"USER.PanelLayoutGui.Settings.DataOvertaking", (int)SettingsLevel.UserLocalmachineGlobal);
            bool tmpgripper = set.GetBoolSetting(@"USER.PanelLayoutGui.Settings.GripperFromMacro", (int)SettingsLevel.Global);
            string tmpgripvalue = set.GetStringSetting(@"USER.PanelLayoutGui.Settings.Gripper", (int)SettingsLevel.UserLocalmachineGlobal);
            double tmprita = set.GetDoubleSetting(@"USER.PanelLayoutGui.Settings.RotationAngle", (int)SettingsLevel.UserGlobal);

            // The place-mode option chooses whether macro and size or only size are taken from the
            // article. The gripper is turned off for the whole run.
            if (LannoTroSettings.Default.PlaceSetting_PlaceMode)
            {
                set.SetStringSetting(@"USER.PanelLayoutGui.Settings.DataOvertaking", "MacroAndSizeFromArticle", (int)SettingsLevel.UserLocalmachineGlobal);
            }
            else
            {
                set.SetStringSetting(@"USER.PanelLayoutGui.Settings.DataOvertaking", "SizeFromArticle", (int)SettingsLevel.UserLocalmachineGlobal);
            }


            set.SetBoolSetting(@"USER.PanelLayoutGui.Settings.GripperFromMacro", false, (int)SettingsLevel.Global);
            try
            {
                // Rails place their own devices in Rails order. The front plate is not placed
                // here.
                foreach (var item in Rails)
                {
                    item.PlacedDevicesinRail();
                }
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                // Restored even when a rail throws, and the exception still reaches the caller.
                // All four values are written back, including the gripper and angle that this
                // method does not set itself.
                set.SetStringSetting(@"USER.PanelLayoutGui.Settings.DataOvertaking", tmpmacrosize, (int)SettingsLevel.UserLocalmachineGlobal);
                set.SetBoolSetting(@"USER.PanelLayoutGui.Settings.GripperFromMacro", tmpgripper, (int)SettingsLevel.Global);
                set.SetStringSetting(@"USER.PanelLayoutGui.Settings.Gripper", tmpgripvalue, (int)SettingsLevel.UserLocalmachineGlobal);
                set.SetDoubleSetting(@"USER.PanelLayoutGui.Settings.RotationAngle", tmprita, (int)SettingsLevel.UserGlobal);
            }
        }
        /// <summary>
        /// 将设备列表排序后进行合适的插入
        /// </summary>
        public static List<Device> DeviceListAddDevices(List<Device> SltDevices, List<Device> DeviceList, int index)
        {
            // The index is passed by reference and advanced after each insert, so the devices keep
            // their given order at the insertion point.
            foreach (var item in SltDevices)
            {
                ListAddDevice(item, DeviceList, ref index);
            }
            return DeviceList;
        }
        static void ListAddDevice(Device sltdev, List<Device> DeviceList, ref int index)
        {
            // Only terminal strips can merge. Any other device is simply inserted at index.
            if (sltdev is TStrip)
            {
                TStrip sltstrip = (TStrip)sltdev;
                // Only strips with the same full name are candidates for a merge.
                var tmptslist = DeviceList.OfType<TStrip>().Where(t => t.Fullname == sltdev.Fullname).ToList();
                if (!tmptslist.Any())
                {
                    DeviceList.Insert(index, sltdev);
                    index++;
                }
                else
                {
                    var tempslda = new List<Device>();
                    tempslda.AddRange(tmptslist);
                    bool flagg = false;
                    TStrip[] itemforremove = null;
                    TStrip dev = null;
                    foreach (var item in tmptslist)
                    {
                        // A result of length 1 means the two pieces were joined into one strip.
                        // The first candidate that joins is used.
                        itemforremove = TStrip.UnionTerminalStrip(item, sltstrip);
                        if (itemforremove.Count() == 1)
                        {
                            flagg = true;
                            dev = item;
                            break;
                        }
                    }
                    if (flagg)
                    {
                        // The old piece is taken out, and index moves back one when it sat before
                        // the insertion point. Example: [A, S1, B] with index 3 and S2 joining S1
                        // gives [A, B] with index 2, and the merged strip is then inserted at 2.
                        int findindex = DeviceList.IndexOf(dev);
                        if (index > findindex)
                        {
                            index--;
                        }
                        DeviceList.Remove(dev);
                        tmptslist.Remove(dev);
                        // The merged strip goes through the same insertion again, so it can join a
                        // further piece with the same name.
                        ListAddDevice(itemforremove[0], DeviceList, ref index);
                    }
                    else
                    {
                        DeviceList.Insert(index, sltdev);
                        index++;
                    }
                }
            }
            else
            {
                // Inserted at index, and index is advanced so the next device follows it.
                DeviceList.Insert(index, sltdev);
                index++;
            }
        }
        /// <summary>
        /// 将单个设备列表排序后进行合适的插入
        /// </summary>
        public static List<Device> DeviceListAddDevice(Device sltdev, List<Device> DeviceList, int index)
        {
            // A single-device form of DeviceListAddDevices. It changes and returns the same list.
            ListAddDevice(sltdev, DeviceList, ref index);
            return DeviceList;
        }

        bool IsUsefullPartref(ArticleReference partref)
        {
            // References owned by anything other than a Function are rejected. Function owners of
            // the article, raceway or numeric 400 categories are also excluded from device
            // building.
            if (partref.ParentObject is Function)
            {
                Function tmpf = (Function)partref.ParentObject;
                if (tmpf.Category == Function.Enums.Category.Article 
                    || (int)(tmpf.Category) == 400 
                    || tmpf.Category == Function.Enums.Category.Raceway)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
