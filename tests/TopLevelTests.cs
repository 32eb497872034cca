/*
 * Integration tests that run each top-level add-in action through Host against an XML project
 * fixture and then check the changed project, the files written and the messages shown.
 * Host.Action loads a fixture, runs the named action with optional parameters and an optional form
 * callback, and returns a Run whose ById, Prop, Objects, Project and Messages give the outcome.
 * Host.WithSelected and Host.Edited derive new fixture files, with a different selection or with
 * elements added. The ContinuityTerminals helper answers the cabinet picker. One test seeds
 * frm_SelectPanel.SelectPanelStructs, a static list that persists from one test to the next.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Eplan.EplAddin.Addin1.SetNavigator;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    /// <summary>The top-level actions of src/, CorrectDT, ContinuityTerminals and UpLevel, run from the start.</summary>
    public class TopLevelTests
    {
        /// <summary>Under Mono (MONO_IOMAP=all) a fixed Windows path of the add-in's lands below the working
        /// folder; its folder is made, as it stands on the user's machine.</summary>
        static string Landed(string windowsPath)
        {
            // The backslashes become slashes so the path splits into folders under the working
            // directory, with the drive part kept as an ordinary folder name.
            string path = Path.Combine(System.Environment.CurrentDirectory, windowsPath.Replace('\\', '/'));
            // The folder is created but the file is not, so each test decides for itself whether
            // the file exists beforehand.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        [Fact]
        public void FindPartsWithOutLayoutListsPartsWithoutAMatchingConfigurationMacro()
        {
            string list = Landed(@"C:\Users\Public\EPLAN\parts.txt");
            // The list is deleted first so the lines read below can only come from this run.
            File.Delete(list);
            var run = Host.Action("toplevel/parts.xml", "FindPartsWithOutLayout");

            // P1 matches (height within 0.5); P2 has no macro, P3 is 0.2 too wide, P4's macro has no
            // configuration variant; P5 is not a self-made part
            Assert.Equal(new[] { "P2", "P3", "P4" }, File.ReadAllLines(list));
            // The message must be the only one shown, and the count in it agrees with the three
            // part numbers written to the list.
            Assert.Contains("发现3个部件没有布置图", run.Messages.Single());
            File.Delete(list);
        }

        [Fact]
        public void PartsDatabaseJobsUppercaseDescriptionsAndGroupPieceTypes()
        {
            var run = Host.Action("toplevel/parts.xml", "修改部件名称大小写");
            // Parts are keyed by PartNr, so the lookups below fail loudly if a part number is
            // missing or appears twice in the result.
            var parts = run.Project.Root.Elements("Part").ToDictionary(e => (string)e.Attribute("PartNr"));
            // The description is a multi-language value of language@text; pairs. Only the zh_CN
            // entry is expected in upper case, while the en_US entry is expected in lower case.
            Assert.Contains("zh_CN@RELAY K1;", Host.Prop(parts["P1"], "ARTICLE_DESCR1"));
            Assert.Contains("en_US@relay k1;", Host.Prop(parts["P1"], "ARTICLE_DESCR1"));
            Assert.Equal("zh_CN@继电器;", Host.Prop(parts["P2"], "ARTICLE_DESCR1"));

            // A second action, checked independently. The piece-type values are compared as plain
            // strings.
            run = Host.Action("toplevel/parts.xml", "增加部件分组");
            parts = run.Project.Root.Elements("Part").ToDictionary(e => (string)e.Attribute("PartNr"));
            Assert.Equal("02AB", Host.Prop(parts["P1"], "ARTICLE_PIECETYPE"));
            Assert.Equal("01IJ", Host.Prop(parts["P5"], "ARTICLE_PIECETYPE"));
        }

        [Fact]
        public void AddStandardDrawingNumNumbersThePagesOfPanelsWithPrefixAndNumber()
        {
            var run = Host.Action("toplevel/drawingnum.xml", "AddStandardDrawingNum");

            // P1 combines a prefix, a number and a page part into one drawing number. The page
            // comments below mark the cases that are skipped or cleared.
            Assert.Equal("DWG-100-3", run.Prop("P1", "DRAWING_NUMBER"));
            Assert.Equal("old", run.Prop("P2", "DRAWING_NUMBER"));        // no page name
            Assert.Null(run.Prop("P3", "DRAWING_NUMBER"));                // panel B1 lacks a number
            Assert.Null(run.Prop("L1", "DRAWING_NUMBER"));                // cleared once used
            // L2 still holds its prefix, so the clearing checked on L1 does not happen to every
            // layout page.
            Assert.NotNull(run.Prop("L2", "DRAWING_NUMBERPREFIX"));
            Assert.Equal("批量添加标图编号成功！", run.Messages.Single());
        }

        [Fact]
        public void ChangeTerminalConnectionSwapsSidesWhereTheOuterSideHoldsTheSameTerminalReference()
        {
            var run = Host.Action("toplevel/terminals.xml", "ChangeTerminalConnection");

            // T1: inner pin goes to a device without reference, outer pin to one with the same: swapped
            Assert.Equal("1", (string)run.ById("T1").Elements("Pin").First().Attribute("IsExtern"));
            Assert.Null(run.ById("T1").Elements("Pin").Last().Attribute("IsExtern"));
            // T2: the other way round already: kept
            Assert.Null(run.ById("T2").Elements("Pin").First().Attribute("IsExtern"));
            Assert.Equal("1", (string)run.ById("T2").Elements("Pin").Last().Attribute("IsExtern"));
            // T3: its inner pin's only partner is a saddle jumper, which does not count: swapped
            Assert.Equal("1", (string)run.ById("T3").Elements("Pin").First().Attribute("IsExtern"));
            // Only the end of the message is checked, and it ends with the count 2, which matches
            // the two swapped terminals T1 and T3.
            Assert.EndsWith("2.", run.Messages.Single());
        }

        [Fact]
        public void ChangeTerminalConnectionOnTheProjectAsksFirstAndNoChangesNothing()
        {
            // With the whole project selected, the action asks before it changes anything.
            string file = Host.WithSelected("toplevel/terminals.xml", "project");
            var run = Host.Action(file, "ChangeTerminalConnection", f =>
            {
                // Forms without a message text are not handled, so the callback returns false and
                // only the question box is answered.
                if (Host.MessageText(f) == null) return false;
                // The negative button is found by its English label when one exists, and otherwise
                // by its Chinese label, so the test passes in either UI language.
                Host.Click(f, Host.All(f).OfType<Button>().Any(b => b.Text == "No") ? "No" : "否");
                return true;
            });

            // Declining leaves exactly one message and no pin change. T1, which the unprompted run
            // swaps, keeps its inner pin internal.
            Assert.Single(run.Messages);
            Assert.Null(run.ById("T1").Elements("Pin").First().Attribute("IsExtern"));
        }

        [Fact]
        public void ClearTerminalFunctionTextClearsTerminalsAndPlugsOnly()
        {
            var run = Host.Action("toplevel/terminals.xml", "ClearTerminalFunctionText");

            Assert.Null(run.Prop("X3", "FUNC_TEXT"));
            Assert.Equal("进线", run.Prop("T1", "FUNC_TEXT"));
        }

        [Fact]
        public void TerminalXmlWritesDevicesWithTerminalsAndTheirWiresAndJumpers()
        {
            // The action writes to a fixed folder on the desktop, and the stale file is removed
            // first so that XDocument.Load reads this run's output.
            string output = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), "新建文件夹", "t.xml");
            if (File.Exists(output)) File.Delete(output);
            Host.Action("toplevel/terminals.xml", "TerminalXML");

            var written = XDocument.Load(output);
            var device = written.Root.Elements("Device").Single();
            Assert.Equal("XT1", (string)device.Attribute("name"));
            Assert.Equal("端子排X2", (string)device.Attribute("desc"));
            Assert.Equal("5", (string)device.Attribute("placedArea"));
            var terminals = device.Elements("Terminal").ToList();
            Assert.Equal(new[] { "1", "2" }, terminals.Select(t => (string)t.Attribute("name")));
            // terminal 1: the saddle jumper to terminal 2 in the first pin, the wire to K1 in its own pin;
            // the jumper pin J gets no element
            var pins = terminals[0].Elements("Pin").ToList();
            // Terminal 1 has three pins, but the jumper pin J yields no element, which leaves two.
            Assert.Equal(2, pins.Count);
            // The first pin's connection is the saddle jumper, identified by the terminal number
            // it reaches rather than by a device.
            Assert.Equal("2", (string)pins[0].Element("Connection").Attribute("targetTerminalNum"));
            var wire = pins[1].Elements("Connection").Single(c => (string)c.Attribute("type") == "Wire");
            Assert.Equal("K1", (string)wire.Attribute("targetDevice"));
            Assert.Equal("B1", (string)wire.Attribute("targetBay"));
            Assert.Equal("B1", (string)wire.Attribute("targetPin"));
            File.Delete(output);
        }

        [Fact]
        public void InterruptionPointTerminalConversionWorksBothWays()
        {
            // Param1 chooses the direction. TerminaltoInterrupt removes every Terminal and puts an
            // interruption point in place of each one.
            var run = Host.Action("toplevel/interrupt.xml", "中断点端子转换", "/Param1:TerminaltoInterrupt");
            Assert.Empty(run.Objects("Terminal"));
            // IP1 existed before the run, so the new point is the single other one. It keeps the
            // terminal's location and full name.
            var ip = run.Objects("InterruptionPoint").Single(e => (string)e.Attribute("id") != "IP1");
            // The library, symbol and variant are joined with spaces, so one string checks all
            // three symbol attributes at once.
            Assert.Equal("SPECIAL BP 4", string.Join(" ", new[] { "library", "symbol", "variant" }.Select(n => (string)ip.Attribute(n))));
            Assert.Equal("10,20", (string)ip.Attribute("Location"));
            Assert.Equal("=A1-X9", Host.Prop(ip, "FUNC_FULLNAME"));

            // The reverse direction removes every interruption point. GT1 existed beforehand, so
            // the new terminal is the only other one.
            run = Host.Action("toplevel/interrupt.xml", "中断点端子转换", "/Param1:InterrupttoTerminal");
            Assert.Empty(run.Objects("InterruptionPoint"));
            var terminal = run.Objects("Terminal").Single(e => (string)e.Attribute("id") != "GT1");
            Assert.Equal("NR常用符号库", (string)terminal.Attribute("library"));
            Assert.Equal("X2", (string)terminal.Attribute("symbol"));
            Assert.Equal("1", (string)terminal.Attribute("variant"));
            Assert.Equal("Overview", (string)terminal.Attribute("ManualPlacementType"));
            Assert.Equal("=A1-W1", Host.Prop(terminal, "FUNC_FULLNAME"));

            // a selection on two pages: each replacement stays on the page of the object it replaces
            string twoPages = Host.Edited("toplevel/interrupt.xml", doc =>
            {
                // The copy duplicates the first page, including its terminal and interruption
                // point, under a new page id and name.
                var copy = new XElement(doc.Root.Element("Page"));
                copy.SetAttributeValue("id", "P2");
                copy.SetAttributeValue("Name", "=A1/2");
                // The suffix b keeps the element ids unique, because a duplicate id would make the
                // ById lookups ambiguous.
                foreach (var e in copy.Elements()) e.SetAttributeValue("id", (string)e.Attribute("id") + "b");
                doc.Root.Add(copy);
            });
            // Each page has to hold two objects of the target kind, so no replacement may land on
            // the other page.
            foreach (var page in Host.Action(twoPages, "中断点端子转换", "/Param1:TerminaltoInterrupt").Objects("Page"))
                Assert.Equal(new[] { "InterruptionPoint", "InterruptionPoint" }, page.Elements().Select(e => e.Name.LocalName).ToArray());
            foreach (var page in Host.Action(twoPages, "中断点端子转换", "/Param1:InterrupttoTerminal").Objects("Page"))
                Assert.Equal(new[] { "Terminal", "Terminal" }, page.Elements().Select(e => e.Name.LocalName).ToArray());
        }

        [Fact]
        public void InterruptionPointTerminalConversionWithoutSelectionOrModeChangesNothing()
        {
            // The parts fixture has no graphical terminals, so the action stops with a single
            // prompt message.
            var run = Host.Action("toplevel/parts.xml", "中断点端子转换", "/Param1:TerminaltoInterrupt");
            Assert.Equal("请选择图形端子!", run.Messages.Single());

            // Without Param1 no direction is chosen, and the run shows nothing and converts
            // nothing.
            run = Host.Action("toplevel/interrupt.xml", "中断点端子转换");
            Assert.Empty(run.Messages);
            Assert.Single(run.Objects("Terminal"));
            Assert.Single(run.Objects("InterruptionPoint"));
        }

        [Fact]
        public void ComplementTerminalFillsNumberGapsPerFunctionText()
        {
            var run = Host.Action("toplevel/complement.xml", "补充连续端子");

            // Only direct children of the project root are taken, which are the new terminals that
            // have not been placed on a page.
            var added = run.Project.Root.Elements("Terminal").ToList();   // unplaced new terminals
            // L1 has 1 and 4: 2 and 3 are added with the part; L2 has "2a": 1 and 2 are added
            Assert.Equal(new[] { "=A1-X1:2", "=A1-X1:3", "=A1-X2:1", "=A1-X2:2" },
                added.Select(t => (string)t.Attribute("Name")).OrderBy(s => s));
            // Only the X1 additions are checked for a part. They take the part NR.T1, and X2's
            // additions are not checked.
            Assert.All(added.Where(t => ((string)t.Attribute("Name")).StartsWith("=A1-X1:")), t => Assert.Equal("NR.T1", (string)t.Element("ArticleReference").Attribute("PartNr")));
        }

        [Fact]
        public void ModifyFunctionDistanceHalvesTheRowPitch()
        {
            var run = Host.Action("toplevel/distance.xml", "ModifyFunctionDistance");

            // T0 stays at 200 and the rows below it are expected 8 apart, at 192 and 184. This is
            // half of a 16 pitch.
            Assert.Equal("0,200", (string)run.ById("T0").Attribute("Location"));
            Assert.Equal("0,192", (string)run.ById("A1").Attribute("Location"));
            Assert.Equal("10,192", (string)run.ById("L1").Attribute("StartPoint"));
            Assert.Equal("50,192", (string)run.ById("L1").Attribute("EndPoint"));
            Assert.Equal("0,184", (string)run.ById("T2").Attribute("Location"));
            // The alignment box height follows the new 8 pitch.
            Assert.Equal("8", (string)run.ById("T2").Attribute("AlignmentBoxHeight"));
            // T3 ends at 152, where the refusal test below shows it unmoved, so this run leaves it
            // where it was.
            Assert.Equal("0,152", (string)run.ById("T3").Attribute("Location"));
        }

        [Fact]
        public void ModifyFunctionDistanceRefusesRowsThatAreNot16Apart()
        {
            // When only T0 and T3 are selected their rows are not 16 apart, so the action refuses
            // and moves nothing.
            var run = Host.Action(Host.WithSelected("toplevel/distance.xml", "T0", "T3"), "ModifyFunctionDistance");

            Assert.Equal("请选择多组间距为16mm的符号", run.Messages.Single());
            Assert.Equal("0,152", (string)run.ById("T3").Attribute("Location"));
        }

        [Fact]
        public void PartReferenceJobsCopyTheHistoryFieldAndKeepFieldsAcrossTheUpdate()
        {
            // F1 gets its history value copied into supplementary field 15. F2's existing value is
            // kept.
            var run = Host.Action("toplevel/partref.xml", "ModifyPartrefRemak");
            Assert.Equal("历史A", Host.Prop(run.ById("F1").Element("ArticleReference"), "EPLAN.PartRef.UserSupplementaryField15"));
            Assert.Equal("保留", Host.Prop(run.ById("F2").Element("ArticleReference"), "EPLAN.PartRef.UserSupplementaryField15"));

            // the update shows the part's data again (the reference's own description goes) but keeps 22007 and the fields
            run = Host.Action("toplevel/partref.xml", "test");
            var reference = run.ById("F1").Element("ArticleReference");
            // The reference's property 22007 survives the update with its value COM.
            Assert.Equal("COM", Host.Prop(reference, "22007"));
            // Supplementary fields 1, 7 and 20 are read by building each property name from its
            // index.
            Assert.Equal(new[] { "备注1", "备注7", "备注20" }, new[] { 1, 7, 20 }.Select(i => Host.Prop(reference, "EPLAN.PartRef.UserSupplementaryField" + i)));
            // The description is read through the model's object API rather than the XML, to show
            // the part's own data after the update.
            Assert.Equal("zh_CN@继电器;", run.Model.Pages[0].Functions.Single(f => f.Name == "=A1-K1").ArticleReferences[0].Properties.ARTICLE_DESCR1.ToString());
        }

        [Theory]
        [InlineData(new string[0], "电机控制1", "电机控制2", "电源")]
        [InlineData(new[] { "/mode:1" }, "QF 电机控制1", "QF 电机控制2", "PS 电源")]
        public void PageNameNumNumbersRunsOfPagesWithTheSameDescription(string[] parameters, string first, string second, string third)
        {
            // The first data row passes no parameters at all. The second passes /mode:1, which
            // adds a prefix to each numbered description.
            var run = Host.Action("toplevel/pagename.xml", "PageNameNum", parameters);

            // The language prefix and the trailing semicolon are removed before the comparison. P1
            // and P2 share a description and are numbered 1 and 2, and P3 stands alone and stays
            // unnumbered.
            Assert.Equal(new[] { first, second, third }, new[] { "P1", "P2", "P3" }.Select(id => run.Prop(id, "PAGE_DESCRIPTION").Replace("zh_CN@", "").TrimEnd(';')));
            // runs of pages without a description, before and at the end, are left without one
            Assert.All(new[] { "E1", "E2", "E4", "E5" }, id => Assert.Null(run.Prop(id, "PAGE_DESCRIPTION")));
            Assert.Equal("相同页描述编号成功！", run.Messages.Single());
        }

        [Fact]
        public void LayerOfSelectedGraphicsBecomes309()
        {
            var run = Host.Action("toplevel/layer.xml", "批量修改布置图图层");

            // G1 is selected and moves to layer 309, while G2 keeps layer 100.
            Assert.Equal("309", (string)run.ById("G1").Attribute("layer"));
            Assert.Equal("100", (string)run.ById("G2").Attribute("layer"));
        }

        [Fact]
        public void VerticalNoteTextsOnCircuitPagesGetHeight3()
        {
            var run = Host.Action("toplevel/textsize.xml", "修改竖排注释字号");

            // Only T1 gets a Height. T2 to T4 get none, because the attribute stays absent.
            Assert.Equal("3", (string)run.ById("T1").Attribute("Height"));
            Assert.All(new[] { "T2", "T3", "T4" }, id => Assert.Null(run.ById(id).Attribute("Height")));
            Assert.Equal("修改竖排注释字号成功", run.Messages.Single());
        }

        [Fact]
        public void SymbolLibrariesOfSelectedPagesAreRenamed()
        {
            var run = Host.Action("toplevel/symbols.xml", "修改符号库");

            // The library, symbol and variant are joined as library/symbol/variant so that each
            // assertion checks a whole symbol.
            string Symbol(string id) => string.Join("/", new[] { "library", "symbol", "variant" }.Select(a => (string)run.ById(id).Attribute(a)));
            Assert.Equal("NRSymbols/K/2", Symbol("F1"));
            Assert.Equal("NRGraphSymbols/A/0", Symbol("F2"));
            // F3's library is not one of those renamed, so its symbol stays as it was.
            Assert.Equal("SPECIAL/K/1", Symbol("F3"));
            Assert.Equal("NR常用符号库/K/2", Symbol("F4"));   // page not selected
        }

        [Fact]
        public void HandlesAndButtonsAreReplacedAtTheSamePlace()
        {
            var run = Host.Action("toplevel/handles.xml", "重新放置把手按钮布置图");

            // F1 is removed and a new function with the full name =A1-SA1 takes its place on page
            // P1.
            var functions = run.ById("P1").Elements("Function").ToList();
            Assert.DoesNotContain(functions, f => (string)f.Attribute("id") == "F1");
            var placed = functions.Single(f => Host.Prop(f, "FUNC_FULLNAME") == "=A1-SA1");
            // The replacement keeps F1's location and carries part NR.SA with variant 2. F2 is
            // left on the page.
            Assert.Equal("50,60", (string)placed.Attribute("Location"));
            Assert.Equal("NR.SA", (string)placed.Element("ArticleReference").Attribute("PartNr"));
            Assert.Equal("2", (string)placed.Element("ArticleReference").Attribute("VariantNr"));
            Assert.Contains(functions, f => (string)f.Attribute("id") == "F2");
        }

        [Fact]
        public void UpLevelMovesThePlacementToItsGrandparentWhereItStays()
        {
            // The action writes the placement tree back, and run.Objects reads the file it wrote.
            var run = Host.Action("toplevel/uplevel.xml", "UpLevel");

            // the written file holds the tree as the start reads it: C and D under A, at their world places (D at -20, 150)
            Assert.Single(run.Objects("InstallationSpace"), e => (string)e.Attribute("id") == "S0");
            var written = run.Objects("Placement3D").ToList();
            // Each placement is listed as id:ParentId in document order. C and D now hang from A,
            // where they sat under B before.
            Assert.Equal(new[] { "A:S0", "B:A", "C:A", "D:A" }, written.Select(e => e.Attribute("id").Value + ":" + e.Attribute("ParentId").Value));
            Assert.Equal(new[] { "C", "D" }, written.Where(e => (string)e.Attribute("selected") == "1").Select(e => (string)e.Attribute("id")));
            // The matrix is 16 numbers and the last row's first three are the translation.
            // Replacing -0 with 0 makes negative zeros compare equal, and C's translation is
            // 110,0,0.
            Assert.Equal("1 0 0 0 0 1 0 0 0 0 1 0 110 0 0 1", written[2].Attribute("Matrix").Value.Replace("-0", "0"));
            Assert.Equal("1 0 0 0 0 1 0 0 0 0 1 0 100 20 0 1", written[3].Attribute("Matrix").Value.Replace("-0", "0"));
        }

        [Theory]
        [InlineData("project", "F1 F3 IP1")]   // the project (not the fluid page's F4)
        [InlineData("P1", "F1")]               // a page
        [InlineData("F3", "F3 IP1")]           // the page of a function
        public void CorrectDTSplitsTagsIntoNameParts(string selected, string changed)
        {
            // The data rows set the scope. The project covers F1, F3 and IP1, a page covers only
            // its own functions, and a function selects the whole of its page.
            var run = Host.Action(Host.WithSelected("toplevel/correctdt.xml", selected), "CorrectDT");

            // The expected name parts are prefix, code, counter and nested counter. For example,
            // 12-|KA|3|1 is prefix 12-, code KA, counter 3 and nested counter 1.
            var expected = new System.Collections.Generic.Dictionary<string, string>
            {
                ["F1"] = "12-|KA|3|1", ["F3"] = "3-|QF|1|", ["IP1"] = "5-|L|1|",
            };
            foreach (string id in new[] { "F1", "F2", "F3", "IP1", "F4", "F5" })   // F5: a number alone stays
            {
                var e = run.ById(id);
                // string.Join writes missing properties as empty strings, so an object that is not
                // split shows |||.
                string parts = string.Join("|", new[] { "FUNC_PREFIX", "FUNC_CODE", "FUNC_COUNTER", "FUNC_NESTEDCOUNTER" }.Select(n => Host.Prop(e, n)));
                // An object outside the scope, and F5, whose tag is a number alone, must keep all
                // four parts empty.
                Assert.Equal(changed.Split(' ').Contains(id) ? expected[id] : "|||", parts);
            }
        }

        /// <summary>Runs ContinuityTerminals; the cabinet picker is given to <paramref name="picker"/>
        /// (by default: pick the first cabinet), then answered with OK.</summary>
        static Run ContinuityTerminals(string file, System.Action<Form> picker = null) => Host.Action(file, "ContinuityTerminals", f =>
        {
            // Any other form is passed by with false. Only the cabinet picker is answered.
            if (!(f is frm_SelectPanel)) return false;
            (picker ?? (p => Host.Find<ListView>(p, "lv_Panellist").Items[0].Selected = true))(f);
            // The helper's result is that of clicking the confirm button, which reports whether
            // the click was made.
            return Host.Click(f, "确认");
        });

        [Fact]
        public void ContinuityTerminalsFillsTheStripAndPlacesTheSparesOnANewPage()
        {
            // The default picker selects the first cabinet in the list.
            var run = ContinuityTerminals("toplevel/continuity.xml");

            Assert.Equal("备用端子生成成功！", run.Messages.Single());
            // No TerminalDiagram page exists beforehand, so exactly one new page is expected. It
            // carries the spare-terminal title and plant A1.
            var page = run.Objects("Page").Single(p => (string)p.Attribute("PageType") == "TerminalDiagram");
            Assert.Contains("备用端子图", Host.Prop(page, "11011"));
            Assert.Equal("A1", Host.Prop(page, "DESIGNATION_PLANT"));
            var spares = page.Elements("Terminal").OrderBy(t => (string)t.Attribute("Name")).ToList();
            // each spare is named after its own number; only the first terminal of a row shows its tag
            Assert.Equal(new[] { "=A1-X1:2 32,268 -X1", "=A1-X1:4 52,268 ", "=A1-X1:5 72,268 ", "=A1-X2:1 32,248 -X2", "=A1-X2:3 52,248 " },
                spares.Select(t => $"{t.Attribute("Name")?.Value} {t.Attribute("Location")?.Value} {Host.Prop(t, "FUNC_VISIBLENAME")}"));
            // Spares carry no function text, and variant 0 is used for all of them.
            Assert.All(spares, t => Assert.Null(Host.Prop(t, "FUNC_TEXT")));
            Assert.All(spares, t => Assert.Equal("0", (string)t.Attribute("variant")));
        }

        /// <summary>A selected page preselects its cabinet in the picker, which starts from no picks
        /// (not the last dialog's) and shows its texts in the UI language.</summary>
        [Fact]
        public void ContinuityTerminalsOnASelectedPagePreselectsItsCabinetAndForgetsTheLastPicks()
        {
            // The list is static, so a stale =OLD entry is planted to show that the dialog clears
            // it before it opens.
            frm_SelectPanel.SelectPanelStructs.Add(new Eplan.EplAddin.Addin1.PanelStruct { FullPlant = "=OLD" });
            string title = null;
            string[] preselected = null, picks = null;
            var run = ContinuityTerminals(Host.WithSelected("toplevel/continuity.xml", "P1"), f =>
            {
                // The callback only records what it sees and selects nothing itself, so the
                // preselected cabinet is what gets confirmed.
                title = f.Text;
                preselected = Host.Find<ListView>(f, "lv_Panellist").SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                // The picks are read while the dialog is open, before any confirmation.
                picks = frm_SelectPanel.SelectPanelStructs.Select(p => p.FullPlant).ToArray();
            });

            Assert.Equal("屏柜选择", title);
            Assert.Equal(new[] { "=A1" }, preselected);
            // The list is empty while the dialog is shown, and after the confirmation it holds
            // only =A1.
            Assert.Empty(picks);
            Assert.Equal(new[] { "=A1" }, frm_SelectPanel.SelectPanelStructs.Select(p => p.FullPlant));
            Assert.Equal("备用端子生成成功！", run.Messages.Single());
            var page = run.Objects("Page").Single(p => (string)p.Attribute("PageType") == "TerminalDiagram");
            Assert.Equal(new[] { "=A1-X1:2", "=A1-X1:4", "=A1-X1:5", "=A1-X2:1", "=A1-X2:3" }, page.Elements("Terminal").Select(t => (string)t.Attribute("Name")).OrderBy(n => n));
        }

        [Fact]
        public void ContinuityTerminalsUsesAnEmptyTerminalDiagramPageOfThePanelFirstInItsOrientation()
        {
            // Both extra pages belong to plant =A1. P3 is added before P2, so choosing P2 depends
            // on its content and not on document order.
            string file = Host.Edited("toplevel/continuity.xml", doc =>
            {
                // a page holding only a text is not a spare page
                doc.Root.Add(new XElement("Page", new XAttribute("id", "P3"), new XAttribute("PageType", "TerminalDiagram"),
                    new XElement("P", new XAttribute("name", "DESIGNATION_FULLPLANT_WITHPREFIX"), "=A1"),
                    new XElement("Text", new XAttribute("id", "N1"), new XAttribute("Location", "5,5"))));
                // a plot frame in portrait (12103 = 1): the spares go in a column
                doc.Root.Add(new XElement("Page", new XAttribute("id", "P2"), new XAttribute("PageType", "TerminalDiagram"),
                    new XElement("P", new XAttribute("name", "DESIGNATION_FULLPLANT_WITHPREFIX"), "=A1"),
                    new XElement("PlotFrame", new XElement("P", new XAttribute("id", "12103"), "1"))));
                // T6 shows no tag: its copies (5, 4) come with an empty visible name, which the column fill labels
                doc.Root.Descendants("Terminal").Single(t => (string)t.Attribute("id") == "T6").Add(new XElement("P", new XAttribute("name", "FUNC_VISIBLENAME")));
            });

            // The first cabinet is picked again, and the existing empty page is used instead of a
            // new one.
            var run = ContinuityTerminals(file);

            // Two TerminalDiagram pages remain, P3 and P2, so no page was added.
            Assert.Equal(2, run.Objects("Page").Count(p => (string)p.Attribute("PageType") == "TerminalDiagram"));
            // P3 still holds only its text N1 besides its properties.
            Assert.Equal(new[] { "N1" }, run.ById("P3").Elements().Where(e => e.Name != "P").Select(e => (string)e.Attribute("id")));
            var spares = run.ById("P2").Elements("Terminal").OrderBy(t => (string)t.Attribute("Name"));
            // In portrait, X1 fills the column x=32 going down by 20 from 268, and X2 fills x=52.
            // The labels follow T6's copies, since :2 inherits T6's empty name and :4 and :5 get
            // -X1.
            Assert.Equal(new[] { "=A1-X1:2 32,268 ", "=A1-X1:4 32,248 -X1", "=A1-X1:5 32,228 -X1", "=A1-X2:1 52,268 ", "=A1-X2:3 52,248 " },
                spares.Select(t => $"{t.Attribute("Name")?.Value} {t.Attribute("Location")?.Value} {Host.Prop(t, "FUNC_VISIBLENAME")}"));
            // T6 itself keeps its empty visible name, so only its copies are labelled.
            Assert.Equal("", run.Prop("T6", "FUNC_VISIBLENAME"));
            // The plot frame's orientation value 1 is kept, and the page is given the
            // spare-terminal title.
            Assert.Equal("1", Host.Prop(run.ById("P2").Element("PlotFrame"), "12103"));
            Assert.Contains("备用端子图", run.Prop("P2", "11011"));
        }
    }
}
