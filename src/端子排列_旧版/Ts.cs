/*
 * Wraps one terminal strip of a project. Each constructor finds, creates or trims the strip
 * definition and then loads its terminals. The object then supplies captions, a size and the
 * drawing of the strip on a layout page. TerminalStrip must be resolved before GetTerminal runs,
 * because GetTerminal reads TerminalStrip.Terminals and the strip name for its warning.
 * GetTerminal clears each terminal's sort code, drops terminals that have no number, and may
 * replace the list with the result of 补充连续端子.CreatContinuityTerminals. Size feeds PlaceTerminal,
 * which advances a shared placement point by the strip length so that repeated calls lay strips
 * end to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;
using Eplan.EplApi.Base;



namespace Eplan.EplAddin.Addin1.端子排列_旧版
{
   /// <summary>
   /// Класс для обработки клеммной сборки (ТС)
   /// </summary>
   internal class Ts
   {

      /// <summary>
      /// Full name used for the exact-name search of the strip and written to the Name of the
      /// placed function.
      /// </summary>
      private string terminalStripFullName;

      Project SltPrj;
      public TerminalStrip TerminalStrip;
      

      /// <summary>
      /// Holds only terminals with FUNC_TYPE 1 and a non-empty number, in the order set by
      /// GetTerminal or TerminalOrderByNumber; NameAndNum reads the first and last entries.
      /// </summary>
      public List<Terminal> Terminals;

      /// <summary>
      /// Set by GetTerminal when at least one terminal lacked a number; NameAndNum then falls back
      /// to the plain strip name.
      /// </summary>
      bool IsHaveNullTerminals = false;
     
      /// <summary>
      /// Looks the strip up in the project by its full name. The continuity-terminal choice is read
      /// from frm_Terminals only here, so later changes to it do not affect this object.
      /// </summary>
      public Ts(Project SltPrj, string TerminalStripFullName, int Arrange)
      {
         this.SltPrj = SltPrj;
         this.terminalStripFullName = TerminalStripFullName;
         this.Arrange = Arrange;

         GetTerminalStrip();

         GetTerminal(frm_Terminals.IsCreatContinuityTerminals);
         
      }
      /// <summary>
      /// Starts from a strip function already placed on a page and finds the strip definition
      /// through its cross-references instead of a name search, with the same create/keep/remove
      /// handling as GetTerminalStrip.
      /// </summary>
      public Ts(Function PlacedTerminalStrip, int Arrange)
      {
         SltPrj = PlacedTerminalStrip.Project;
         terminalStripFullName = PlacedTerminalStrip.Name;
         this.Arrange = Arrange;

         List<TerminalStrip> TerminalStrips = PlacedTerminalStrip.CrossReferencedObjectsAll.OfType<TerminalStrip>().ToList();
         // With no cross-referenced definition a new one is created and named after the placed
         // function, so TerminalStrip is never null afterwards.
         if (TerminalStrips.Count() == 0)
         {
            TerminalStrip = new TerminalStrip();
            FunctionDefinition oFunctionDefinition = new FunctionDefinition(SltPrj, Function.Enums.Category.TerminalStripDefinition, 1, 1);
            TerminalStrip.Create(SltPrj, oFunctionDefinition);
            TerminalStrip.Name = this.terminalStripFullName;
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

         // Size reads ArticleReferences[0] of the strip, so a strip without any part gets one
         // here.
         if (TerminalStrip.ArticleReferences.Count() == 0)
         {
            TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
         }

         GetTerminal(frm_Terminals.IsCreatContinuityTerminals);
        
      }
      #region Поля


      public string TerminalStripFullName
      {
         get
         {
            return terminalStripFullName;
         }
      }

      /// <summary>
      /// The display name comes from supplementary field 03 rather than from Name; PlaceTerminal
      /// uses it as the visible name.
      /// </summary>
      public string TerminalStripName
      {
         get
         {
            return (string)TerminalStrip.Properties[ObjectPropertyId.FUNCTION_CUSTOM_SUPPLEMENTARYFIELD03];
         }
      }

      /// <summary>
      /// True when any loaded terminal has no article reference; an empty terminal list gives
      /// false.
      /// </summary>
      public bool IsNotUseParts
      {
         get
         {
            bool IsNotUseParts = false;

            Terminals.ForEach(i => { if (i.ArticleReferences.Count() == 0) IsNotUseParts = true; });

            return IsNotUseParts;
         }
      }
      /// <summary>
      /// List caption. When unnumbered terminals were found only the strip name is shown; otherwise
      /// the first terminal's field and the first and last numbers in the current list order, e.g.
      /// "X1(1~12)". An empty terminal list also shows only the strip name.
      /// </summary>
      public string NameAndNum
      {
         get
         {
            if (IsHaveNullTerminals || Terminals.Count == 0)
            {
               return TerminalStripName;
            }
            else
               return (string)Terminals[0].Properties[ObjectPropertyId.FUNCTION_CUSTOM_SUPPLEMENTARYFIELD03] + "(" + (string)Terminals.First().Properties[ObjectPropertyId.FUNCTION_TERMINAL_NUMBER] + "~" + (string)Terminals.Last().Properties[ObjectPropertyId.FUNCTION_TERMINAL_NUMBER] + ")";
         }
      }


      /// <summary>
      /// Replaces Terminals with a new sorted list; e.g. numbers "A", "10", "2" end up as 2, 10, A
      /// because an unparsable number sorts at int.MaxValue.
      /// </summary>
      public void TerminalOrderByNumber()
      {
         // Numeric numbers are ordered by value, so "2" sorts before "10"; other numbers follow by text.
         Terminals = Terminals.OrderBy(i => { int n; return int.TryParse(i.Properties.get_Property(ObjectPropertyId.FUNCTION_TERMINAL_NUMBER).ToString(), out n) ? n : int.MaxValue; })
            .ThenBy(i => i.Properties.get_Property(ObjectPropertyId.FUNCTION_TERMINAL_NUMBER).ToString()).ToList();
      }
      /// <summary>
      /// Порядок в общей структуре панели
      /// </summary>
      public int Arrange { get; set; }

      /// <summary>
      /// Width is the strip article width plus width × count for every part of every terminal, and
      /// height is the largest article height seen. E.g. an end part 5 wide plus ten terminals each
      /// with one part 6.2 wide gives 5 + 62 = 67. The value is recomputed on every read.
      /// </summary>
      public TerminalSize Size
      {
         get
         {
            double TS_Width = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_WIDTH.ToDouble();
            double Heigh = TerminalStrip.ArticleReferences[0].Properties.ARTICLE_HEIGHT.ToDouble();

            foreach (Terminal oTerminal in Terminals)
            {
               foreach (ArticleReference PartsPlacement in oTerminal.ArticleReferences)
               {
                  if (Heigh < PartsPlacement.Properties.ARTICLE_HEIGHT.ToDouble())
                     Heigh = PartsPlacement.Properties.ARTICLE_HEIGHT.ToDouble();

                  TS_Width = TS_Width + PartsPlacement.Properties.ARTICLE_WIDTH * PartsPlacement.Properties.ARTICLEREF_COUNT.ToDouble();
               }
            }

            return new TerminalSize() { Width = TS_Width, Heigh = Heigh };
         }
      }

      /// <summary>
      /// Размещает ТС на схеме
      /// </summary>
      public bool PlaceTerminal(Page LayoutPage, ref PointD PlacePoint, EnumSideName Side, SymbolVariant oSymbolVariant)
      {
         // A new function is created on the page with the given symbol; it gets the full name as
         // Name and field 03 as VisibleName.
         Function oFunction = new Function();
         oFunction.Create(LayoutPage,oSymbolVariant);

         oFunction.Name = TerminalStripFullName;

         oFunction.VisibleName = TerminalStripName;

         FunctionDefinition oFunctionDefinition = new FunctionDefinition(LayoutPage.Project, Function.Enums.Category.TerminalStrip, 1, 2);
         oFunction.FunctionDefinition = oFunctionDefinition;
         

         List<PropertyPlacement> PropertyPlacements = new List<PropertyPlacement>();


         // One text placement for the function name, put on the project layer with Id 490; First
         // throws if the project has no such layer.
         ContextPropertyPlacement oPropertyPlacement = new ContextPropertyPlacement();
         oPropertyPlacement.Create(oFunction, ObjectPropertyId.FUNCTION_NAME);
         oPropertyPlacement.Layer = oFunction.Project.LayerTable.Layers.Where(i => i.Id == 490).First();


         // Left lays the strip vertically: the area is Size.Heigh across and Size.Width downward,
         // the article turns 90°, the function is centred on PlacePoint.X, and PlacePoint.Y drops
         // by the width so the next strip starts below. E.g. point (100, 500), width 67, height
         // 40: function at (80, 500), next point (100, 433).
         if (Side == EnumSideName.Left)
         {
            oPropertyPlacement.Rotation = Math.PI / 2;
            oPropertyPlacement.Justification = TextBase.JustificationType.LeftBottom;
            oPropertyPlacement.BasePoint = ContextPropertyPlacement.Enums.BasePoint.PointE;

            oPropertyPlacement.Location = new PointD(0, 0);
            PropertyPlacements.Add(oPropertyPlacement);

            PointD P1 = new PointD(0, -Size.Width);
            PointD P2 = new PointD(Size.Heigh, 0);

            oFunction.SetLogicalArea(P1, P2);

            oFunction.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;

            oFunction.Location = new PointD(PlacePoint.X - Size.Heigh / 2, PlacePoint.Y);


            PlacePoint.Y -= Size.Width;

            oFunction.ReorderPropertyPlacements(PropertyPlacements);
            

         }
         else if (Side == EnumSideName.Right)
         {
            oPropertyPlacement.Rotation = Math.PI / 2;
            oPropertyPlacement.Justification = TextBase.JustificationType.RightBottom;
            oPropertyPlacement.BasePoint = ContextPropertyPlacement.Enums.BasePoint.PointF;

            oPropertyPlacement.Location = new PointD(0, 0);
            PropertyPlacements.Add(oPropertyPlacement);

            PointD P1 = new PointD(0, -Size.Width);
            PointD P2 = new PointD(Size.Heigh, 0);
            
            oFunction.SetLogicalArea(P1, P2);
            oFunction.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 90;

            oFunction.Location = new PointD(PlacePoint.X - Size.Heigh / 2, PlacePoint.Y);


            PlacePoint.Y -= Size.Width;

            oFunction.ReorderPropertyPlacements(PropertyPlacements);
            
         }
         else if (Side == EnumSideName.Cross1 || Side == EnumSideName.Cross2 || Side == EnumSideName.Cross3 || Side == EnumSideName.Cross4)
         {
            oPropertyPlacement.Rotation = 0;
            oPropertyPlacement.Justification = TextBase.JustificationType.LeftBottom;
            oPropertyPlacement.BasePoint = ContextPropertyPlacement.Enums.BasePoint.PointC;

            oPropertyPlacement.Location = new PointD(0, 0);
            PropertyPlacements.Add(oPropertyPlacement);

            PointD P1 = new PointD(0, -Size.Heigh);
            PointD P2 = new PointD(Size.Width, 0);

            oFunction.SetLogicalArea(P1, P2);

            oFunction.Properties.FUNC_ARTICLEPLACEMENT_ROTATIONANGLE = 0;

            oFunction.Location = new PointD(PlacePoint.X, PlacePoint.Y + Size.Heigh / 2);

            PlacePoint.X += Size.Width;
            
            oFunction.ReorderPropertyPlacements(PropertyPlacements);
         }
         
         

         // The result is always true; callers see the effect only through PlacePoint.
         return true;
      }

      /// <summary>
      /// Exact-name search for the strip definition. If none is found, one is created under the
      /// full name; if several are found, the first is kept and the rest are removed.
      /// </summary>
      private void GetTerminalStrip()
      {
         DMObjectsFinder oDMObjectsFinder = new DMObjectsFinder(SltPrj);
         FunctionsFilter oFilter = new FunctionsFilter();
         oFilter.Name = TerminalStripFullName;
         oFilter.ExactNameMatching = true;

         TerminalStrip[] oTerminalStrips = oDMObjectsFinder.GetTerminalStrips(oFilter);

         if (oTerminalStrips.Count() == 0 )
         {
            TerminalStrip = new TerminalStrip();
            FunctionDefinition oFunctionDefinition = new FunctionDefinition(SltPrj, Function.Enums.Category.TerminalStripDefinition, 1, 1);
            TerminalStrip.Create(SltPrj, oFunctionDefinition);
            TerminalStrip.Name = this.terminalStripFullName;
         }
         else if (oTerminalStrips.Count() == 1)
         {
            TerminalStrip = oTerminalStrips.First();
         }
         else if (oTerminalStrips.Count() > 1)
         {
            TerminalStrip = oTerminalStrips.First();
            for (int i = 1; i < oTerminalStrips.Count(); i++)
            {
               oTerminalStrips[i].Remove();
            }
         }

         // Same guarantee as in the placed-function constructor: Size needs ArticleReferences[0].
         if (TerminalStrip.ArticleReferences.Count() == 0)
         {
            TerminalStrip.AddArticleReference("PXC.KLM-A", "1", 1);
         }
      }

      private void GetTerminal(bool IsCreatContinuityTerminals)
      {
         // Keeps only terminals whose FUNC_TYPE is 1.
         Terminals = TerminalStrip.Terminals.Where(i => i.Properties.FUNC_TYPE == 1).ToList();

         List<Terminal> Terminals_NullPartsNum = new List<Terminal>();

         foreach (Terminal t in Terminals)
         {
            // The sort code of every kept terminal, numbered or not, is cleared before the number
            // filter.
            t.Properties.FUNC_TERMINALSORTCODE = string.Empty;

            if (t.Properties.get_Property(ObjectPropertyId.FUNCTION_TERMINAL_NUMBER).IsEmpty)
            {
               Terminals_NullPartsNum.Add(t);
            }
         }
         // A single error box names the strip. The unnumbered terminals are still dropped below
         // and loading continues.
         if (Terminals_NullPartsNum.Count > 0)
         {
            IsHaveNullTerminals = true;
            MessageBox.Show(this.TerminalStripName+"端子排存在无端子号端子！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }

         Terminals = Terminals.Where(i => !i.Properties.get_Property(ObjectPropertyId.FUNCTION_TERMINAL_NUMBER).IsEmpty).ToList();



         // The list passed in already excludes unnumbered terminals, and the returned list
         // replaces Terminals.
         if (IsCreatContinuityTerminals)
         {
            Terminals = 补充连续端子.CreatContinuityTerminals(Terminals, SltPrj);
         }
         

      }

      
       #endregion


      


   }
}
