/*
 * Wraps one EPLAN terminal strip and its numbered terminals so the strip can be ordered, measured
 * and drawn on a layout page. Both constructors resolve the strip first, either by exact name
 * search or through a placed function's cross references. They keep the first match and remove any
 * others, create the strip when none exists, and give it a default article reference when it has
 * none; only then is the terminal list collected. TerminalStrip and Terminals are shared by the
 * naming, sizing and placing members, and PlaceTerminal advances a point the caller owns so that
 * consecutive strips lie end to end.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.端子排列_国内
{
    /// <summary>
    /// Panel naming data, which TsInGuideRail only stores and hands back.
    /// </summary>
    public struct PanelStruct
    {
        public string Description { get; set; }
        public string Functionalassignment;
        public string Plant;
    }

    class Ts
    {
        string terminalStripFullName;
        Project SltPrj;
        public TerminalStrip TerminalStrip;
        public List<Terminal> Terminals;

        /// <summary>
        /// Set when GetTerminal finds a terminal with an empty property 20030; nothing here resets
        /// it, so NameAndNum falls back to the bare strip name for the life of the instance.
        /// </summary>
        bool IsHaveNullTerminals = false;

        /// <summary>
        /// GetTerminal has to run after GetTerminalStrip because it reads TerminalStrip.Terminals.
        /// </summary>
        public Ts(Project SltPrj, string TerminalStripFullName, int Arrange)
        {
            this.SltPrj = SltPrj;
            this.terminalStripFullName = TerminalStripFullName;
            this.Arrange = Arrange;
            GetTerminalStrip();
            GetTerminal(false);
        }
       
        
        public Ts(Function PlacedTerminalStrip, int Arrange)
        {
            this.SltPrj = PlacedTerminalStrip.Project;
            this.terminalStripFullName = PlacedTerminalStrip.Name;
            this.Arrange = Arrange;

            // The branches below mirror GetTerminalStrip. With zero matches a strip named after
            // the placed function is created, and every match after the first is removed from the
            // project.
            List<TerminalStrip> terminalstrips = ((StorableObject)PlacedTerminalStrip).CrossReferencedObjectsAll.OfType<TerminalStrip>().ToList();

            if (terminalstrips.Count() == 0)
            {
                TerminalStrip = new TerminalStrip();
                FunctionDefinition tsDefinition = new FunctionDefinition(SltPrj, Function.Enums.Category.Terminal, 1, 1);
                TerminalStrip.Create(SltPrj, tsDefinition);
                TerminalStrip.Name = TerminalStripFullName;
            }
            else if (terminalstrips.Count() == 1)
                TerminalStrip = terminalstrips.First();
            else if (terminalstrips.Count() > 1)
            {
                TerminalStrip = terminalstrips.First();
                for (int i = 1; i < terminalstrips.Count(); i++)
                    terminalstrips[i].Remove();
            }

            if (TerminalStrip.ArticleReferences.Count() == 0)
            {
                TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
            }

            GetTerminal(false);
        }

        public string TerminalStripFullName
        {
            get
            {
                return terminalStripFullName;
            }
        }
        public string TerminalStripName
        {
            get
            {
                return TerminalStrip.Properties[20215];
            }
        }

        public bool IsNotUseParts
        {
            get
            {
                // Becomes true as soon as any terminal has no article reference, so an empty
                // terminal list yields false.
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
                // Example: terminals numbered 1 to 12 give the strip name followed by "(1~12)".
                // The range takes the first and last list entries, so it reads lowest to highest
                // only after TerminalOrderByNumber.
                if (IsHaveNullTerminals || Terminals.Count == 0)
                {
                    return TerminalStripName;
                }
                else return Terminals[0].Properties[20215] + "(" + Terminals.First().Properties[20030] + "~" + Terminals.Last().Properties[20030] + ")";
            }
        }

        /// <summary>
        /// Numeric numbers are ordered by value, so "2" sorts before "10"; other numbers follow by text.
        /// </summary>
        public void TerminalOrderByNumber()
        {
            // Example: "10", "B1", "2", "A" become 2, 10, A, B1, because the non-numeric numbers
            // all get int.MaxValue and are then ordered by text.
            Terminals = Terminals.OrderBy(i => { int n; return int.TryParse(i.Properties[20030].ToString(), out n) ? n : int.MaxValue; })
                .ThenBy(i => i.Properties[20030].ToString()).ToList();
        }


        /// <summary>
        /// Position of the strip on its rail; TsInGuideRail sorts by it and stores it on the strip
        /// when saving.
        /// </summary>
        public int Arrange
        {
            get;
            set;
        }
        public TerminalSize Size
        {
            get
            {
                // Width starts at the strip's first article width, which the constructors
                // guarantee exists, and grows by each terminal article's width times its count;
                // height is the tallest single article. Example: a strip of width 10 plus two
                // terminals, each with one article of width 5.2 and count 1, gives 20.4. The loops
                // rerun on every read.
                double width = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_WIDTH.ToDouble();
                double heigh = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_HEIGHT.ToDouble();

                foreach (Terminal terminal in Terminals)
                {
                    foreach (ArticleReference ar in terminal.ArticleReferences)
                    {
                        if (heigh < ar.Properties.ARTICLE_HEIGHT.ToDouble()) heigh = ar.Properties.ARTICLE_HEIGHT.ToDouble();
                        width += ar.Properties.ARTICLE_WIDTH.ToDouble() * ar.Properties.ARTICLEREF_COUNT.ToDouble();
                    }
                }
                return new TerminalSize { Width = width, Heigh = heigh };
            }
        }

        /// <summary>
        /// PlacePoint is advanced by this strip's width so the next strip starts where this one
        /// ends. Left and Right step downward in Y, and the cross rails step right in X.
        /// </summary>
        public bool PlaceTerminal(Page LayoutPage, ref PointD PlacePoint, EnumSideName Side, SymbolVariant oSymbolVariant)
        {
            // Terminals must hold at least one terminal, since First() throws on an empty list;
            // the symbol takes the first terminal's name parts.
            Function BRU_Template_Symbol = new Function();
            BRU_Template_Symbol.Create(LayoutPage, oSymbolVariant);
            BRU_Template_Symbol.Name = Terminals.First().Name;
            BRU_Template_Symbol.NameParts = Terminals.First().NameParts;
            BRU_Template_Symbol.VisibleName = Terminals.First().VisibleName;

            FunctionDefinition tsDefinition = new FunctionDefinition(LayoutPage.Project, Function.Enums.Category.ArticleNoreference, 1, 2);
            BRU_Template_Symbol.FunctionDefinition = tsDefinition;

            List<PropertyPlacement> propertyPlacements = new List<PropertyPlacement>();
            ContextPropertyPlacement cpp = new ContextPropertyPlacement();
            cpp.Create(BRU_Template_Symbol, 20010);
            // The label for property 20010 goes on the layer whose Id is 490, and First() throws
            // if the project has no such layer.
            cpp.Layer = BRU_Template_Symbol.Project.LayerTable.Layers.Where(i => i.Id == 490).First();
            if (Side == EnumSideName.Left)
            {
                cpp.Rotation = 0;
                cpp.Justification = TextBase.JustificationType.CenterLeft;
                cpp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.BottomCenter;
                cpp.Location = new PointD(0, 0);
                propertyPlacements.Add(cpp);
                // Left and Right are handled identically. The logical area reaches Size.Width
                // downward and 80 across, the symbol sits 40 left of the point, and the point then
                // drops by the width. Example: PlacePoint (100, 500) with width 60 places the
                // symbol at (60, 500) and leaves the point at (100, 440).
                PointD setLocation = new PointD(0, -Size.Width);
                PointD SetReationArea = new PointD(80, 0);
                BRU_Template_Symbol.SetLogicalArea(setLocation, SetReationArea);
                BRU_Template_Symbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;
                BRU_Template_Symbol.Location = new PointD(PlacePoint.X - 40, PlacePoint.Y);
                PlacePoint.Y -= Size.Width;
                BRU_Template_Symbol.ReorderPropertyPlacements(propertyPlacements);
            }
            else if (Side == EnumSideName.Right)
            {
                cpp.Rotation = 0;
                cpp.Justification = TextBase.JustificationType.CenterLeft;
                cpp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.BottomCenter;
                cpp.Location = new PointD(0, 0);
                propertyPlacements.Add(cpp);
                PointD setLocation = new PointD(0, -Size.Width);
                PointD SetReationArea = new PointD(80, 0);
                BRU_Template_Symbol.SetLogicalArea(setLocation, SetReationArea);
                BRU_Template_Symbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;
                BRU_Template_Symbol.Location = new PointD(PlacePoint.X - 40, PlacePoint.Y);
                PlacePoint.Y -= Size.Width;
                BRU_Template_Symbol.ReorderPropertyPlacements(propertyPlacements);
            }
            else if (Side == EnumSideName.Cross1 || Side == EnumSideName.Cross2 || Side == EnumSideName.Cross3 || Side == EnumSideName.Cross4)
            {
                // On a cross rail the label turns a quarter turn in radians and the area spans
                // Size.Width across and 80 downward. The symbol sits 40 above the point, and the
                // point then moves right by the width.
                cpp.Rotation = Math.PI/2;
                cpp.Justification = TextBase.JustificationType.CenterLeft;
                cpp.BasePoint = ContextPropertyPlacement.Enums.BasePoint.BottomCenter;
                cpp.Location = new PointD(0, 0);
                propertyPlacements.Add(cpp);
                PointD setLocation = new PointD(0, -80);
                PointD SetReationArea = new PointD(Size.Width, 0);
                BRU_Template_Symbol.SetLogicalArea(setLocation, SetReationArea);
                BRU_Template_Symbol.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 0;
                BRU_Template_Symbol.Location = new PointD(PlacePoint.X, PlacePoint.Y+40);
                PlacePoint.X += Size.Width;
                BRU_Template_Symbol.ReorderPropertyPlacements(propertyPlacements);
            }

            // Any other side value still creates and names the symbol but neither positions it nor
            // moves the point; the result is true in every case.
            return true;
        }


       void GetTerminalStrip()
        {
            DMObjectsFinder dMObjectsFinder = new DMObjectsFinder(SltPrj);
            FunctionsFilter functionsFilter = new FunctionsFilter();
            functionsFilter.Name = TerminalStripFullName;
            functionsFilter.ExactNameMatching = true;
            TerminalStrip[] terminalstrip = dMObjectsFinder.GetTerminalStrips(functionsFilter);
            if (terminalstrip.Count() == 0)
            {
                TerminalStrip = new TerminalStrip();
                FunctionDefinition tsDefinition = new FunctionDefinition(SltPrj, Function.Enums.Category.Terminal, 1, 1);
                TerminalStrip.Create(SltPrj, tsDefinition);
                TerminalStrip.Name = TerminalStripFullName;
            }
            else if (terminalstrip.Count() == 1)
                TerminalStrip = terminalstrip.First();
            else if (terminalstrip.Count() > 1)
            {
                TerminalStrip = terminalstrip.First();
                for (int i = 1; i < terminalstrip.Count(); i++)
                    terminalstrip[i].Remove();
            }

            // Every strip leaves here with at least one article reference, which Size reads
            // through ArticleReferences[0].
            if (TerminalStrip.ArticleReferences.Count() == 0)
            {
                TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
            }
            
        }

        void GetTerminal(bool IsCreatContinuityTerminals)
        {
            Terminals = TerminalStrip.Terminals.Where(i=>i.Properties.FUNC_TYPE==1).ToList();

            List<Terminal> TerminalsNoNum = new List<Terminal>();
            foreach (Terminal ter in Terminals)
            {
                // The sort code is cleared on every terminal taken, including those dropped below
                // for lacking a number.
                ter.Properties.FUNC_TERMINALSORTCODE = string.Empty;
                if (ter.Properties[20030].IsEmpty)
                {
                    TerminalsNoNum.Add(ter);
                }
            }
            // Unnumbered terminals raise a single error box naming the strip and set
            // IsHaveNullTerminals. They are then dropped, so before the optional step below the
            // list holds only numbered terminals.
            if(TerminalsNoNum.Count>0)
            {
                IsHaveNullTerminals =true;
                MessageBox.Show( TerminalStripName+"端子排存在无端子号端子！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            Terminals = Terminals.Where(i => !i.Properties[20030].IsEmpty).ToList();

            // With the flag set, the list is replaced by what CreatContinuityTerminals returns;
            // both constructors pass false.
            if (IsCreatContinuityTerminals)
            {
                Terminals = 补充连续端子.CreatContinuityTerminals(Terminals, SltPrj);
            }
        }
    }
}
