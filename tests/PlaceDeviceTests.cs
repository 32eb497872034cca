/*
 * Tests the device placement form on placedevice/cabinet.xml. Its rail tab lays devices on the
 * rail U1 of layout page LP, and its link tab lays the links (XB) on the front plate and on
 * overview page OV; the ReplaceAll actions lay them out again. The forms are answered through the
 * callback of Host.Action, most often built with Host.OnForm<frm_PlaceDevice>. Other dialogs
 * (frm_InputSize, frm_PlaceSettings, frm_InputLinkLetter, message boxes) are answered first,
 * before falling through to it. Results are read as sorted Name:X,Y strings through OnPage and
 * Placed, and as indexed values of property 20901. Tests that change NRYiTuSettings run inside
 * Host.KeepSettings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Eplan.EplAddin.Addin1;
using Eplan.EplAddin.Addin1.PlaceDevice;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    public class PlaceDeviceTests
    {
        [Fact]
        public void PlaceDeviceSavesTheRailWithTheDevicesAddedToIt()
        {
            // addAllAndSave selects every unplaced device, adds them all to the single rail and
            // saves. Later runs reuse it for any form they do not answer themselves.
            var addAllAndSave = Host.OnForm<frm_PlaceDevice>(d =>
            {
                foreach (ListViewItem i in Host.Find<ListView>(d, "lst_NotPlacedDevices").Items) i.Selected = true;
                Host.All(d).OfType<RailControlList>().Single().btn_Add.PerformClick();
                Host.Press(d, "btn_Save");
            });
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", addAllAndSave);

            Assert.Contains("设备放置成功！", run.Messages);
            // K1 (already on the rail) is placed again at the rail's start, K2 and strip X1 follow
            Assert.Equal(new[] { "=P1-K1:100,1545", "=P1-K2:120,1545" }, Placed(run));
            // The strip sits 10 lower than the relays, and its pieces follow one another: X1 at
            // 140, then 140 + 5 (PXC.KLM-A) = 145 for terminal 1, then 145 + 6 (NR.T) = 151 for
            // terminal 2. These are the widths asserted further down.
            Assert.Equal(new[] { "=P1-X1:140,1555", "=P1-X1:1:145,1555", "=P1-X1:2:151,1555" }, OnPage(run, "LP", "Function"));
            // the strip's graphics keep their definition ids (2, 3), by which a later placement knows them
            Assert.Equal(new[] { "2", "3", "3" }, run.ById("LP").Descendants("Function").Where(f => (string)f.Attribute("category") == "Function")
                .OrderBy(f => (string)f.Attribute("Name"), StringComparer.Ordinal).Select(f => (string)f.Attribute("definitionId")));
            // In property 20901, K2 has 2U1 at index 20 and 1 at index 21. Rail U1 has its
            // alignment, left, at index 22.
            Assert.Equal("2U1", run.Prop("K2", "20901", 20));
            Assert.Equal("1", run.Prop("K2", "20901", 21));
            Assert.Equal("left", run.Prop("U1", "20901", 22));

            // a terminal with a second part (a 4 wide jumper) gets a placeholder of that part's own width;
            // terminal 1's part has no width in the part data, and gets the width the user types (6)
            string file = Host.Edited("placedevice/cabinet.xml", doc =>
            {
                // The jumper reference NR.J carries its own ARTICLE_WIDTH of 4 and goes on the
                // last terminal.
                doc.Root.Elements("Terminal").Last().Add(new XElement("ArticleReference", new XAttribute("PartNr", "NR.J"),
                    new[] { "DESIGNATION_FULLPLANT:P1", "ARTICLE_DESCR2:en_US@01Terminal;", "ARTICLE_DESCR3:en_US@05Electrical_Connection_Device;", "ARTICLE_WIDTH:4", "ARTICLE_HEIGHT:50" }
                        .Select(p => new XElement("P", new XAttribute("name", p.Split(':')[0]), p.Split(':')[1]))));
                // With its ARTICLE_WIDTH removed, the first terminal's part has no width, so
                // frm_InputSize asks for one.
                doc.Root.Elements("Terminal").First().Descendants("P").Single(p => (string)p.Attribute("name") == "ARTICLE_WIDTH").Remove();
            });
            run = Host.Action(file, "PlaceDevice", f =>
            {
                // Any form other than the size dialog goes to addAllAndSave; the size dialog gets
                // a width of 6 and a height of 50.
                if (!(f is frm_InputSize)) return addAllAndSave(f);
                Host.Find<TextBox>(f, "tb_Width").Text = "6";
                Host.Find<TextBox>(f, "tb_Heigh").Text = "50";
                return Host.Click(f, "确认");
            });
            // The graphics come in document order: the strip's part (5 wide), the two terminals (6
            // each, terminal 1's from the dialog), then the jumper placeholder (4). The width is
            // the first field of LogicalSize.
            Assert.Equal(new[] { "PXC.KLM-A 5", "NR.T 6", "NR.T 6", "NR.J 4" }, run.ById("LP").Descendants("Function").Where(f => (string)f.Attribute("category") == "Function")
                .Select(f => (string)f.Element("ArticleReference").Attribute("PartNr") + " " + ((string)f.Attribute("LogicalSize")).Split(',')[0]));

            // terminals without parts: the strip's own part alone is not offered, and the rest of the cabinet is placed
            run = Host.Action(Host.Edited("placedevice/cabinet.xml", doc => doc.Root.Elements("Terminal").Elements("ArticleReference").Remove()), "PlaceDevice", addAllAndSave);
            Assert.Contains("设备放置成功！", run.Messages);
            // The relays land where they did in the first run.
            Assert.Equal(new[] { "=P1-K1:100,1545", "=P1-K2:120,1545" }, Placed(run));

            // a graphic of terminal 1 that lies on no rail: the strip, unplaced again, keeps its own part
            Func<string, Action<XDocument>> graphic = location => doc => doc.Root.Elements("Page").First().Add(new XElement("Function", new XAttribute("category", "Function"),
                new XAttribute("definitionId", "3"), new XAttribute("Name", "=P1-X1:1"), new XAttribute("ManualPlacementType", "SchemaGraphic"), new XAttribute("Location", location), new XAttribute("LogicalSize", "6,10")));
            // The graphic at 750,1900 lies on no rail.
            run = Host.Action(Host.Edited("placedevice/cabinet.xml", graphic("750,1900")), "PlaceDevice", addAllAndSave);
            // The layout holds exactly the three parts PXC.KLM-A, NR.T and NR.T.
            Assert.Equal(new[] { "PXC.KLM-A", "NR.T", "NR.T" }, run.ById("LP").Descendants("Function").Where(f => (string)f.Attribute("category") == "Function")
                .SelectMany(f => f.Elements("ArticleReference")).Select(r => (string)r.Attribute("PartNr")));

            // that graphic on the rail and a third terminal PE: the rest of the strip (2, PE) is added beside the piece on the rail
            run = Host.Action(Host.Edited("placedevice/cabinet.xml", doc =>
            {
                // This time 140,1505 puts the graphic on the rail. pe is a copy of the last
                // terminal, given id X1-PE, name =P1-X1:PE and terminal number PE.
                graphic("140,1505")(doc);
                var pe = new XElement(doc.Root.Elements("Terminal").Last());
                pe.SetAttributeValue("id", "X1-PE");
                pe.SetAttributeValue("Name", "=P1-X1:PE");
                pe.Elements("P").Single(e => (string)e.Attribute("name") == "FUNC_PINORTERMINALNUMBER").Value = "PE";
                doc.Root.Elements("Terminal").Last().AddAfterSelf(pe);
            }), "PlaceDevice", addAllAndSave);
            // The numbers add up as follows: X1 at 100 plus 5 gives terminal 1 at 105, and PE at
            // 157 is 151 + 6, terminal 2's width.
            Assert.Contains("设备放置成功！", run.Messages);
            // the piece on the rail (strip and terminal 1) is laid again at its start; 2 and PE follow after the relays
            Assert.Equal(new[] { "=P1-X1:100,1555", "=P1-X1:1:105,1555", "=P1-X1:2:151,1555", "=P1-X1:PE:157,1555" }, OnPage(run, "LP", "Function"));
        }

        /// <summary>Name and location of the relays placed on the layout page.</summary>
        static string[] Placed(Run run) => OnPage(run, "LP", "VarComp").Where(t => t.Contains("-K")).ToArray();

        [Fact]
        public void ReplaceAllPlacesEachRailAgainFromItsStoredOrder()
        {
            var run = Host.Action("placedevice/cabinet.xml", "Action_ReplaceAll");

            Assert.Equal(new[] { "重新放置成功" }, run.Messages);
            Assert.Equal(new[] { "=P1-K1:100,1545" }, Placed(run));
            // After the re-placement, index 21 of K1's 20901 reads 0.
            Assert.Equal("0", run.Prop("K1", "20901", 21));
        }
    
        /// <summary>Name and location (rounded) of the functions on a page.</summary>
        static string[] OnPage(Run run, string page, string category) => run.ById(page).Descendants("Function")
            .Where(f => (string)f.Attribute("category") == category)
            .Select(f => (string)f.Attribute("Name") + ":" + string.Join(",", ((string)f.Attribute("Location")).Split(',').Select(v => Math.Round(double.Parse(v, System.Globalization.CultureInfo.InvariantCulture), 1))))
            .OrderBy(t => t, StringComparer.Ordinal).ToArray();

        [Fact]
        public void ReplaceAllLinkLaysTheFrontPlateOutFromTheOverview()
        {
            var run = Host.Action("placedevice/cabinet.xml", "Action_ReplaceAllLink");

            // The only message is 重新放置成功. Both links share X 385, and XB2's row is at Y 653.4,
            // above XB1's at 564.6.
            Assert.Equal(new[] { "重新放置成功" }, run.Messages);
            // one per row as on the overview, XB2's row above XB1's (the lower XB1 lies further right)
            Assert.Equal(new[] { "=P1-XB1:385,564.6", "=P1-XB2:385,653.4" }, OnPage(run, "LP", "VarComp").Where(t => t.Contains("XB")));
        }
    
        /// <summary>
        /// The whole test runs inside KeepSettings, because ticking cb_FillSpareLink stores
        /// PlaceSetting_FillSpareLink in NRYiTuSettings.Default.
        /// </summary>
        [Fact]
        public void LinkTabPlacesSparesNumberedFromTheDialogOnLayoutAndOverview() => Host.KeepSettings(NRYiTuSettings.Default, () =>
        {
            string[] reread = null;
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", f =>
            {
                // Whatever order they come in, the settings dialog and the link-letter dialog
                // (answered with XB) are handled here. Every other form falls through to the main
                // form's handler.
                if (f is frm_PlaceSettings)
                {
                    Host.Find<CheckBox>(f, "cb_FillSpareLink").Checked = true;
                    return Host.Click(f, "确认");
                }
                if (f is frm_InputLinkLetter)
                {
                    Host.Find<TextBox>(f, "tb_LinkLetter").Text = "XB";
                    return Host.Click(f, "确认");
                }
                return Host.OnForm<frm_PlaceDevice>(d =>
                {
                    Host.Press(d, "btn_Setting");
                    var tabs = Host.Find<TabControl>(d, "TabControl1");
                    // Tab index 1 is the link tab.
                    tabs.SelectedTab = tabs.TabPages[1];
                    var links = Host.All(d).OfType<LinkPlace>().Single();
                    Host.Press(links, "btn_InputFromLayout");
                    Host.Find<ListView>(links, "lst_Link").Items[1].Selected = true;   // XB1, XB2 → XB1, spare, XB2, blank
                    Host.Press(links, "btn_InsertSpareLink");
                    // btn_PlaceAll places the links on both the layout and the overview. Reading
                    // the layout again must then give back the same list.
                    Host.Press(links, "btn_PlaceAll");
                    // read back from the layout just placed: the same two rows
                    Host.Press(links, "btn_InputFromLayout");
                    // The items are cast to LinkListViewItem so that spares read as "spare" rather
                    // than as their text.
                    reread = Host.Find<ListView>(links, "lst_Link").Items.Cast<LinkListViewItem>().Select(i => i.IsSpareLink ? "spare" : i.Text.Trim()).ToArray();
                })(f);
            });

            Assert.True(NRYiTuSettings.Default.PlaceSetting_FillSpareLink);
            Assert.Contains("压板放置成功！", run.Messages);
            // two per row; the blank became spare XB4, numbered after XB1 and XB2; spares take
            // the width of the first link (XB1: 20, XB2: 30)
            Assert.Equal(new[] { "=P1-XB1:360,653.4", "=P1-XB2:360,564.6", "=P1-XB3:410,653.4", "=P1-XB4:420,564.6" },
                OnPage(run, "LP", "VarComp").Where(t => t.Contains("XB")));
            // On OV the four links also go two to a row: XB1 and XB2 at X 92, XB3 and XB4 at 52,
            // with the rows at Y 252 and 204.
            Assert.Equal(new[] { "=P1-XB1:92,252", "=P1-XB2:92,204", "=P1-XB3:52,252", "=P1-XB4:52,204" }, OnPage(run, "OV", "Device"));
            // Both blanks come back as spares.
            Assert.Equal(new[] { "XB1", "spare", "XB2", "spare" }, reread);
        });
    
        [Fact]
        public void APartNotToBePlacedIsLeftOutWithoutMarkingOtherParts()
        {
            var asked = new System.Collections.Generic.List<string>();
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", f =>
            {
                // Each size question is recorded by its lb_Part text and answered with
                // chk_NotNeedPlace ticked.
                if (f is frm_InputSize)
                {
                    asked.Add(Host.Find<Label>(f, "lb_Part").Text.Trim());
                    Host.Find<CheckBox>(f, "chk_NotNeedPlace").Checked = true;
                    return Host.Click(f, "确认");
                }
                return Host.OnForm<frm_PlaceDevice>(d =>
                {
                    // With other devices shown, every listed device except K2 is selected and
                    // added.
                    Host.Find<CheckBox>(d, "cb_filter_Others").Checked = true;
                    foreach (ListViewItem i in Host.Find<ListView>(d, "lst_NotPlacedDevices").Items) i.Selected = i.Text != "K2";
                    Host.All(d).OfType<RailControlList>().Single().btn_Add.PerformClick();
                    Host.Press(d, "btn_Save");
                })(f);
            });

            // K3's part is not to be placed; K4 takes the size of K2's identical part and is placed
            Assert.Equal(new[] { "NR.A" }, asked);
            Assert.Contains("设备放置成功！", run.Messages);
            // K4 takes 120, K2's place in the first test, and K3 is not placed at all.
            Assert.Equal(new[] { "=P1-K1:100,1545", "=P1-K4:120,1545" }, Placed(run));
        }
    
        [Fact]
        public void RailListSetsOrderAlignmentSpacingAndShowMode()
        {
            string[] order = null;
            string length = null;
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                foreach (ListViewItem i in Host.Find<ListView>(d, "lst_NotPlacedDevices").Items) i.Selected = i.Text == "K2";
                var rail = Host.All(d).OfType<RailControlList>().Single();
                rail.btn_Add.PerformClick();
                // Item 1 is K2, just added after K1, and moving it up gives K2, K1.
                rail.lst.Items[1].Selected = true;
                rail.btn_MoveUp.PerformClick();
                rail.cbx_Alignment.SelectedIndex = 1;
                rail.cbx_ShowMode.SelectedIndex = 2;
                rail.tb_SpaceLenth.Text = "5";
                // OnLeave is protected, so it is called through reflection; this applies the typed
                // spacing as leaving the box would.
                typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rail.tb_SpaceLenth, new object[] { EventArgs.Empty });
                order = Host.Texts(rail.lst);
                length = rail.lb_CurrentLenth.Text;
                Host.Press(d, "btn_Save");
            }));

            Assert.Equal(new[] { "K2", "K1" }, order);
            // The label shows used length over rail length: 20 + 5 + 20 = 45.0 of 500.0. The rail
            // ends at 100 + 500 = 600, so K1 (20 wide) starts at 580 and K2 at 580 − 5 − 20 = 555.
            Assert.Equal("45.0/500.0", length);

            // right aligned: 500 - (20 + 5 + 20) from the rail's left end at 100
            Assert.Equal(new[] { "=P1-K1:580,1545", "=P1-K2:555,1545" }, Placed(run));
            // Indices 22, 23 and 24 of U1's 20901 hold the alignment, the spacing and the show
            // mode's combo index.
            Assert.Equal(new[] { "right", "5", "2" }, new[] { 22, 23, 24 }.Select(i => run.Prop("U1", "20901", i)));
        }

        [Fact]
        public void DeactivatedRailsAreLeftAsTheyAre()
        {
            bool active = true, activeAgain = false;
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                var rail = Host.All(d).OfType<RailControlList>().Single();
                Host.Press(d, "button1");   // 全部取消
                // After 全部取消 the rail's checkbox reads unchecked, and the save that follows leaves
                // the rail as it is.
                active = rail.chk_railName.Checked;
                Host.Press(d, "btn_Save");
                Host.Press(d, "btn_SelectRails");   // 全部激活
                // Pressing 全部激活 after the save clears IsNotNeedPlaced on the rail.
                activeAgain = rail.rail.IsNotNeedPlaced == false;
            }));

            Assert.False(active);
            Assert.True(activeAgain);
            // K1 stays at 300 rather than moving to the rail's start, and U1 gets no alignment at
            // index 22.
            Assert.Equal(new[] { "=P1-K1:300,1545" }, Placed(run));
            Assert.Null(run.Prop("U1", "20901", 22));
        }

        [Fact]
        public void FiltersAndOrderChooseTheUnplacedDevicesShown()
        {
            string[] accessories = null, others = null, byCodeDescending = null, links = null;
            bool locked = false;
            Host.Action("placedevice/cabinet.xml", "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                var list = Host.Find<ListView>(d, "lst_NotPlacedDevices");
                accessories = Host.Texts(list);
                // Showing other devices adds K3 and K4.
                Host.Find<CheckBox>(d, "cb_filter_Others").Checked = true;
                others = Host.Texts(list);
                // Order type 3 gives X1(1-2), K2, K3, K4.
                Host.Find<ComboBox>(d, "cbx_OrderType").SelectedIndex = 3;
                byCodeDescending = Host.Texts(list);
                var tabs = Host.Find<TabControl>(d, "TabControl1");
                // On the link tab the list holds only XB1 and XB2, and cb_filter_Others is
                // disabled.
                tabs.SelectedTab = tabs.TabPages[1];
                links = Host.Texts(list);
                locked = !Host.Find<CheckBox>(d, "cb_filter_Others").Enabled;
            }));

            Assert.True(locked);
            Assert.Equal(new[] { "K2", "X1(1-2)" }, accessories);
            Assert.Equal(new[] { "K2", "K3", "K4", "X1(1-2)" }, others);
            Assert.Equal(new[] { "X1(1-2)", "K2", "K3", "K4" }, byCodeDescending);
            Assert.Equal(new[] { "XB1", "XB2" }, links);
        }

        [Fact]
        public void LinkTabReadsTheOverviewAndKeepsBlanksThatAreNotFilled()
        {
            string[] read = null, fed = null;
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", f =>
            {
                // A message box whose text contains 填充 is answered No, so blanks stay blank. Two
                // such questions come.
                if (Host.MessageText(f)?.Contains("填充") == true) return Host.Click(f, "No");
                return Host.OnForm<frm_PlaceDevice>(d =>
                {
                    var tabs = Host.Find<TabControl>(d, "TabControl1");
                    tabs.SelectedTab = tabs.TabPages[1];
                    var links = Host.All(d).OfType<LinkPlace>().Single();
                    var list = Host.Find<ListView>(links, "lst_Link");
                    Host.Press(links, "btn_InputFromOverview");
                    read = Host.Texts(list).Select(t => t.Trim()).ToArray();
                    // With two links per row, a line feed at XB1 ends the first row with a blank
                    // and leaves a trailing blank: XB2, blank, XB1, blank.
                    Host.Find<TextBox>(links, "tb_MaxNumPerRow").Text = "2";
                    list.Items[1].Selected = true;
                    Host.Press(links, "btn_LineFeed");   // XB1 starts the next row
                    fed = Host.Texts(list).Select(t => t.Trim()).ToArray();
                    Host.Press(links, "btn_placeLayout");
                    Host.Press(links, "btn_PlaceOverview");
                })(f);
            });

            Assert.Equal(new[] { "XB2", "XB1" }, read);
            Assert.Equal(new[] { "XB2", "", "XB1", "" }, fed);
            Assert.Equal(2, run.Messages.Count(m => m.Contains("填充")));
            // XB2's row is laid above XB1's, at Y 653.4 against 564.6.
            Assert.Equal(new[] { "=P1-XB1:385,564.6", "=P1-XB2:385,653.4" }, OnPage(run, "LP", "VarComp").Where(t => t.Contains("XB")));
            // seen from the back, each row's blank comes first
            Assert.Equal(new[] { "=P1-XB1:92,204", "=P1-XB2:92,252" }, OnPage(run, "OV", "Device"));
        }

        [Fact]
        public void LinkTabWithoutFrontPlateSaysSo()
        {
            // Removing function FP makes opening the link tab report a missing front panel.
            string file = Host.Edited("placedevice/cabinet.xml", doc => doc.Root.Descendants("Function").Single(e => (string)e.Attribute("id") == "FP").Remove());

            var run = Host.Action(file, "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                var tabs = Host.Find<TabControl>(d, "TabControl1");
                tabs.SelectedTab = tabs.TabPages[1];
            }));

            Assert.Contains("无法找到屏柜前面板，请在布置图中重新放置屏柜模型！", run.Messages);
        }
    
        [Theory]
        [InlineData(true, "=P1-K2:120,1515")]    // macro placement gripped at its centre-left
        [InlineData(false, "=P1-K2:120,1545")]   // outline hanging from the rail line
        public void SettingsChooseWhetherAnArticleWithAMacroIsPlacedFromIt(bool withMacro, string k2)
        {
            // An empty K2.ema goes into a macros folder next to the copied project.
            string file = Host.Copy("placedevice/cabinet.xml");
            string macros = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), "macros");
            System.IO.Directory.CreateDirectory(macros);
            System.IO.File.WriteAllText(System.IO.Path.Combine(macros, "K2.ema"), "");
            Host.KeepSettings(NRYiTuSettings.Default, () =>
            {
                var run = Host.Action(file, "PlaceDevice", f =>
                {
                    if (f is frm_PlaceSettings)
                    {
                        // The chosen radio button sets PlaceSetting_PlaceMode to withMacro, as the
                        // assertion below checks.
                        Host.Find<RadioButton>(f, withMacro ? "RB_WithMarco" : "RB_WithoutMarco").Checked = true;
                        return Host.Click(f, "确认");
                    }
                    return Host.OnForm<frm_PlaceDevice>(d =>
                    {
                        Host.Press(d, "btn_Setting");
                        foreach (ListViewItem i in Host.Find<ListView>(d, "lst_NotPlacedDevices").Items) i.Selected = i.Text == "K2";
                        Host.All(d).OfType<RailControlList>().Single().btn_Add.PerformClick();
                        Host.Press(d, "btn_Save");
                    })(f);
                });

                Assert.Equal(withMacro, NRYiTuSettings.Default.PlaceSetting_PlaceMode);
                // K1 stays at 100,1545 in both cases. Placed from the macro, K2 sits at 1515, 30
                // above the rail line at 1545.
                Assert.Equal(new[] { "=P1-K1:100,1545", k2 }, Placed(run));
            });
        }
    
        [Theory]
        [InlineData(0, new[] { "XB2", "" })]   // insert mode: the rest moves up
        [InlineData(1, new[] { "", "XB2" })]   // overwrite mode: a blank keeps the place
        public void DeletingALinkSendsItBackToTheUnplacedList(int dragMode, string[] left)
        {
            string[] links = null, unplacedBefore = null, unplacedAfter = null;
            Host.KeepSettings(NRYiTuSettings.Default, () => Host.Action("placedevice/cabinet.xml", "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                var tabs = Host.Find<TabControl>(d, "TabControl1");
                tabs.SelectedTab = tabs.TabPages[1];
                var place = Host.All(d).OfType<LinkPlace>().Single();
                var list = Host.Find<ListView>(place, "lst_Link");
                var unplaced = Host.Find<ListView>(d, "lst_NotPlacedDevices");
                Host.Find<ComboBox>(place, "cb_DragMode").SelectedIndex = dragMode;
                Host.Press(place, "btn_InputFromLayout");
                // Reading from the layout takes XB1 and XB2 off the unplaced list, so that list is
                // empty before the delete.
                unplacedBefore = Host.Texts(unplaced);
                list.Items[0].Selected = true;
                // Deleting item 0, XB1, puts it back on the unplaced list.
                Host.Press(place, "btn_Delete");
                links = Host.Texts(list).Select(t => t.Trim()).ToArray();
                unplacedAfter = Host.Texts(unplaced);
            })));

            Assert.Empty(unplacedBefore);
            Assert.Equal(left, links);
            Assert.Equal(new[] { "XB1" }, unplacedAfter);
        }
    
        [Fact]
        public void ADeviceDroppedOnTheRailGoesWhereTheInsertionMarkIs()
        {
            string[] order = null;
            var run = Host.Action("placedevice/cabinet.xml", "PlaceDevice", Host.OnForm<frm_PlaceDevice>(d =>
            {
                var unplaced = Host.Find<ListView>(d, "lst_NotPlacedDevices");
                foreach (ListViewItem i in unplaced.Items) i.Selected = i.Text == "K2";
                var rail = Host.All(d).OfType<RailControlList>().Single();
                d.DragSource = unplaced;   // what the unplaced list's ItemDrag sets before dragging
                // Index 0 with AppearsAfterItem false marks the place before K1.
                rail.lst.InsertionMark.Index = 0;
                rail.lst.InsertionMark.AppearsAfterItem = false;
                var drop = new DragEventArgs(new DataObject(unplaced.SelectedItems), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                // lst_DragDrop is a non-public handler, so it is invoked through reflection, with
                // the list as sender and a Move drop carrying the selected items.
                typeof(RailControlList).GetMethod("lst_DragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rail, new object[] { rail.lst, drop });
                order = Host.Texts(rail.lst);
                Host.Press(d, "btn_Save");
            }));

            Assert.Equal(new[] { "K2", "K1" }, order);
            // K2 takes the rail's start at 100, and K1 is pushed on to 120.
            Assert.Equal(new[] { "=P1-K1:120,1545", "=P1-K2:100,1545" }, Placed(run));
        }
    
        [Theory]
        [InlineData("未找到屏柜布置，请手动放置屏柜布置！", "CAB")]
        [InlineData("未找到安装区域,请手动放置安装区！", "U1", "FP")]
        public void ACabinetWithoutItsLayoutOrMountingAreasIsReported(string message, params string[] removed)
        {
            // Removing CAB gives the first message, and removing U1 and FP gives the second.
            string file = Host.Edited("placedevice/cabinet.xml", doc => doc.Root.Descendants("Function").Where(e => removed.Contains((string)e.Attribute("id"))).Remove());

            // the message comes while the form loads: the form is closed after it
            var run = Host.Action(file, "PlaceDevice", f =>
            {
                // Forms without message text pass. For the message box, both it and the single
                // open frm_PlaceDevice are closed through BeginInvoke.
                if (Host.MessageText(f) == null) return true;
                var d = Application.OpenForms.OfType<frm_PlaceDevice>().Single();
                f.BeginInvoke((Action)(() => f.Close()));
                d.BeginInvoke((Action)(() => d.Close()));
                return true;
            });

            // Messages must hold exactly that one message.
            Assert.Equal(new[] { message }, run.Messages);
        }
    }
}
