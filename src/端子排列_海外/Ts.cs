/*
 * Wraps one terminal strip of a project for rail layout. It finds or creates the strip, keeps its
 * labelled terminals in Terminals, and derives a display name, a size and a placed symbol from
 * them. One constructor looks the strip up by full name, and the other follows the
 * cross-references of a symbol already on a page. Both keep a single strip, give it an article
 * reference if it has none, and then collect terminals. Terminals is the shared state read by
 * Size, NameAndNum, IsNotUseParts and PlaceTerminal, and Arrange holds the strip's position as set
 * by the caller.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Eplan.EplApi.DataModel.MasterData;

namespace Eplan.EplAddin.Addin1.端子排列_海外
{
    internal class Ts
    {
        private Project SltPrj;
        private string terminalStripFullName;
        public TerminalStrip TerminalStrip;
        public List<Terminal> Terminals;
        /// <summary>
        /// Set by GetTerminal when any terminal had no label; NameAndNum then falls back to the
        /// strip name.
        /// </summary>
        private bool IsHaveNullTerminals = false;

        public Ts(Project SltPrj, string TerminalStripFullName,int Arrange)
        {
            this.SltPrj = SltPrj;
            this.terminalStripFullName = TerminalStripFullName;
            this.Arrange = Arrange;
            // The order matters here: GetTerminal reads TerminalStrip, so the strip must be
            // resolved first.
            GetTerminalStrip();
            GetTerminal(frm_Terminals.IsCreatContinuityTerminals);
        }
        public Ts(Function PlacedTerminalStrip, int Arrange)
        {
            SltPrj = PlacedTerminalStrip.Project;
            this.terminalStripFullName = PlacedTerminalStrip.Name;
            this.Arrange = Arrange;
            // Collects the terminal strips cross-referenced by the placed symbol. The branches
            // below match GetTerminalStrip: none creates a new strip with this name, one is used
            // as is, and several keep the first and remove the rest from the project.
            List<TerminalStrip> lstTerminalStrip = PlacedTerminalStrip.CrossReferencedObjectsAll.OfType<TerminalStrip>().ToList();
            if (lstTerminalStrip.Count() == 0)
            {
                TerminalStrip = new TerminalStrip();
                FunctionDefinition oFD = new FunctionDefinition(SltPrj, Function.Enums.Category.TerminalStrip, 1, 1);
                TerminalStrip.Create(SltPrj, oFD);
                TerminalStrip.Name = TerminalStripFullName;
            }

            else if (lstTerminalStrip.Count() == 1)
            {
                TerminalStrip = lstTerminalStrip.First();
            }
            else if (lstTerminalStrip.Count() > 1)
            {
                TerminalStrip = lstTerminalStrip.First();
                for (int i = 1; i < lstTerminalStrip.Count(); i++)
                {
                    lstTerminalStrip[i].Remove();
                }
            }
            // Size reads ArticleReferences[0] of the strip, so a strip without one is given a
            // default reference here.
            if (TerminalStrip.ArticleReferences.Count() == 0)
            {
                TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
            }

            GetTerminal(frm_Terminals.IsCreatContinuityTerminals);

        }
        public string TerminalStripFullName { get { return terminalStripFullName; } }
        public string TerminalStripName { get { return (string)TerminalStrip.Properties[ObjectPropertyDefs.TerminalStripName].ToString(); } }
        public bool IsNotUseParts
        {
            get
            {
                // Becomes true if any terminal in Terminals has no article reference; the loop
                // visits every terminal and does not stop early.
                bool IsNotUseParts = false;
                Terminals.ForEach(i =>
                {
                    if (i.ArticleReferences.Count() == 0) IsNotUseParts = true;
                });
                return IsNotUseParts;
            }
        }
        public string NameAndNum
        {
            get
            {
                // Example: with column 8 value "X" and labels 1 to 12 in list order, the result is
                // "X(1~12)". The first and last labels come from the current order of Terminals,
                // so call TerminalOrderByNumber first if numeric order is wanted.
                if (IsHaveNullTerminals || Terminals.Count == 0)
                {
                    return TerminalStripName;
                }
                else
                    return Terminals[0].Properties.FUNC_CUSTOMER_COLUMN8 + "(" + Terminals.First().Properties.FUNC_TERMINALLABELING + "~" + Terminals.Last().Properties.FUNC_TERMINALLABELING + ")";
            }
        }
        /// <summary>
        /// Numeric labels are ordered by value, so "2" sorts before "10"; other labels follow by text.
        /// </summary>
        public void TerminalOrderByNumber()
        {

            // Non-numeric labels get the key int.MaxValue so they follow all numbers, and ThenBy
            // on the text breaks ties. For example, "02" and "2" both parse to 2 and are then
            // ordered by their text.
            Terminals = Terminals.OrderBy(i => { int n; return int.TryParse(i.Properties.FUNC_TERMINALLABELING.ToString(), out n) ? n : int.MaxValue; })
                .ThenBy(i => i.Properties.FUNC_TERMINALLABELING.ToString()).ToList();
        }
        /// <summary>
        /// Position of this strip along its rail; TsInGuideRail assigns it and sorts by it.
        /// </summary>
        public int Arrange { get; set; }
        /// <summary>
        /// Recomputed from article data on every read. Width starts at the strip's first article
        /// width and adds, for each terminal article, its width times its count. Height is the
        /// largest article height seen. Example: a strip article of width 5 plus one terminal
        /// article of width 6 and count 2 gives a width of 17.
        /// </summary>
        public TerminalSize Size
        {
            get
            {
                double width = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_WIDTH.ToDouble();
                double height = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_HEIGHT.ToDouble();
                var Terms = Terminals;
                foreach (Terminal oT in Terms)
                {
                    foreach (ArticleReference inner in oT.ArticleReferences)
                    {
                        if (height < inner.Properties.ARTICLE_HEIGHT.ToDouble())
                            height = inner.Properties.ARTICLE_HEIGHT.ToDouble();
                        width += (double)inner.Properties.ARTICLE_WIDTH * inner.Properties.ARTICLEREF_COUNT.ToDouble();
                    }
                }

                return new TerminalSize { Width = width, Heigh = height };
            }
        }
        /// <summary>
        /// Places one symbol and advances PlacePoint by the strip width, so calls in sequence lay
        /// strips end to end: downward on Left and Right, rightward on the cross rails.
        /// </summary>
        public bool PlaceTerminal(Page LayoutPage, ref PointD PlacePoint, EnumSideName Side,SymbolVariant oSymbolVariant)
        {
            // Creates a new symbol on each call and copies its name, name parts and visible name
            // from the first terminal, so Terminals must not be empty.
            Function TerminalSymbol = new Function();
            TerminalSymbol.Create(LayoutPage, oSymbolVariant);
            TerminalSymbol.Name = Terminals.First().Name;
            TerminalSymbol.NameParts = Terminals.First().NameParts;
            TerminalSymbol.VisibleName = Terminals.First().VisibleName;
            // The Document category is the category TsInGuideRail filters on when it collects
            // placed strips from the page.
            FunctionDefinition FD = new FunctionDefinition(LayoutPage.Project, Eplan.EplApi.DataModel.Function.Enums.Category.Document, 1, 2);
            TerminalSymbol.FunctionDefinition = FD;
            List<PropertyPlacement> plist = new List<PropertyPlacement>();
            
            // A single text placement for property id 20010 is put on the layer with id 490; First
            // throws if the project has no such layer.
            var pp = new ContextPropertyPlacement();
            pp.Create(TerminalSymbol, (AnyPropertyId)20010);
            pp.Layer = TerminalSymbol.Project.LayerTable.Layers.Where(i => i.Id == 490).First();
            if (Side == EnumSideName.Left)
            {
                pp.Rotation = Math.PI / 2;
                pp.Justification = TextBase.JustificationType.CenterLeft;
                pp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.LowerLeft;
                pp.Location = new PointD(0, 0);
                plist.Add(pp);
                // Left and Right are rotated 90 degrees: the logical area runs Size.Width downward
                // and Size.Heigh to the right.
                PointD min = new PointD(0, -Size.Width);
                PointD max = new PointD(Size.Heigh, 0);
                TerminalSymbol.SetLogicalArea(min, max);
                TerminalSymbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = (int)90;
                // Example: PlacePoint (100, 500) with width 40 and Heigh 50 sets the location to
                // (75, 500) and moves PlacePoint to (100, 460) for the next strip.
                TerminalSymbol.Location = new PointD(PlacePoint.X - Size.Heigh / 2, PlacePoint.Y);
                PlacePoint.Y -= Size.Width;
                TerminalSymbol.ReorderPropertyPlacements(plist);
            }
            else if (Side == EnumSideName.Right)
            {
                pp.Rotation = Math.PI / 2;
                // Same geometry as Left; only the text justification and anchor are on the right.
                pp.Justification = TextBase.JustificationType.CenterRight;
                pp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.LowerRight;
                pp.Location = new PointD(0, 0);
                plist.Add(pp);
                PointD min = new PointD(0, -Size.Width);
                PointD max = new PointD(Size.Heigh, 0);
                TerminalSymbol.SetLogicalArea(min, max);
                TerminalSymbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;
                TerminalSymbol.Location = new PointD(PlacePoint.X - Size.Heigh / 2, PlacePoint.Y);
                PlacePoint.Y -= Size.Width;
                TerminalSymbol.ReorderPropertyPlacements(plist);
            }
            else if (Side == EnumSideName.Cross1 || Side == EnumSideName.Cross2 || Side == EnumSideName.Cross3 || Side == EnumSideName.Cross4)
            {
                pp.Rotation = 0;
                pp.Justification = TextBase.JustificationType.CenterLeft;
                pp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.UpperLeft;
                pp.Location = new PointD(0, 0);
                plist.Add(pp);
                // Cross rails are not rotated: the area runs Size.Width to the right and
                // Size.Heigh downward, the symbol is centred vertically on PlacePoint.Y, and
                // PlacePoint.X moves right by the width.
                PointD min = new PointD(0, -Size.Heigh);
                PointD max = new PointD(Size.Width, 0);
                TerminalSymbol.SetLogicalArea(min, max);
                TerminalSymbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 0;
                TerminalSymbol.Location = new PointD(PlacePoint.X, PlacePoint.Y + Size.Heigh / 2);
                PlacePoint.X += Size.Width;
                TerminalSymbol.ReorderPropertyPlacements(plist);
            }
            // Returns true on every path that does not throw. A side outside the listed ones still
            // creates the symbol but leaves PlacePoint unchanged.
            return true;

        }
        private void GetTerminalStrip()
        {
            // Matches the full name exactly. If none is found, a new strip with that name is
            // created; if several are found, the first is kept and the others are removed from the
            // project, so one strip per name remains.
            DMObjectsFinder TsFinder = new DMObjectsFinder(SltPrj);
            FunctionsFilter FunctionFilter = new FunctionsFilter();
            FunctionFilter.Name = TerminalStripFullName;
            FunctionFilter.ExactNameMatching = true;
            TerminalStrip[] TerminalStrips = TsFinder.GetTerminalStrips(FunctionFilter);
            if (TerminalStrips.Count() == 0)
            {
                TerminalStrip = new TerminalStrip();
                FunctionDefinition oFD = new FunctionDefinition(SltPrj, Function.Enums.Category.TerminalStrip, 1, 1);
                TerminalStrip.Create(SltPrj, oFD);
                TerminalStrip.Name = TerminalStripFullName;
            }

            else if (TerminalStrips.Count() == 1)
            {
                TerminalStrip = TerminalStrips.First();
            }
            else if (TerminalStrips.Count() > 1)
            {
                TerminalStrip = TerminalStrips.First();
                for (int i = 1; i < TerminalStrips.Count(); i++)
                {
                    TerminalStrips[i].Remove();
                }
            }
            // Guarantees the reference that Size reads at index 0.
            if (TerminalStrip.ArticleReferences.Count() == 0)
            {
                TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
            }
        }
        private void GetTerminal(bool IsCreatContinuityTerminals)
        {
            // Terminals whose FUNC_TYPE is not 1 are left out first. The sort code of every kept
            // terminal, labelled or not, is then cleared.
            Terminals = TerminalStrip.Terminals.Where(i => i.Properties.FUNC_TYPE == 1).ToList();
            List<Terminal> NoNumT = new List<Terminal>();
            foreach (Terminal oT in Terminals)
            {
                oT.Properties.FUNC_TERMINALSORTCODE = string.Empty;
                if (oT.Properties[ObjectPropertyDefs.FUNC_TERMINALLABELING].IsEmpty)
                {
                    NoNumT.Add(oT);
                }
            }
            // A single message box is shown for the whole strip, not one per terminal, and the
            // flag also switches NameAndNum to the strip name.
            if (NoNumT.Count > 0)
            {
                IsHaveNullTerminals = true;
                MessageBox.Show(TerminalStripName + "端子排存在无端子号端子！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Unlabelled terminals are dropped so that sorting, sizing and NameAndNum see only
            // labelled ones.
            Terminals = Terminals.Where(i => !i.Properties[ObjectPropertyDefs.FUNC_TERMINALLABELING].IsEmpty).ToList();
            if(IsCreatContinuityTerminals)
            {
                // When the flag is set, the list is replaced by what the helper returns for these
                // terminals and this project.
                Terminals = 补充连续端子.CreatContinuityTerminals(Terminals, SltPrj);
            }
        }
    }
}
