/*
 * Drives the project search, project check and terminal editor forms on Forms/project.xml and
 * asserts on what they list or write back. A modeless form is answered by AnswerModeless from a
 * background thread, which is set up before Host.Action. Its answer has run by the time
 * Host.Action returns, because the rows it fills are asserted right after. A modal form is
 * answered by the callback given to Host.Action, which returns false for the forms it leaves
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Eplan.EplAddin.Addin1;
using Eplan.EplAddin.Addin1.工程检查;
using Eplan.EplAddin.Addin1.端子直接编辑覆写;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    /// <summary>The forms of 工程搜索器, 工程检查 and the terminal editor (GfDialogManagerDoModal).</summary>
    public class FormsTests
    {
        const string File = "Forms/project.xml";

        /// <summary>Answers the first modeless form of this type from another thread, then closes it:
        /// the start only pumps with DoEvents while such a form is open, where the harness's timer
        /// does not tick after the first run.</summary>
        static void AnswerModeless<T>(Action<T> answer) where T : Form
        {
            new System.Threading.Thread(() =>
            {
                // Polls up to 400 times, 25 ms apart, which is about ten seconds. If no such form
                // with a handle appears in that time, the thread ends without answering.
                for (int i = 0; i < 400; i++)
                {
                    T form = null;
                    // Enumerating OpenForms from this thread can throw InvalidOperationException
                    // while forms open or close; that poll is simply skipped. The form must
                    // already have a handle, because BeginInvoke needs one.
                    try { form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated); } catch (InvalidOperationException) { }
                    // BeginInvoke runs the answer on the form's own thread. The finally closes the
                    // form even if the answer throws, so the form is not left open.
                    if (form != null) { form.BeginInvoke((MethodInvoker)(() => { try { answer(form); } finally { form.Close(); } })); return; }
                    System.Threading.Thread.Sleep(25);
                }
            }) { IsBackground = true }.Start();
        }

        [Theory]
        [InlineData("K1", "功能|=A1-K1|=A1/1")]
        [InlineData("A1/2", "页|=A1/2|=A1/2")]
        public void SearchListsThePagesAndFunctionsWhoseNameHasTheText(string text, string expected)
        {
            var rows = new List<string>();
            AnswerModeless<PrjSearchForm>(form =>
            {
                Host.Find<TextBox>(form, "tb_Search").Text = text;
                Host.Press(form, "btn_Search");
                rows.AddRange(Host.Rows(Host.Find<ListView>(form, "lv_Result")));
            });
            Host.Action(File, "工程搜索器");

            // The row for K1 is function =A1-K1 on page =A1/1. For A1/2 it is the page itself,
            // with its own name in the last field.
            Assert.Equal(expected, string.Join(";", rows));
        }

        [Fact]
        public void CheckRunsTheAddInChecksAndListsWhatEachReports()
        {
            var rows = new List<string>();
            AnswerModeless<PrjCheckForm>(form =>
            {
                Host.Press(form, "btn_Check");
                rows.AddRange(Host.Rows(Host.Find<ListView>(form, "lv_Result")));
            });
            Host.Action(File, "工程检查");

            Assert.Contains("Verification_FunctionNotPlaced|未放置的功能|=A1-K9", rows);
            // the check run lists the same messages: the function template T1 is not among the project's functions
            var check = Host.Action(File, "check").Output.Split('\n').Where(l => l.Length > 0 && char.IsDigit(l[0])).Select(l => l.Substring(l.IndexOf(' ') + 1).TrimEnd('\r'));
            Assert.Equal(check, rows.Select(r => r.Substring(r.IndexOf('|') + 1).Replace("|", ": ")));
        }

        [Fact]
        public void TerminalEditorShowsTheTerminalAndOkWritesItBack()
        {
            string[] shown = null;
            // Only Frm_TermDirEdit is handled. Its work is queued with BeginInvoke so that it runs
            // inside the dialog's own loop: it records the three boxes, overwrites them and clicks
            // 确认.
            var run = Host.Action(File, "GfDialogManagerDoModal", form =>
            {
                if (!(form is Frm_TermDirEdit)) return false;
                form.BeginInvoke((MethodInvoker)(() =>
                {
                    var boxes = new[] { "tb_Designation", "tb_Number", "tb_FuncText" }.Select(n => Host.Find<TextBox>(form, n)).ToArray();
                    shown = boxes.Select(b => b.Text).ToArray();
                    boxes[0].Text = "-X9";
                    boxes[1].Text = "7";
                    boxes[2].Text = "信号";
                    Host.Click(form, "确认");
                }));
                return true;
            });

            // After 确认, property 20006 holds -X9 and 20030 holds 7. The Name ends with :7 because
            // writing 20030 renames the function.
            Assert.Equal(new[] { "-X1", "1", "电源" }, shown);
            Assert.Equal("-X9", run.Prop("X1", "20006"));
            Assert.Equal("7", run.Prop("X1", "20030"));
            Assert.EndsWith(":7", (string)run.ById("X1").Attribute("Name"));
            Assert.Equal("信号", run.Prop("X1", "FUNC_TEXT"));
        }

        [Fact]
        public void TerminalEditorCancelLeavesTheTerminal()
        {
            // Because of the &&, 取消 is clicked only on the editor; every other form gets false. X1
            // keeps -X1 and 电源.
            var run = Host.Action(File, "GfDialogManagerDoModal", form => form is Frm_TermDirEdit && Host.Click(form, "取消"));

            Assert.Equal("-X1", run.Prop("X1", "20006"));
            Assert.Equal("电源", run.Prop("X1", "FUNC_TEXT"));
        }

        /// <summary>Any other first selection opens EPLAN's own properties dialog (the base action).</summary>
        [Theory]
        [InlineData("X2")]
        [InlineData("K1")]
        public void OtherSelectionRunsTheBaseAction(string id)
        {
            bool editor = false;
            // editor |= records whether any form seen was the editor, and the callback returns
            // that flag.
            var run = Host.Action(Host.WithSelected(File, id), "GfDialogManagerDoModal", form => editor |= form is Frm_TermDirEdit);

            Assert.False(editor);
            Assert.Contains("GfDialogManagerDoModal: 属性对话框", run.Output);
        }
    }
}
