/*
 * Drives the terminal arrangement window of three action variants through a scripted host. Each
 * test opens a project file, answers the message boxes the action raises, and waits until the
 * window's cabinet list is bound. It then selects strips, presses rail buttons and saves.
 * Assertions read the lists and height labels shown, the messages collected on the run, and the
 * strip symbols and properties written to the layout page. Saved reads each strip's order and side
 * back, and Reopen starts the action again on the written output to check that the result holds
 * up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    public class TerminalArrangementTests
    {
        /// <summary>Runs the action, answers "是否补充…" with No and other questions with Yes, and
        /// once the form has loaded runs the steps on it and closes it.</summary>
        static Run Arrange(string file, string action, Action<Form> steps)
        {
            // The callback is offered each form the action opens and returns whether this test
            // dealt with that form.
            return Host.Action(file, action, f =>
            {
                string message = Host.MessageText(f);
                if (message != null)
                    return message.StartsWith("是否补充") ? Host.Click(f, "No") : Host.All(f).OfType<Button>().Any(b => b.Text == "Yes") && Host.Click(f, "Yes");
                // Any other form than the arrangement window is left unhandled.
                if (f.Text != "端子排列窗口") return false;
                // A Windows Forms timer ticks on the UI thread, so the steps run inside the form's
                // live message loop, checked every 50 ms until the form is ready.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // the form has loaded once its cabinet list is bound (a tick can come inside a
                    // message box of the form's Load before that box is listed as open)
                    if (Host.Find<ComboBox>(f, "CB_PanelList").DataSource == null || Application.OpenForms.Cast<Form>().Any(o => Host.MessageText(o) != null)) return;
                    // The timer stops before the steps run because a step that shows a message box
                    // pumps messages, and a running timer would tick and start the steps again.
                    timer.Stop();
                    // Closing in finally ends the action even when a step throws, so a failed
                    // assertion does not leave the window open.
                    try { steps(f); } finally { f.Close(); }
                };
                timer.Start();
                return true;
            });
        }

        static ListBox List(Form f, string name) => Host.Find<ListBox>(f, name);
        /// <summary>
        /// Reads a ComboBox or ListBox through its item list and formats each item with
        /// GetItemText, so the text matches what the control displays.
        /// </summary>
        static string[] Texts(ListControl lb) => (lb is ComboBox c ? (System.Collections.IList)c.Items : ((ListBox)lb).Items).Cast<object>().Select(lb.GetItemText).ToArray();
        /// <summary>
        /// Clears the selection first, so only the given indices end up selected.
        /// </summary>
        static void Select(ListBox lb, params int[] indices) { lb.ClearSelected(); foreach (int i in indices) lb.SetSelected(i, true); }

        /// <summary>
        /// Strip symbols are the Function elements of a page whose category group is 8/1/2, kept in
        /// document order.
        /// </summary>
        static List<XElement> StripSymbols(Run run, string page) =>
            run.ById(page).Elements("Function").Where(e => Host.Prop(e, "FUNC_CATEGORY_GROUP_ID") == "8/1/2").ToList();
        /// <summary>Order and side saved on strips X1 and X2.</summary>
        static string[] Saved(Run run, string arrange, string side, int arrangeIndex = 0, int sideIndex = 0) =>
            new[] { "X1", "X2" }.SelectMany(s => new[] { run.Prop(s, arrange, arrangeIndex), run.Prop(s, side, sideIndex) }).ToArray();

        /// <summary>Starts the action again on the file that the run on this copy wrote and saves: the
        /// unplaced, left, right and cross lists it shows, then the strip symbols before and after.</summary>
        static string[] Reopen(string file, string action, Run run)
        {
            string[] lists = null;
            // The output path replaces the extension, so "terminals/x.xml" becomes
            // "terminals/x.out.xml".
            var again = Arrange(System.IO.Path.ChangeExtension(file, null) + ".out.xml", action, f =>
            {
                // Each list becomes one comma-joined string, and an empty list gives "".
                lists = new[] { "lb_NotPlacedTerminalstrip", "lb_LeftTerminalstrip", "lb_RightTerminalstrip", "lb_CrossTerminalstrip1" }.Select(n => string.Join(",", Texts(List(f, n)))).ToArray();
                Host.Press(f, "btn_Save");
            });
            // A symbol set is written as name@location pairs, so two runs compare as single
            // strings.
            Func<Run, string> symbols = r => string.Join(" ", StripSymbols(r, "LAY").Select(e => (string)e.Attribute("Name") + "@" + (string)e.Attribute("Location")));
            // The result holds six entries: the four lists, then the symbols of this run and of
            // the run that was started again.
            return lists.Concat(new[] { symbols(run), symbols(again) }).ToArray();
        }

        [Fact]
        public void OldVariantLoadsTheCabinetAndSavesTheRailsOrder()
        {
            string[] cabinets = null, unplaced = null, left = null, moved = null;
            var run = Arrange("terminals/old.xml", "端子排列_旧版", f =>
            {
                cabinets = Texts(Host.Find<ComboBox>(f, "CB_PanelList"));
                unplaced = Texts(List(f, "lb_NotPlacedTerminalstrip"));
                left = Texts(List(f, "lb_LeftTerminalstrip"));
                // Left holds X2, and adding X1 puts it second, at index 1, which the move-up then
                // brings to the top.
                Select(List(f, "lb_NotPlacedTerminalstrip"), 0);
                Host.Press(f, "btn_LeftAdd");
                Select(List(f, "lb_LeftTerminalstrip"), 1);
                Host.Press(f, "btn_LeftMoveUp");
                moved = Texts(List(f, "lb_LeftTerminalstrip"));
                Host.Press(f, "btn_Save");
                // The second save checks that saving again adds no further symbols or placements,
                // as the counts below show.
                Host.Press(f, "btn_Save");
            });
            Assert.Equal(new[] { "=P1+A1  \t一号柜  \tA1位置" }, cabinets);
            Assert.Contains("下列端子项目结构不合法：\n空项目结构\n=P9+A1\n", run.Messages);   // no plant =P9
            Assert.Equal(new[] { "X1(1~2)", "X3(1~1)" }, unplaced);
            Assert.Equal(new[] { "X2(1~1)" }, left);
            Assert.Equal(new[] { "X1(1~2)", "X2(1~1)" }, moved);
            // Each press of Save reports success once, so two presses give two messages.
            Assert.Equal(2, run.Messages.Count(m => m == "端子排放置成功"));
            var symbols = StripSymbols(run, "LAY");
            // Only the two strips get a placement, even after two saves.
            Assert.Equal(2, run.ById("LAY").Elements("ContextPropertyPlacement").Count());
            // Symbol order follows rail order, with X1 first after the move.
            Assert.Equal(new[] { "=P1+A1-X1", "=P1+A1-X2" }, symbols.Select(s => run.Prop((string)s.Attribute("id"), "FUNC_FULLNAME")));
            // Both strips are on Left, with X1 at order 0 and X2 at order 1.
            Assert.Equal(new[] { "0", "Left", "1", "Left" }, Saved(run, "FUNC_CUSTOM_SUPPLEMENTARYFIELD01", "FUNC_CUSTOM_SUPPLEMENTARYFIELD02"));
        }

        /// <summary>Add, remove, reset and refresh change the lists; the height labels turn red
        /// over 1750 (sides) or 450 (cross rail) and black again below.</summary>
        [Fact]
        public void OldVariantRailButtonsResetAndRefreshWithTheHeightLabels()
        {
            var seen = new List<string>();
            Arrange("terminals/old.xml", "端子排列_旧版", f =>
            {
                ListBox unplaced = List(f, "lb_NotPlacedTerminalstrip"), left = List(f, "lb_LeftTerminalstrip"), cross = List(f, "lb_CrossTerminalstrip1");
                Label leftHeight = Host.Find<Label>(f, "lbl_LeftHeigh"), crossHeight = Host.Find<Label>(f, "lbl_CrossHeigh1");
                Action note = () => seen.Add(string.Join(",", Texts(unplaced)) + "|" + string.Join(",", Texts(left)) + "|" + string.Join(",", Texts(cross))
                    + "|" + leftHeight.Text + (leftHeight.ForeColor == Color.Red ? " red" : "") + "|" + crossHeight.Text + (crossHeight.ForeColor == Color.Red ? " red" : ""));
                // Index 1 of the unplaced list is X3, because X1 and X3 start unplaced and X2
                // starts on the left rail.
                Select(unplaced, 1);
                Host.Press(f, "btn_LeftAdd");
                note();
                Select(left, 1);
                Host.Press(f, "btn_LeftRemove");
                note();
                // X3 is back at index 1 after the remove, and is now added to the cross rail.
                Select(unplaced, 1);
                Host.Press(f, "btn_CrossAdd");
                note();
                // Reset moves every strip back to unplaced and sets both heights to 0.
                Host.Press(f, "btn_Reset");
                note();
                // Refresh brings back the arrangement read from the file, with X2 alone on the
                // left rail, so the last entry equals the second.
                Host.Press(f, "btn_Refresh");
                note();
            });
            Assert.Equal(new[]
            {
                "X1(1~2)|X2(1~1),X3(1~1)||2033 red|0",   // X2: 10 + 2 x 6.6
                "X1(1~2),X3(1~1)|X2(1~1)||23|0",
                "X1(1~2)|X2(1~1)|X3(1~1)|23|2010 red",
                "X1(1~2),X2(1~1),X3(1~1)|||0|0",
                "X1(1~2),X3(1~1)|X2(1~1)||23|0",
            }, seen);
        }

        /// <summary>Strip X2 standing on the second cross rail (128 above the first) is laid on that
        /// rail again when saved, in each variant.</summary>
        [Theory]
        [InlineData("terminals/old.xml", "端子排列_旧版", "1111,301")]
        [InlineData("terminals/domestic.xml", "端子排列_国内", "1111,316")]
        [InlineData("terminals/overseas.xml", "端子排列_海外", "1111,301")]
        public void AStripOnTheSecondCrossRailIsLaidOnItAgain(string data, string action, string location)
        {
            // Moving SYM2 to 1200,280 places it on the second cross rail before the action reads
            // the page.
            string file = Host.Edited(data, doc => doc.Descendants("Function").Single(e => (string)e.Attribute("id") == "SYM2").SetAttributeValue("Location", "1200,280"));
            var run = Arrange(file, action, f => Host.Press(f, "btn_Save"));

            // Only the domestic variant's expected y differs, so the same move gives 316 there and
            // 301 in the other two variants.
            Assert.Equal(new[] { location }, StripSymbols(run, "LAY").Select(e => (string)e.Attribute("Location")));
        }

        [Fact]
        public void DomesticVariantPreselectsThePagesCabinetAndPlacesAStripOnTheCrossRail()
        {
            string[] cabinets = null, unplaced = null, right = null;
            int selected = -1;
            // A copy is used because Reopen reads the output written next to this file.
            string file = Host.Copy("terminals/domestic.xml");
            var run = Arrange(file, "端子排列_国内", f =>
            {
                cabinets = Texts(Host.Find<ComboBox>(f, "CB_PanelList"));
                selected = Host.Find<ComboBox>(f, "CB_PanelList").SelectedIndex;
                unplaced = Texts(List(f, "lb_NotPlacedTerminalstrip"));
                right = Texts(List(f, "lb_RightTerminalstrip"));
                Select(List(f, "lb_NotPlacedTerminalstrip"), 0);
                Host.Press(f, "btn_CrossAdd");
                Host.Press(f, "btn_Save");
                Host.Press(f, "btn_Save");
            });
            Assert.Equal(new[] { "=P0  \t ", "=P1  \t一号柜 " }, cabinets);
            Assert.Contains("下列端子项目结构不合法：\n=P9\n", run.Messages);
            // Index 1 is =P1, the cabinet of the page, not the first entry.
            Assert.Equal(1, selected);
            Assert.Equal(new[] { "X1(1~2)" }, unplaced);
            Assert.Equal(new[] { "X2(1~1)" }, right);
            Assert.Equal(2, StripSymbols(run, "LAY").Count);
            Assert.Equal(new[] { "0", "Cross1", "1", "Right" }, Saved(run, "FUNC_CUSTOM_SUPPLEMENTARYFIELD01", "FUNC_CUSTOM_SUPPLEMENTARYFIELD02"));
            // the other cabinet's page, left out by the page filter the job sets, is written too
            Assert.Equal("PLATE0", (string)run.ById("LAY0").Element("Function").Attribute("id"));
            // started again on the written file, the strips stand on their rails and saving again gives the same symbols
            var reopened = Reopen(file, "端子排列_国内", run);
            // After the reopen, nothing is unplaced or on the left: X2 stands on the right rail
            // and X1 on the cross rail, matching the saved sides.
            Assert.Equal(new[] { "", "", "X2(1~1)", "X1(1~2)" }, reopened.Take(4));
            // Saving on the reopened file writes the same symbol names and locations as the first
            // run.
            Assert.Equal(reopened[4], reopened[5]);
        }

        [Fact]
        public void OverseasVariantReadsFunctionalAssignmentAndPlantAndPlacesAStripOnTheRight()
        {
            string[] cabinets = null, unplaced = null, cross = null;
            // A copy is used because Reopen reads the output written next to this file.
            string file = Host.Copy("terminals/overseas.xml");
            var run = Arrange(file, "端子排列_海外", f =>
            {
                cabinets = Texts(Host.Find<ComboBox>(f, "CB_PanelList"));
                unplaced = Texts(List(f, "lb_NotPlacedTerminalstrip"));
                cross = Texts(List(f, "lb_CrossTerminalstrip1"));
                Select(List(f, "lb_NotPlacedTerminalstrip"), 0);
                Host.Press(f, "btn_RightAdd");
                Host.Press(f, "btn_Save");
                Host.Press(f, "btn_Save");
            });
            Assert.Equal(new[] { "=P1  \t一号柜 " }, cabinets);
            Assert.Contains("下列端子项目结构不合法：\n==F1=P9\n", run.Messages);
            Assert.Equal(new[] { "X1(1~2)" }, unplaced);
            Assert.Equal(new[] { "X2(1~1)" }, cross);
            Assert.Equal(2, StripSymbols(run, "LAY").Count);
            // Both values come from property 20901, with index 21 holding the order and index 20
            // holding the side, read for X1 then X2.
            Assert.Equal(new[] { "0", "Right", "1", "Cross1" }, Saved(run, "20901", "20901", 21, 20));
            var reopened = Reopen(file, "端子排列_海外", run);
            // X1 now stands on the right rail and X2 on the cross rail, matching the sides saved
            // above.
            Assert.Equal(new[] { "", "", "X1(1~2)", "X2(1~1)" }, reopened.Take(4));
            Assert.Equal(reopened[4], reopened[5]);
        }
    }
}
