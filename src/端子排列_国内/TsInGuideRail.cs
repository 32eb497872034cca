/*
 * Collects the terminal strips already placed along one guide rail of a layout page and keeps them
 * in an order held in each strip's Arrange. The constructor picks strips by their position
 * relative to the rail point. AddTs, RemoveTs and a WinForms list box driving MoveTs then edit the
 * shared Terminals list. SaveAndPlaced writes each strip's order and side onto the strip and draws
 * the strips one after another from the rail point.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.MasterData;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.端子排列_国内
{
    class TsInGuideRail
    {
        Project SltPrj;
        Page LayoutPage;
        Function MountingPlate;
        public List<Ts> Terminals = new List<Ts>();
        EnumSideName side;

        PointD guideRailPoint;
        PanelStruct panelName;
        public TsInGuideRail(Project SltPrj,Page LayoutPage, Function MountingPlate,EnumSideName side ,PanelStruct PanelName, PointD guideRailPoint)
        {
            this.SltPrj = SltPrj;
            this.LayoutPage = LayoutPage;
            this.MountingPlate = MountingPlate;
            this.side = side;
            this.panelName = PanelName;
            this.guideRailPoint = guideRailPoint;
            LayoutPage.Filter.ResetFilter();
            LayoutPage.Filter.Category = Function.Enums.Category.ArticleNoreference;
            List<Function> terminalstrips= LayoutPage.Functions.Where(i=>i.Properties.FUNC_CATEGORY_GROUP_ID =="8/1/2"&&isPlacedInarea(i)).ToList();
            // Strips found on the page are numbered from 1 in the page's enumeration order.
            int arrange = 1;
            foreach (Function terminalstrip in terminalstrips)
            {
                Ts ts = new Ts(terminalstrip,  arrange);
                Terminals.Add(ts);
                arrange++;
            }
        }


        public EnumSideName Side
        {
            get
            {
                return side;
            }
        }
        PointD GuideRailPoint
        {
            get
            {
                return guideRailPoint;
            }
        }
        public PanelStruct PanelName
        {
            get
            {
                return panelName;
            }
        }
        public double TerminalsHeigh
        {
            get
            {
                // Sums every strip's Size.Width whichever side the rail is on; MoveTs shows the
                // total in its label.
                double Heigh = 0;
                if (Side == EnumSideName.Left || side == EnumSideName.Right)
                {
                    Terminals.ForEach(i => Heigh += i.Size.Width);
                }
                else Terminals.ForEach(i => Heigh += i.Size.Width);
                return Heigh;
            }
        }

        bool isPlacedInarea(Function PlacedTerminalStrip)
        {
            double x = PlacedTerminalStrip.Properties.INSTANCE_XCOORD.ToDouble();
            double y = PlacedTerminalStrip.Properties.INSTANCE_YCOORD.ToDouble();
            // Left and Right rails test only x, which must lie strictly between 60 and 15 left of
            // the rail point. Cross rails need x between 20 left and 450 right, and y between 20
            // below and 70 above, all exclusive. Example: with the rail at (1000, 200), a strip at
            // x 970 belongs to a Left rail at any y.
            if (side == EnumSideName.Left || side == EnumSideName.Right)
            {
                if (x > guideRailPoint.X - 60 && x < guideRailPoint.X - 15) return true;
            }
            else if (side == EnumSideName.Cross1 || side == EnumSideName.Cross2 || side == EnumSideName.Cross3 || side == EnumSideName.Cross4)
            {
                if (x > guideRailPoint.X - 20 && x < guideRailPoint.X + 450
                    && y > guideRailPoint.Y - 20 && y < guideRailPoint.Y + 70) return true;
            }
            return false;
        }


        public void Reorder()
        {
            Terminals = Terminals.OrderBy(i => i.Arrange).ToList();
        }

        public void AddTs(List<Ts> SltTss)
        {
            int arrange=0;
            if (Terminals.Count > 0)
            {
                // Numbering continues from the last strip's Arrange, not the largest, and starts
                // at 0 on an empty rail. Example: a last Arrange of 3 numbers two added strips 4
                // and 5.
                arrange = Terminals.Last().Arrange + 1;
            }
            foreach (Ts ts in SltTss)
            {
                ts.Arrange = arrange++;
                Terminals.Add(ts);
            }
        }

        public void RemoveTs(List<Ts> SltTss)
        {
            // The input is copied first, so passing Terminals itself does not break the loop.
            // Every strip with a matching full name is removed, and Reorder leaves the resulting
            // gaps in Arrange.
            foreach (Ts SltTs in SltTss.ToList())
            {
                Terminals.RemoveAll(i => i.TerminalStripFullName == SltTs.TerminalStripFullName);
            }
            Reorder();
        }

        public void MoveTs(ListBox LB, Label lbl,bool IsUP)
        {
            // Rows must match Terminals by index, since the box is bound to that list below.
            // Selected indices come in ascending order, so moving up works from the top and moving
            // down from the bottom, which keeps adjacent selections from swapping with each other.
            // A selection touching the top or bottom cancels the whole move.
            ListBox.SelectedIndexCollection selectIndexs = LB.SelectedIndices;
            if (selectIndexs.Count == 0)return;
            List<int> indexList = new List<int>();
            int addIndex = 0;
            if (IsUP)
            {
                if (selectIndexs[0] == 0) return;
                addIndex = -1;
                foreach (int index in selectIndexs)
                {
                    indexList.Add(index);
                    Ts MoveTs = Terminals[index];
                    Terminals.RemoveAt(index);
                    Terminals.Insert(index + addIndex, MoveTs);
                }
            }
            else
            {
                if (selectIndexs[selectIndexs.Count-1] == Terminals.Count-1) return;
                addIndex = 1;
                for (int i = selectIndexs.Count-1; i > -1; i--)
                {
                    int index = selectIndexs[i];
                    indexList.Add(index);
                    Ts MoveTs = Terminals[index];
                    Terminals.RemoveAt(index);
                    Terminals.Insert(index + addIndex, MoveTs);
                }
            }
            for (int i = 0; i < Terminals.Count; i++)
            {
                Terminals[i].Arrange = i;
            }
            // Resetting DataSource forces a rebind and drops the selection, which is why the old
            // indices were copied first. Example: rows 2 and 3 moved up are reselected as 1 and 2.
            LB.DataSource = null;
            LB.DataSource = Terminals;
            LB.DisplayMember = "NameAndNum";
            LB.ClearSelected();
            lbl.Text = TerminalsHeigh.ToString("f0");
            foreach (int newIndex in indexList)
            {
                LB.SetSelected(newIndex + addIndex, true);
            }
        }

        public void SaveAndPlaced()
        {
            SymbolLibrary sllib = new SymbolLibrary(LayoutPage.Project, "SPECIAL");
            Symbol symbol = new Symbol(sllib, "PANP");
            SymbolVariant oSymbolVariant = new SymbolVariant();
            oSymbolVariant.Initialize(symbol, 0);

            // placePoint is a new PointD, so PlaceTerminal's advances leave the stored rail point
            // untouched.
            PointD placePoint = new PointD(GuideRailPoint.X,GuideRailPoint.Y);
            for (int i = 0; i < Terminals.Count; i++)
            {
                // Strips are drawn in list order, with Arrange and the side name written first to
                // supplementary fields 01 and 02 at index 0.
                Terminals[i].TerminalStrip.Properties.set_FUNC_CUSTOM_SUPPLEMENTARYFIELD01(0, Terminals[i].Arrange.ToString());
                Terminals[i].TerminalStrip.Properties.set_FUNC_CUSTOM_SUPPLEMENTARYFIELD02(0, Side.ToString());

                Terminals[i].PlaceTerminal(LayoutPage, ref placePoint, Side, oSymbolVariant);
            }
        }
    }

    
}
