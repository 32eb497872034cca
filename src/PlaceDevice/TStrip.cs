/*
 * Models a terminal strip as a placeable device and draws it on a mounting rail. The constructor
 * collects the terminals behind the given article references and sorts them by terminal number. It
 * also reorders the part list so that parts without a terminal number come first, and builds a
 * display name from the first and last terminal numbers. PlaceDevice removes anything this object
 * placed before, then lays placeholder functions along the rail and returns the point where the
 * next device should start. The static helpers merge two strips whose terminal ranges meet, or
 * split one strip in two, by building new TStrip objects from article references.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Addin1.CorrectDT;
using Eplan.EplAddin.Addin1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Eplan.EplAddin.Addin1.PlaceDevice
{
    /// <summary>
    /// Device for one terminal strip. The terminal order set in the constructor drives the display
    /// name, the merge test and the placement order.
    /// </summary>
    public class TStrip : Device
    {
        /// <summary>
        /// Backing list for Terminallist. The constructor fills it and then replaces it with a
        /// sorted copy.
        /// </summary>
        private List<Terminal> _terminallist = new List<Terminal>();
        /// <summary>
        /// Set when any of the given references belongs to the strip itself rather than to a
        /// terminal. PlaceDevice then also places the strip's own function.
        /// </summary>
        public bool IsMainTerminalStrip { get; private set; } = false;

        /// <summary>
        /// References whose parent is neither a terminal nor a terminal strip add nothing to
        /// Terminallist or IsMainTerminalStrip here.
        /// </summary>
        public TStrip(List<ArticleReference> articlerefList, Panel panel) : base(articlerefList, panel)
        {

            foreach (var item in articlerefList)
            {
                if (item.ParentObject is Terminal)
                {
                    Terminallist.Add(item.ParentObject as Terminal);
                }
                else if (item.ParentObject is TerminalStrip)
                {
                    IsMainTerminalStrip = true;
                }
            }

            // Needs at least one terminal reference, because Terminallist[0] throws on an empty
            // list. The main function is taken from the first terminal collected, before the list
            // is sorted.
            MainFunction = Terminallist[0].TerminalStrip;

            // Sorts by the zero-padded number from GetTerminalNum, so 2 sorts before 10. Equal
            // numbers, such as 3a and 3b, fall back to the full designation text.
            Terminallist = Terminallist.OrderBy(t => GetTerminalNum(t)).ThenBy(t => t.Properties.FUNC_PINORTERMINALNUMBER.ToString()).ToList();

            // Parts that belong to the strip itself or that have no terminal number are held
            // apart, so they are not sorted by terminal number.
            IEnumerable<PartRef> GH = Partreflist.Where(a => a.Part.ParentObject is TerminalStrip || (a.Part.ParentObject as Function).Properties.FUNC_PINORTERMINALNUMBER.IsEmpty);
            Partreflist = Partreflist.Except(GH).OrderBy(t => GetTerminalNum((t.Part.ParentObject as Function))).ThenBy(t => (t.Part.ParentObject as Function).Properties.FUNC_PINORTERMINALNUMBER.ToString()).ToList();
            // The held-apart parts go back in at the front, ahead of the sorted terminal parts.
            Partreflist.InsertRange(0, GH);
            // Rebuilds articlerefList in the same order as Partreflist. UnionTerminalStrip and
            // SplitTerminalStrip rely on this order.
            this.articlerefList = Partreflist.Select(p => p.Part).ToList();

            try
            {
                // First and last come from the sorted list. For terminals 1 to 5 with prefix X1,
                // ShowName becomes X1(1-5). A single terminal 7 gives X1(7).
                string FNumber = Terminallist.First().Properties.FUNC_PINORTERMINALNUMBER.ToString();
                string LNumber = Terminallist.Last().Properties.FUNC_PINORTERMINALNUMBER.ToString();
                string Prefix;
                // The setting chooses between the device tag with or without its separator.
                // PlaceDevice makes the same choice for the visible names of its placeholders.
                if (!NRYiTuSettings.Default.PlaceSetting_DTPrefix)
                {
                    Prefix = MainFunction.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES.ToString();
                }
                else
                {
                    Prefix = MainFunction.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES_WITHSEPARATOR.ToString();
                }

                if (LNumber != FNumber)
                {
                    ShowName = Prefix + "(" + FNumber + "-" + LNumber + ")";
                }
                else
                {
                    ShowName = Prefix + "(" + FNumber + ")";
                }

            }
            catch (System.Exception)
            {
                // If anything in the name building throws, the full device tag is shown instead of
                // a number range.
                ShowName = MainFunction.Properties.FUNC_DEVICETAG_FULL.ToString();
            }

            Type = GetDeviceType();
        }


        /// <summary>
        /// Sorted by terminal number once the constructor has finished.
        /// </summary>
        public List<Terminal> Terminallist { get => _terminallist; set => _terminallist = value; }


        /// <summary>
        /// Returns a sort key made from every digit in the designation. For example, 12 gives 00012
        /// and X2a gives 00002. A designation with no digits, such as PE, or one whose digits do
        /// not fit in an int, is returned unchanged.
        /// </summary>
        public static string GetTerminalNum(Function t)
        {

            //使用正则表达式提出其中的数字
            if (int.TryParse(Regex.Replace(t.Properties.FUNC_PINORTERMINALNUMBER.ToString(), "[^0-9]+", ""), out int DesNum))
            {
                // Padding to five digits makes string order match number order up to 99999. For
                // example, 00003 sorts before 00012, whereas 3 would sort after 12 as plain text.
                return DesNum.ToString("D5"); //按数字补齐至5位 （防止有10个以上端子发生排序问题）
            }
            else
            {
                return t.Properties.FUNC_PINORTERMINALNUMBER.ToString();
            }
        }

        /// <summary>
        /// Removes earlier placements first, so calling this again moves the strip rather than
        /// duplicating it. Each placeholder moves startPoint along the rail, and the final value is
        /// returned for the next device.
        /// </summary>
        public override PointD PlaceDevice(Function rail, PointD startPoint, RailDirection railDirection)
        {
            //清除之前放置的功能
            foreach (var f in Placedfuctions)
            {
                if (f.IsValid)
                {
                    // A function without a group is removed on its own.
                    if (f.Group == null)
                    {
                        f.Remove();
                    }
                    else if (f.Group.SubPlacements.OfType<Function>().Count() > 1)
                    {
                        f.Remove();
                    }
                    else
                    {
                        // The last function of a group takes the whole group with it, including
                        // the frame rectangle created below. Any error from that removal is
                        // ignored.
                        try
                        {
                            f.Group.Remove();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            // Emptied so that the placeholders from this call are the only ones tracked.
            Placedfuctions.Clear();

            #region 定义局部变量
            Page page = rail.Page;

            // Main terminals placed on circuit documents that are cross-referenced from the strip.
            // The query runs when Count() is called in the test below.
            IEnumerable<Terminal> mainTerminal_t = MainFunction.CrossReferencedObjectsAll.OfType<Terminal>().Where(
                i => i.ManualPlacementType == DocumentTypeManager.DocumentType.Circuit && i.IsMainTerminal);

            var placeHeight = 0d;
            // With the show-mode setting on, the placeholder height is the tallest part height;
            // otherwise it is fixed at 80.
            if (NRYiTuSettings.Default.PlaceSetting_TerminalShowMode)
            {
                foreach (var item in Partreflist)
                {
                    if (placeHeight < item.Heigh) placeHeight = item.Heigh;
                }
            }
            else
            {
                placeHeight = 80;
            }
            #endregion
            // Puts the strip's own function at the start point on the rail's page. This does not
            // move startPoint forward.
            if (MainFunction != null && IsMainTerminalStrip)//只放置端子排主功能
            {
                MainFunction.Page = rail.Page;
                MainFunction.Location = startPoint;
                // A symbol from the SPECIAL library is assigned only when the function has no
                // symbol yet.
                if (MainFunction.SymbolVariant == null)
                {
                    SymbolLibrary symbolLibrary = new SymbolLibrary(rail.Project, "SPECIAL");
                    Symbol symbol = new Symbol(symbolLibrary, 6);
                    SymbolVariant symbolVariant = new SymbolVariant(symbol, 0);
                    MainFunction.SymbolVariant = symbolVariant;
                }
                // Local placements are needed before their visibility can be set per function.
                // Every property placement is then forced to show.
                MainFunction.UseLocalPropertyPlacements = true;//使用本地符号图元
                foreach (var item in MainFunction.PropertyPlacements)
                {
                    item.IsSetAsVisible = Placement.Visibility.Always;
                }
                NameService nameService = new NameService();
                nameService.AdjustVisibleName(MainFunction.Page, MainFunction);//放置端子排主功能
            }

            // When the number of cross-referenced main terminals equals the number of terminals in
            // this strip, one placeholder of the full device Width stands in for the whole strip.
            // Otherwise, each part gets its own placeholder.
            if (mainTerminal_t.Count() == Terminallist.Count)
            {

                #region 放置虚拟的端子排主功能
                SymbolLibrary symbolLibrary = new SymbolLibrary(rail.Project, "SPECIAL");
                Symbol symbol = new Symbol(symbolLibrary, "PANP");
                SymbolVariant symbolVariant = new SymbolVariant();
                symbolVariant.Initialize(symbol, 0);
                Function MT = new Function();
                FunctionDefinition functionDefinition = new FunctionDefinition(rail.Project, Function.Enums.Category.Function, 1, 2);
                MT.Create(page, functionDefinition);
                MT.SymbolVariant = symbolVariant;


                MT.Name = MainFunction.Name;
                MT.NameParts = MainFunction.NameParts;
                string Prefix;
                if (!NRYiTuSettings.Default.PlaceSetting_DTPrefix)
                {
                    Prefix = MainFunction.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES.ToString();
                }
                else
                {
                    Prefix = MainFunction.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES_WITHSEPARATOR.ToString();
                }
                MT.VisibleName = Prefix;


                // Horizontal rails use an area Width long and placeHeight high, with no rotation.
                // Location is offset by half the height. Vertical rails swap the two sizes and
                // rotate by 90 degrees.
                if (railDirection == RailDirection.horizontal)
                {
                    PointD dd = new PointD(0, -1 * placeHeight);
                    PointD tt = new PointD(Width, 0);
                    MT.SetLogicalArea(dd, tt);
                    MT.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 0;
                    MT.Location = new PointD(startPoint.X, startPoint.Y + placeHeight / 2);
                }
                else
                {
                    PointD dd = new PointD(0, -1 * Width);
                    PointD tt = new PointD(placeHeight, 0);
                    MT.SetLogicalArea(dd, tt);
                    MT.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;
                    MT.Location = new PointD(startPoint.X - placeHeight / 2, startPoint.Y);
                }

                // The area is read back after it is placed. The next start is at the right edge
                // and vertical middle on a horizontal rail, or at the lower edge and horizontal
                // middle on a vertical rail.
                PointD[] pp = new PointD[] { MT.GetLogicalArea().LowerLeft, MT.GetLogicalArea().UpperRight };
                if (railDirection == RailDirection.horizontal)
                {
                    startPoint.X = pp[1].X;
                    startPoint.Y = (pp[1].Y + pp[0].Y) / 2;
                }
                else
                {
                    startPoint.X = (pp[1].X + pp[0].X) / 2;
                    startPoint.Y = pp[0].Y;
                }
                Placedfuctions.Add(MT);
                {
                    //放置端子排备注
                    List<PropertyPlacement> pls = new List<PropertyPlacement>();
                    // Adds a single context property placement for property 20010 on the
                    // visible-name layer. Its orientation depends on the name-location setting and
                    // the rail direction.
                    ContextPropertyPlacement cpls = new ContextPropertyPlacement();
                    cpls.Create(MT, (int)20010);
                    cpls.Layer = ProjectInfo.VisibleNameLayer;
                    if (NRYiTuSettings.Default.PlaceSetting_TerminalNameLocation)
                    {
                        if (railDirection == RailDirection.horizontal)
                        {
                            cpls.Rotation = 0;
                            cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.LowerCenter;
                            cpls.Justification = TextBase.JustificationType.Bottom;
                        }
                        else
                        {

                            // On a vertical rail, rail property 20013 with the value UR anchors
                            // the text at its upper left with right justification. Any other
                            // value, or an empty one, centres it at the top.
                            if (!rail.Properties[20013].IsEmpty)
                            {
                                string Pos = rail.Properties[20013].ToString();
                                if (Pos == "UR")
                                {
                                    cpls.Rotation = Math.PI / 2;
                                    cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.UpperLeft;
                                    cpls.Justification = TextBase.JustificationType.Right;
                                }
                                else
                                {
                                    cpls.Rotation = Math.PI / 2;
                                    cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.UpperCenter;
                                    cpls.Justification = TextBase.JustificationType.Bottom;
                                }
                            }
                            else
                            {
                                cpls.Rotation = Math.PI / 2;
                                cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.UpperCenter;
                                cpls.Justification = TextBase.JustificationType.Bottom;
                            }
                        }
                    }
                    else
                    {
                        // With the name-location setting off, the text is centred and turned
                        // across the rail: 90 degrees on a horizontal rail and none on a vertical
                        // one.
                        if (railDirection == RailDirection.horizontal)
                        {
                            cpls.Rotation = Math.PI / 2;
                        }
                        else
                        {
                            cpls.Rotation = 0;
                        }
                        cpls.Justification = TextBase.JustificationType.Center;
                        cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.Center;
                    }
                    cpls.Location = new PointD(0, 0);
                    pls.Add(cpls);
                    // Passing only this placement sets it as the placeholder's property placement
                    // list.
                    MT.ReorderPropertyPlacements(pls);
                }
                #endregion
            }

            else
            {
                // Parts are placed in Partreflist order, so the held-apart strip parts come first,
                // followed by the terminals in number order.
                for (int i = 0; i < Partreflist.Count; i++)
                {
                    #region 放置每一个端子
                    PartRef T = Partreflist[i];
                    Function A = T.Part.ParentObject as Function;
                    {
                        SymbolLibrary symbolLibrary = new SymbolLibrary(rail.Project, "SPECIAL");
                        Symbol symbol = new Symbol(symbolLibrary, "PANP");
                        SymbolVariant symbolVariant = new SymbolVariant();
                        symbolVariant.Initialize(symbol, 0);
                        Function MT = new Function();
                        FunctionDefinition functionDefinition;
                        // Terminal parts and other parts are given different function definitions.
                        // Only terminals also get the terminal number copied to the placeholder.
                        if (A is Terminal)
                        {
                            functionDefinition = new FunctionDefinition(rail.Project, Function.Enums.Category.Function, 1, 3);
                        }
                        else
                        {
                            functionDefinition = new FunctionDefinition(rail.Project, Function.Enums.Category.Function, 1, 2);
                        }

                        MT.Create(page, functionDefinition);

                        MT.FunctionDefinition = functionDefinition;
                        MT.SymbolVariant = symbolVariant;
                        MT.Name = A.Name;
                        MT.NameParts = A.NameParts;
                        string Prefix;
                        if (!NRYiTuSettings.Default.PlaceSetting_DTPrefix)
                        {
                            Prefix = A.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES.ToString();
                        }
                        else
                        {
                            Prefix = A.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES_WITHSEPARATOR.ToString();
                        }
                        MT.VisibleName = Prefix;
                        if (A is Terminal)
                        {
                            MT.Properties.FUNC_PINORTERMINALNUMBER = A.Properties.FUNC_PINORTERMINALNUMBER;
                        }

                        // Only the article reference of this part entry is copied.
                        MT.AddArticleReference(T.Part.PartNr, T.Part.VariantNr, 1);
                        MT.GetGraphics().IsSetAsVisible = Placement.Visibility.Always;


                        if (railDirection == RailDirection.horizontal)
                        {
                            PointD dd = new PointD(0, -1 * placeHeight);
                            // Each placeholder is as wide as its own part (from the part data, or
                            // typed or borrowed), so the strip grows by the real part widths.
                            PointD tt = new PointD(T.Width, 0);
                            MT.SetLogicalArea(dd, tt);
                            MT.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 0;
                            MT.Location = new PointD(startPoint.X, startPoint.Y + placeHeight / 2);
                        }
                        else
                        {
                            PointD dd = new PointD(0, -1 * T.Width);
                            PointD tt = new PointD(placeHeight, 0);
                            MT.SetLogicalArea(dd, tt);
                            MT.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;
                            MT.Location = new PointD(startPoint.X - placeHeight / 2, startPoint.Y);
                        }

                        // Each placeholder starts where the previous one ended. A horizontal strip
                        // grows to the right, and a vertical one grows downward from the lower
                        // edge.
                        PointD[] pp = new PointD[] { MT.GetLogicalArea().LowerLeft, MT.GetLogicalArea().UpperRight };
                        if (railDirection == RailDirection.horizontal)
                        {
                            startPoint.X = pp[1].X;
                            startPoint.Y = (pp[1].Y + pp[0].Y) / 2;
                        }
                        else
                        {
                            startPoint.X = (pp[1].X + pp[0].X) / 2;
                            startPoint.Y = pp[0].Y;
                        }

                        {
                            // All property placements are removed from each per-part placeholder.
                            // The strip name is instead added once, on the first placeholder,
                            // further down.
                            MT.UseLocalPropertyPlacements = true;
                            List<PropertyPlacement> PPA = MT.PropertyPlacements.ToList();
                            PPA.ForEach(p => p.Remove());
                        }
                        Placedfuctions.Add(MT);
                    }

                    #endregion
                }

                #region 创建栅格
                // The frame spans from the first to the last placeholder. On a vertical rail the
                // last one is the lowest, so its lower-left corner pairs with the first one's
                // upper-right corner.
                RectangleD rp = Placedfuctions[0].GetLogicalArea();
                RectangleD rp2 = Placedfuctions.Last().GetLogicalArea();

                PointD temp1, temp2;
                if (railDirection == RailDirection.horizontal)
                {
                    temp1 = rp.LowerLeft;
                    temp2 = rp2.UpperRight;

                }
                else
                {
                    temp1 = rp2.LowerLeft;
                    temp2 = rp.UpperRight;
                }
                Rectangle r = new Rectangle();
                r.Create(rail.Page);
                r.SetArea(temp1, temp2);

                r.Layer = ProjectInfo.PlaceLayer;
                Eplan.EplApi.DataModel.Group group = new Eplan.EplApi.DataModel.Group();
                List<Placement> pla = new List<Placement>();
                pla.AddRange(Placedfuctions);
                pla.Add(r);

                // Grouping the placeholders with the frame is what allows the clean-up at the
                // start to remove the whole strip through its group.
                group.Create(pla.ToArray());
                #endregion
                #region  放置背景端子排 备注
                {
                    //放置端子排备注

                    List<PropertyPlacement> pls = new List<PropertyPlacement>();
                    ContextPropertyPlacement cpls = new ContextPropertyPlacement();
                    // The strip name is attached to the first placeholder and is offset by half
                    // the frame's width and/or height to sit on the frame. This needs at least one
                    // placeholder, because Placedfuctions[0] is read here.
                    cpls.Create(Placedfuctions[0], (int)20010);
                    cpls.Layer = ProjectInfo.VisibleNameLayer;
                    if (NRYiTuSettings.Default.PlaceSetting_TerminalNameLocation)
                    {
                        if (railDirection == RailDirection.horizontal)
                        {
                            cpls.Rotation = 0;
                            cpls.Location = new PointD(0 + r.Width / 2, 0);
                        }
                        else
                        {
                            cpls.Rotation = Math.PI / 2;
                            cpls.Location = new PointD(0, 0 - r.Height / 2);
                        }
                        cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.LowerCenter;
                        cpls.Justification = TextBase.JustificationType.Bottom;
                    }
                    else
                    {
                        if (railDirection == RailDirection.horizontal)
                        {
                            cpls.Rotation = Math.PI / 2;
                        }
                        else
                        {
                            cpls.Rotation = 0;
                        }
                        cpls.BasePoint = ContextPropertyPlacement.Enums.BasePoint.LowerCenter;
                        cpls.Location = new PointD(0 + r.Width / 2, 0 - r.Height / 2);
                        cpls.Justification = TextBase.JustificationType.Center;
                    }
                    pls.Add(cpls);

                    Placedfuctions[0].ReorderPropertyPlacements(pls);

                }
                #endregion
            }

            FunctionBase[] FBS = Placedfuctions.ToArray();
            // Runs on the whole set of placeholders only after all of them have been created.
            CorrectDT.CorrectDT.CorrentFuc(FBS); //纠正编号

            // The caller uses the returned point as the start for the next device on the rail.
            return startPoint;
        }



        /// <summary>
        /// Returns one merged strip, or the two inputs unchanged. Strips with different full names
        /// are never merged.
        /// </summary>
        public static TStrip[] UnionTerminalStrip(TStrip Ts1, TStrip Ts2)
        {
            if (Ts1.Fullname != Ts2.Fullname)
            {
                return new TStrip[] { Ts1, Ts2 };
            }
            else
            {
                // GetTerminalNum returns the raw designation when it holds no digits, such as PE;
                // a strip with such an end is not merged.
                if (!int.TryParse(GetTerminalNum((Ts1.Terminallist.First())), out int Ts1_Start)
                    || !int.TryParse(GetTerminalNum(Ts1.Terminallist.Last()), out int Ts1_End)
                    || !int.TryParse(GetTerminalNum(Ts2.Terminallist.First()), out int Ts2_Start)
                    || !int.TryParse(GetTerminalNum(Ts2.Terminallist.Last()), out int Ts2_End))
                    return new TStrip[] { Ts1, Ts2 };
                // Merges only when one range continues the other in either order. For example, 1
                // to 5 and 6 to 10 merge because 6 equals 5 plus 1. Overlapping ranges such as 1
                // to 5 and 5 to 8 are not merged, and neither are ranges with a gap.
                if (Ts1_Start == Ts2_End + 1 || Ts2_Start == Ts1_End + 1)
                {
                    // The union drops references present in both lists. The new strip sorts the
                    // combined references itself and takes Ts1's panel.
                    TStrip TSNew = new TStrip((Ts1.articlerefList.Union(Ts2.articlerefList)).ToList(), Ts1.Panel);
                    return new TStrip[] { TSNew };
                }
                else
                {
                    return new TStrip[] { Ts1, Ts2 };
                }
            }

        }

        /// <summary>
        /// Splits off the last num article references as a second strip. For example, 12 references
        /// with num 5 give strips of 7 and 5.
        /// </summary>
        public static TStrip[] SplitTerminalStrip(TStrip Ts1, int num)
        {
            int count = Ts1.articlerefList.Count;
            // A strip with no more than num references is returned as is.
            if (count <= num)
            {
                return new TStrip[] { Ts1 };
            }
            else
            {
                List<ArticleReference> T1 = new List<ArticleReference>();
                // The held-apart strip parts sit at the front of articlerefList, so they stay in
                // the first strip. Each part must still include a terminal reference, because the
                // constructor reads Terminallist[0].
                T1.AddRange(Ts1.articlerefList.GetRange(0, count - num));
                List<ArticleReference> T2 = Ts1.articlerefList.GetRange(count - num, num);

                TStrip TsNew = new TStrip(T1.ToList(), Ts1.Panel);
                // Only the first strip keeps the original RightPlacedLayout.
                TsNew.RightPlacedLayout = Ts1.RightPlacedLayout;
                TStrip TsNew2 = new TStrip(T2.ToList(), Ts1.Panel);


                return new TStrip[] { TsNew, TsNew2 };
            }

        }
    }


}
