/*
 * Runs the drawing-format actions on the format projects and checks what they leave in the run.
 * Each test loads a project with Host.Action, sometimes after changing it through Host.Edited or
 * choosing the selection with Host.WithSelected. It then reads element attributes by id with ById,
 * property values with Prop (null where a value is gone) and the user messages with Messages.
 * Height supplies a default for texts that carry no Height attribute.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    /// <summary>The drawing-format actions (src/图纸格式修改), run from the start on the
    /// projects under data/format.</summary>
    public class DrawingFormatTests
    {
        /// <summary>
        /// Casting a missing attribute to double? gives null, so the ?? yields 2.5. A text whose
        /// height was never written therefore compares equal to one set to 2.5, and K1X's 2.5 below
        /// passes either way.
        /// </summary>
        static double Height(Run run, string id) => (double?)run.ById(id).Attribute("Height") ?? 2.5;

        [Fact]
        public void PlcTextHeightOnSelectedPagePlans()
        {
            var run = Host.Action("format/plc.xml", "ChangePLCTextHeigh");

            // Only T1A and T1B, on the selected page plans, change to 2.2. T1A also gets a
            // RowSpacing of 80 while T1B gets none, and T1C keeps 3.
            Assert.Equal(2.2, Height(run, "T1A"));
            Assert.Equal("80", (string)run.ById("T1A").Attribute("RowSpacing"));
            Assert.Equal(2.2, Height(run, "T1B"));
            Assert.Null(run.ById("T1B").Attribute("RowSpacing"));
            Assert.Equal(3, Height(run, "T1C"));
            Assert.Equal(3, Height(run, "T2A"));   // FUNC_TYPE 1
        }

        [Fact]
        public void PlcTextHeightWantsAPagePlan()
        {
            // With page P2 selected instead, the action throws. Assert.Throws<Exception> demands
            // exactly that type, not a subclass, and the message must ask for an overview page.
            var e = Assert.Throws<Exception>(() => Host.Action(Host.WithSelected("format/plc.xml", "P2"), "ChangePLCTextHeigh"));
            Assert.Contains("请选择总览图", e.Message);
        }

        [Fact]
        public void PlcCrossReferenceTextsGetHeight25()
        {
            var run = Host.Action("format/plc.xml", "PLCCrossRefTextHeigh");

            // Messages must hold that one line and nothing else. K1X drops to 2.5 while K1Y keeps
            // its 3.
            Assert.Equal(new[] { "成功修改总览关联参考字体为2.5mm！" }, run.Messages);
            Assert.Equal(2.5, Height(run, "K1X"));
            Assert.Equal(3, Height(run, "K1Y"));
        }

        [Fact]
        public void PlcAddressesAreClearedOnPlcConnectionPointsOnly()
        {
            var run = Host.Action("format/plc.xml", "ClearPLCConnectionsAddress");

            // Q1 and Q2 lose FUNC_PLCADDRESS, while Q4 keeps its address I0.2.
            Assert.Null(run.Prop("Q1", "FUNC_PLCADDRESS"));
            Assert.Null(run.Prop("Q2", "FUNC_PLCADDRESS"));
            Assert.Equal("I0.2", run.Prop("Q4", "FUNC_PLCADDRESS"));
        }

        [Fact]
        public void PlcConnectionPointsBecomePlainOnes()
        {
            var run = Host.Action("format/plc.xml", "PLCTerminalConverterToOther");

            // The selected points Q1 and Q2 lose their PLC article number and function text. Q1's
            // definition attribute becomes the general PLC connection point, and the text Q1A now
            // shows FUNC_PLCADDRESSCOMPLETE.
            Assert.Null(run.Prop("Q1", "FUNC_PLCARTICLENR"));
            Assert.Null(run.Prop("Q1", "FUNC_PLCFUNCTIONTEXT"));
            Assert.Null(run.Prop("Q2", "FUNC_PLCFUNCTIONTEXT"));
            Assert.Equal("zh_CN@PLC 连接点,常规;", (string)run.ById("Q1").Attribute("definition"));
            Assert.Null(run.ById("Q2").Attribute("definition"));   // the general PLC definition replaces the other one
            Assert.Equal("FUNC_PLCADDRESSCOMPLETE", (string)run.ById("Q1A").Attribute("Property"));
            Assert.Equal("SGND", run.Prop("Q3", "FUNC_PLCFUNCTIONTEXT"));   // not selected
        }

        [Theory]
        [InlineData(null, "蓝色", "蓝白", "橙/橙白")]
        [InlineData("Template 2025", "BU", "BUWH", "OG/OGWH")]
        public void ConnectionDefinitionPointsGetSymbolSchemaAndWireColours(string projectType, string d1, string d3, string d4)
        {
            // With projectType null the project is used as it is. Otherwise a P element named
            // PROJECT_PROJECTTYPE becomes the root's first child. The two rows differ only in that
            // value, which switches the wire numbers between the Chinese colour names and the
            // codes BU, BUWH, OG and OGWH.
            string file = Host.Edited("format/plc.xml", doc => { if (projectType != null) doc.Root.AddFirst(new XElement("P", new XAttribute("name", "PROJECT_PROJECTTYPE"), projectType)); });

            var run = Host.Action(file, "ModifyConnectionDef");

            var p1 = run.ById("D1");
            // The three attributes are joined with '/' so that one assertion checks them all. A
            // missing attribute would give an empty segment, since a null string concatenates as
            // "".
            Assert.Equal("NRSymbols/CDP/0", (string)p1.Attribute("library") + "/" + (string)p1.Attribute("symbol") + "/" + (string)p1.Attribute("variant"));
            Assert.Null(run.Prop("D1", "FUNC_SUPPLEMENTARYFIELD29"));
            // D1's non-numeric field 29 moves: FUNC_SUPPLEMENTARYFIELD29 is emptied and the user
            // field UserSupplementaryField29 holds #1.
            Assert.Equal("#1", run.Prop("D1", "EPLAN.Function.UserSupplementaryField29"));
            Assert.Equal("12", run.Prop("D2", "FUNC_SUPPLEMENTARYFIELD29"));   // numeric: stays
            // Both points get the Default placement schema, whether their field 29 held a number
            // or not.
            Assert.Equal(new[] { "Default", "Default" }, new[] { "D1", "D2" }.Select(id => (string)run.ById(id).Attribute("PlacementSchema")));
            Assert.Equal(d1, run.Prop("D1", "CONNECTION_WIRENUMBER"));   // start pin's function is PLC "A"
            Assert.Equal(d3, run.Prop("D3", "CONNECTION_WIRENUMBER"));   // end pin's function is PLC "B"
            // D4 gets two colours joined by '/'.
            Assert.Equal(d4, run.Prop("D4", "CONNECTION_WIRENUMBER"));
            Assert.Null(run.Prop("D2", "CONNECTION_WIRENUMBER"));         // no '#'
        }

        /// <summary>
        /// Without parameters the target is 2120,2700, so everything moves by 120,200 and K1 goes
        /// from 1100,600 to 1220,800. With /X:2000 /Y:2600 only Y moves, by 100, so K1 goes to
        /// 1100,700.
        /// </summary>
        [Theory]
        [InlineData(new string[0], "1220,800")]               // to 2120,2700: plate corner 2000,2500 moves by 120,200
        [InlineData(new[] { "/X:2000", "/Y:2600" }, "1100,700")]   // already there on X: moves on Y only
        public void MovePanelPutsThePlateCornerOnThePoint(string[] parameters, string k1)
        {
            var run = Host.Action("format/panel.xml", "MovePanel", parameters);

            Assert.Equal(k1, (string)run.ById("K1").Attribute("Location"));
            // The plate is found by its full name among the first page's functions. The UpperRight
            // corner of its logical area is the point that must land on the target.
            var plate = run.Model.Pages[0].Functions.First(f => f.Name == "=A1+C1-PL1").GetLogicalArea().UpperRight;
            Assert.Equal(parameters.Length == 0 ? "2120,2700" : "2000,2600", plate.X + "," + plate.Y);
        }

        [Fact]
        public void MovePanelMode1ReinsertsTheCabinetMacroWithItsPart()
        {
            var run = Host.Action("format/panel.xml", "MovePanel", "/mode:1");

            // Only C2 is reported, as not grouped. Group G1 is gone, and page P1's plate now sits
            // inside a Group element with part RITTAL.8806, while K1 moves just as in mode 0.
            Assert.Equal(new[] { "=A1+C2/1柜体未组合!" }, run.Messages);
            Assert.Empty(run.Objects("Group").Where(g => (string)g.Attribute("id") == "G1"));
            var page = run.ById("P1");
            var plate = page.Descendants("Function").Single(f => (string)f.Attribute("category") == "Plate");
            Assert.Equal("Group", plate.Parent.Name.LocalName);
            Assert.Null(plate.Attribute("Location"));   // 0,0: the macro's lower left (10,10) on the point
            Assert.Equal(new[] { "RITTAL.8806" }, plate.Elements("ArticleReference").Select(a => (string)a.Attribute("PartNr")));
            Assert.Equal("1220,800", (string)run.ById("K1").Attribute("Location"));

            // a panel page without a plate is passed over, a grouped plate without a part is reported, and the pages after them are still done
            run = Host.Action(Host.Edited("format/panel.xml", doc =>
            {
                // Removing RITTAL.8806 leaves plate PL1 grouped but without a part. The new page
                // P0 (a selected panel page without a plate) is added before the first page, so it
                // is met first.
                doc.Descendants("ArticleReference").Single(a => (string)a.Attribute("PartNr") == "RITTAL.8806").Remove();
                doc.Root.Element("Page").AddBeforeSelf(new XElement("Page", new XAttribute("id", "P0"), new XAttribute("Name", "=A1+C0/1"), new XAttribute("PageType", "Panel"), new XAttribute("selected", "1")));
            }), "MovePanel", "/mode:1");
            // The messages come in page order, C1 then C2. P0 gives none, and PL1 is left in group
            // G1.
            Assert.Equal(new[] { "=A1+C1/1柜体没有部件!", "=A1+C2/1柜体未组合!" }, run.Messages);
            Assert.Equal("G1", (string)run.ById("PL1").Parent.Attribute("id"));
        }

        [Fact]
        public void UngroupGndTakesFunctionalDocumentationGndsOutOfTheirGroups()
        {
            var run = Host.Action("format/panel.xml", "UngroupGND");

            // E1 is taken out of its group, so its parent becomes the Page element. L3 stays in
            // G3.
            Assert.Equal("Page", run.ById("E1").Parent.Name.LocalName);
            Assert.Equal("G3", (string)run.ById("L3").Parent.Attribute("id"));
            Assert.Equal("G2", (string)run.ById("E2").Parent.Attribute("id"));   // on a panel page
        }
    }
}
