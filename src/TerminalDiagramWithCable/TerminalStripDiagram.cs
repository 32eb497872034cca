/*
 * Builds the drawing of one terminal strip: it picks or creates the strip, collects and sorts its
 * terminals, and gives each one its own TerminalDiagram. DrawDiagram then draws in a fixed order.
 * The header comes first, then every terminal diagram, then the saddle jumper lines between
 * terminals, and all of these are combined into one Group. A single LeftTop point is passed by
 * reference through the header and terminal drawing, and each step moves it past what it placed.
 * Sorting keys and rail names are read from and written back to properties of the strip.
 */
namespace Eplan.EplAddin.Addin1.TerminalDiagramWithCable
{
    using Eplan.EplAddin.Addin1.TerminalDiagramWithCable.TerminalDiagramProperty;
    using Eplan.EplApi.Base;
    using Eplan.EplApi.DataModel;
    using Eplan.EplApi.DataModel.EObjects;
    using Eplan.EplApi.DataModel.Graphics;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TerminalStripDiagram
    {
        /// <summary>
        /// Column definitions for the header. DrawTerminalHeadDiagram replaces this with a fresh
        /// list on every call, so the reversal done for right-hand strips never builds up across
        /// calls.
        /// </summary>
        private TerminalDiagramPropertyList TerminalDiagramProperties;

        private TerminalStrip terminalStrip;

        private List<Terminal> terminals;

        /// <summary>
        /// Holds one diagram per terminal, keyed by the terminal. Entries are added only in the
        /// constructor, in sorted terminal order. Enumerating this dictionary decides the drawing
        /// order, the corner points and TerminalCount.
        /// </summary>
        internal Dictionary<Terminal, TerminalDiagram> terminalDiagrams = new Dictionary<Terminal, TerminalDiagram>();

        /// <summary>
        /// 判断端子排图是否存在而生成端子排图
        /// </summary>
        /// <param name="functions"></param>
        internal TerminalStripDiagram(List<Function> functions)
        {
            ///端子排（种类为102）
            IEnumerable<TerminalStrip> terminalStrips = functions.OfType<TerminalStrip>().Where(f => f.Category == Function.Enums.Category.TerminalStrip);
            // Uses the first function that is a terminal strip of the strip category. Only when
            // there is none is a new strip created in the first function's project, named from
            // that function's full device tag and given its name parts.
            if (terminalStrips.Any())
            {
                terminalStrip = terminalStrips.First();
            }
            else
            {
                terminalStrip = new Eplan.EplApi.DataModel.EObjects.TerminalStrip();
                terminalStrip.Create(functions[0].Project, new Eplan.EplApi.DataModel.FunctionDefinition(functions[0].Project, Function.Enums.Category.TerminalStrip, 1, 1));
                terminalStrip.Name = functions[0].Properties.FUNC_FULLDEVICETAG.ToString();
                terminalStrip.NameParts = functions[0].NameParts;

            }


            ///端子（裁出来的没有定位符，定位符在文档中，暂用种类100和放置类型1两个特征 ↓）
            terminals =functions.OfType<Terminal>().Where(f => f.Category == Function.Enums.Category.Terminal && f.ManualPlacementType == Eplan.EplApi.DataModel.DocumentTypeManager.DocumentType.Circuit)
                .OrderBy(t=>EplanCommonFunction.GetFirstNum(t.Properties.FUNC_PINORTERMINALNUMBER.ToString()))
                .ThenBy(t=>t.Properties.FUNC_PINORTERMINALNUMBER.ToString())
                .ToList();


            ///端子图初始化（横纵）
            foreach (Terminal terminal in terminals)
            {
                // The terminals kept above are those of the terminal category that are placed
                // manually in circuit documents. They are ordered by
                // EplanCommonFunction.GetFirstNum of the terminal number, then by the terminal
                // number text, and the diagrams are keyed in that order.
                this.terminalDiagrams[terminal] = new TerminalDiagram(terminal);
            }
            ///端子标识显示
            try
            {
                // If no terminal qualified, First() throws, and the catch below sets ShowName to
                // the strip's full device tag instead.
                var first = terminals.First().Properties.FUNC_PINORTERMINALNUMBER.ToString();
                var last = terminals.Last().Properties.FUNC_PINORTERMINALNUMBER.ToString();
                var dt = "";
                if (!TerminalPropertySettings.Default.IsShowDTPrefix)
                {
                    dt = terminalStrip.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES.ToString();
                }
                else
                {
                    dt = terminalStrip.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES_WITHSEPARATOR.ToString();
                }

                // Example: strip tag X1 with sorted terminals 1 through 12 gives X1(1-12), while a
                // single terminal 5 gives X1(5). The tag variant follows IsShowDTPrefix, the same
                // choice the DT property makes.
                if (last != first)
                {
                    this.ShowName = dt + "(" + first + "-" + last + ")";
                }
                else
                {
                    this.ShowName = dt + "(" + first + ")";
                }
            }
            catch (Exception)
            {
                this.ShowName = terminalStrip.Properties.FUNC_DEVICETAG_FULL.ToString();
            }
        }
        /// <summary>
        /// 端子数
        /// </summary>
        internal int TerminalCount
        {
            get { return this.terminalDiagrams.Count; }
        }
        /// <summary>
        /// 端子排位置字符串，用于表头XY轴弄不清楚时用尝试找到对应的X或Y
        /// </summary>
        internal string FullDT
        {
            get
            {
                // When terminals is unset or empty, this returns an empty string.
                if (this.terminals != null && this.terminals.Count > 0 && !this.terminals[0].Properties.FUNC_FULLDEVICETAG.IsEmpty)
                {
                    // Takes the full tag of the first sorted terminal, not of the strip, and also
                    // returns an empty string when that tag is empty.
                    return this.terminals[0].Properties.FUNC_FULLDEVICETAG.ToString();
                }
                else
                {
                    return "";

                }
            }
        }
        /// <summary>
        /// 端子排DT名（用于显示/装置标识格式方案）
        /// </summary>
        internal string DT
        {
            get
            {
                // When IsShowDTPrefix is set, the identifying tag is returned with its separator;
                // otherwise it is returned without it.
                if (!TerminalPropertySettings.Default.IsShowDTPrefix)
                {
                    return terminalStrip.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES.ToString();
                }
                else
                {
                    return terminalStrip.Properties.FUNC_IDENTDEVICETAGWITHOUTSTRUCTURES_WITHSEPARATOR.ToString();



                }
            }
        }
        /// <summary>
        /// 端子排名称
        /// </summary>
        internal string GravingText
        {
            get
            {
                if ((terminalStrip!= null) && !terminalStrip.Properties.FUNC_GRAVINGTEXT.IsEmpty)
                {
                    // The multilingual engraving text is turned into the text for the project's
                    // current language.
                    return terminalStrip.Properties.FUNC_GRAVINGTEXT.ToMultiLangString().GetStringToDisplay(ProjectInfo.CurrentLanguage);
                }
                else
                {
                    return "";
                }
            }
        }

        internal PointD LeftTopPoint
        {
            // Takes the first and last dictionary entries, which the constructor adds as the
            // lowest- and highest-sorted terminals. These getters throw when the strip has no
            // terminals.
            get { return this.terminalDiagrams.First().Value.LeftTopPoint; }
        }
        internal PointD LeftButtomPoint
        {
            get { return this.terminalDiagrams.Last().Value.LeftButtomPoint; }
        }
        internal PointD RightButtomPoint
        {
            get { return this.terminalDiagrams.Last().Value.RightButtomPoint; }
        }
        internal string ShowName { get; set; }

        #region 排序
        internal string RailName
        {
            get
            {
                // Reads index 30 of property 20901 and falls back to index 20. It returns an empty
                // string only when both are empty.
                if (this.terminalStrip.Properties.get_Property(20901, 30).IsEmpty)
                {
                    if (this.terminalStrip.Properties.get_Property(20901, 20).IsEmpty)
                    {
                        return "";
                    }
                    else
                    {
                        return this.terminalStrip.Properties.get_Property(20901, 20).ToString();
                    }
                }
                else
                {
                    return this.terminalStrip.Properties.get_Property(20901, 30).ToString();
                }

            }
            // Writes only index 30, so once set, the value hides anything held in index 20.
            set { this.terminalStrip.Properties.set_Property(20901, 30, value); }
        }
        
        internal int Order
        {
            get
            {
                // Reads index 31 of property 20901 and falls back to index 21. A missing or
                // non-numeric value gives 0. For example, an empty index 31 and "5" in index 21
                // gives 5, while "abc" gives 0.
                if (this.terminalStrip.Properties.get_Property(20901, 31).IsEmpty)
                {
                    if (this.terminalStrip.Properties.get_Property(20901, 21).IsEmpty)
                    {
                        return 0;
                    }
                    else
                    {
                        string prop = this.terminalStrip.Properties.get_Property(20901, 21).ToString();
                        int num;
                        if (int.TryParse(prop, out num))
                        {
                            return num;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    string prop = this.terminalStrip.Properties.get_Property(20901, 31).ToString();
                    int num;
                    if (int.TryParse(prop, out num))
                    {
                        return num;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            // Writes only index 31, as text, so it takes precedence over index 21 on the next
            // read.
            set { this.terminalStrip.Properties.set_Property(20901, 31, value.ToString()); }
        }
        #endregion

        internal Group Graph { get; private set; }


        /// <summary>
        /// LeftTop starts at the strip's top-left corner. When this returns, it has been moved past
        /// the header and every terminal row, ready for whatever is drawn next.
        /// </summary>
        internal Group DrawDiagram(Page page, ref PointD LeftTop, bool isRightTerminal)
        {
            List<Placement> placements = new List<Placement>();

            // The header must be drawn first, because it moves LeftTop below or beside itself
            // before the first terminal row is placed.
            placements.Add(DrawTerminalHeadDiagram(page, ref LeftTop, isRightTerminal));


            foreach (var diagram in this.terminalDiagrams)
            {
                // Each terminal draws at the current LeftTop and moves it on, so rows follow the
                // dictionary's sorted order.
                diagram.Value.DrawDiagram(page, ref LeftTop, isRightTerminal);

            }
            // Jumper lines are built only after the loop, so both terminals of every connection
            // have been drawn before their SaddleJumperPoint values are joined.
            placements.AddRange(DrawSaddleJumper(page));

            foreach (var diagram in this.terminalDiagrams)
            {
                placements.Add(diagram.Value.Graph);
            }


            // The group holds the header, then the jumper lines, then each terminal's graphic.
            Group TerminalStripGraph = new Group();
            TerminalStripGraph.Create(placements.ToArray());
            return TerminalStripGraph;


        }




        #region 表头
        private Group DrawTerminalHeadDiagram(Page page, ref PointD LeftTop,bool isRightTerminal)
        {
            // A new property list is built on every call, so the Reverse below acts on a fresh
            // column order each time.
            TerminalDiagramProperties=new TerminalDiagramPropertyList();
            List<Placement> placements = new List<Placement>();
            PointD startPoint = LeftTop;
           

            #region 绘制方案
            Rectangle rectangle = new Rectangle();
            placements.Add(rectangle);
            rectangle.Create(page);
            // Horizontally, the strip band hangs down from LeftTop. For example, LeftTop (0,100)
            // with StripHeigh 10 and FormWidth 80 gives a rectangle from (0,90) to (80,100).
            // Vertically, it extends right by StripHeigh and up by FormWidth.
            if (TerminalPropertySettings.Default.IsDiagramHorizontal)
            {
                rectangle.SetArea(new PointD(LeftTop.X, LeftTop.Y - TerminalPropertySettings.Default.StripHeigh),
                    new PointD(LeftTop.X + TerminalDiagramProperties.FormWidth, LeftTop.Y));

            }
            else
            {
                rectangle.SetArea(LeftTop,
                    new PointD(LeftTop.X + TerminalPropertySettings.Default.StripHeigh, LeftTop.Y + TerminalDiagramProperties.FormWidth));
            }
            #endregion

            #region 绘制端子排名称
            PointD CenterPoint;
            // Without engraving text, the strip name sits in the middle of the band. In the
            // horizontal example this is at (40,95).
            if (!TerminalPropertySettings.Default.IsShowStripGravingText || string.IsNullOrWhiteSpace(this.GravingText))
            {
                if (TerminalPropertySettings.Default.IsDiagramHorizontal)
                {
                    
                    CenterPoint =  new PointD(startPoint.X + TerminalDiagramProperties.FormWidth / 2,
                                               startPoint.Y - TerminalPropertySettings.Default.StripHeigh / 2);
                }
                else
                {
                    CenterPoint= new PointD(startPoint.X + TerminalPropertySettings.Default.StripHeigh / 2,
                                               startPoint.Y + TerminalDiagramProperties.FormWidth / 2);
                }
            }
            else
            {
                Text TerminalStripGravingText = new Text();
                TerminalStripGravingText.Create(page, GravingText, TerminalPropertySettings.Default.StripGravingTextHeigh);
                placements.Add(TerminalStripGravingText);
                TerminalStripGravingText.Justification = TextBase.JustificationType.CenterCenter;
                if (TerminalPropertySettings.Default.IsDiagramHorizontal)
                {
                    // With engraving text, the band is split into thirds: the name goes two thirds
                    // down and the engraving text one third down. With StripHeigh 9 and Y 100, the
                    // name is at 94 and the engraving text at 97.
                    CenterPoint = new PointD(startPoint.X + TerminalDiagramProperties.FormWidth / 2,
                                               startPoint.Y - (TerminalPropertySettings.Default.StripHeigh * 2 / 3));
                    TerminalStripGravingText.Location= new PointD(startPoint.X + TerminalDiagramProperties.FormWidth / 2,
                                               startPoint.Y - (TerminalPropertySettings.Default.StripHeigh * 1 / 3));

                }
                else
                {
                    CenterPoint = new PointD(startPoint.X + (TerminalPropertySettings.Default.StripHeigh * 2 / 3),
                                               startPoint.Y + TerminalDiagramProperties.FormWidth / 2);
                    TerminalStripGravingText.Location = new PointD(startPoint.X + (TerminalPropertySettings.Default.StripHeigh * 1 / 3),
                                               startPoint.Y + TerminalDiagramProperties.FormWidth / 2);


                }
            }
            #endregion

            #region 绘制端子排
            Text TerminalStripNameText = new Text();
            TerminalStripNameText.Create(page, this.DT, TerminalPropertySettings.Default.StripNameTextHeigh);
            TerminalStripNameText.Justification = TextBase.JustificationType.CenterCenter;
            TerminalStripNameText.Location = CenterPoint;
            if (TerminalPropertySettings.Default.IsDiagramHorizontal)
            {
                TerminalStripNameText.Rotation = 0;
                // LeftTop moves just past the strip band: downward when horizontal, to the right
                // when vertical. This is where the header columns begin.
                LeftTop = new PointD(startPoint.X, startPoint.Y - TerminalPropertySettings.Default.StripHeigh);
            }
            else
            {
                TerminalStripNameText.Rotation = Math.PI / 2;
                LeftTop = new PointD(startPoint.X + TerminalPropertySettings.Default.StripHeigh, startPoint.Y);
            }
            placements.Add(TerminalStripNameText);
            #endregion
            #region 绘制表头
            if (isRightTerminal)
            {
                // Right-hand strips list the header columns in reverse order. The list is reversed
                // even when the header is not shown.
                TerminalDiagramProperties.TerminalDiagramProperties.Reverse();
            }
            if (TerminalPropertySettings.Default.IsShowHead)
            {
                foreach (TextProperty tp in TerminalDiagramProperties.TerminalDiagramProperties)
                {
                    List<GraphicalPlacement> placement = tp.PlaceFormHead(page, ref LeftTop);
                    placements.AddRange(placement);

                }
                if (TerminalPropertySettings.Default.IsDiagramHorizontal)
                {
                    // Whatever position PlaceFormHead left in LeftTop is replaced by the start
                    // point offset by the band plus the header. For example, with start (0,100),
                    // StripHeigh 10 and HeadHeigh 15, this gives (0,75). If IsShowHead is off,
                    // LeftTop stays just past the band.
                    LeftTop = new PointD(startPoint.X, startPoint.Y - TerminalPropertySettings.Default.StripHeigh - TerminalPropertySettings.Default.HeadHeigh);
                }
                else
                {
                    LeftTop = new PointD(startPoint.X + TerminalPropertySettings.Default.StripHeigh + TerminalPropertySettings.Default.HeadHeigh, startPoint.Y);
                }
            }
 
            #endregion

            #region 组合
            Group TerminalGraph = new Group();
            TerminalGraph.Create(placements.ToArray());
           
            return TerminalGraph;
            #endregion
        }

        

        #endregion
        /// <summary>
        /// Draws one straight line per saddle jumper, between the SaddleJumperPoint values of the
        /// two terminals it joins.
        /// </summary>
        private List<Placement> DrawSaddleJumper(Page page)
        {
            List<Placement> placements = new List<Placement>();
            List<Connection> ConnList = new List<Connection>();
            foreach(var diagram in this.terminalDiagrams)
            {
                ConnList.AddRange(diagram.Value.SaddleJumpers);
            }
            // Distinct drops repeated entries, so a connection reported by both of its terminals
            // gives only one line.
            ConnList = ConnList.Distinct().ToList();
            foreach(var conn in ConnList)
            {
                Line line = new Line();
                line.Create(page);
                // Each pin's parent function is cast to Terminal and looked up in this strip's
                // dictionary. That lookup throws if either end belongs to a terminal outside this
                // strip.
                line.StartPoint = this.terminalDiagrams[(Eplan.EplApi.DataModel.EObjects.Terminal)conn.StartPin.ParentFunction].SaddleJumperPoint;
                line.EndPoint = this.terminalDiagrams[(Eplan.EplApi.DataModel.EObjects.Terminal)conn.EndPin.ParentFunction].SaddleJumperPoint;
                placements.Add(line);
            }
            return placements;
        }



    }
}
