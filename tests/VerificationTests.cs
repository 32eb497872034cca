using System.Linq;
using Eplan.EplAddin.Addin1.Verification;
using Xunit;

namespace Eplan.EplAddin.Tests
{
    /// <summary>The project checks (src/Verification), run by the start's check mode. Each project
    /// under data/verification holds what the check reports and a variant that it passes.</summary>
    public class VerificationTests
    {
        /// <summary>The object names that the check with this message id reported, in order.</summary>
        static string[] Reported(string project, int messageId) => Reported(Host.Action("verification/" + project + ".xml", "check"), messageId);

        static string[] Reported(Run run, int messageId)
        {
            return run.Output.Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => l.StartsWith(messageId + " "))
                .Select(l => l.Substring(l.LastIndexOf(": ") + 2)).ToArray();
        }

        /// <summary>Each check reports the faulty objects of its project and passes the others.</summary>
        [Theory]
        // function properties
        [InlineData("ButtonWithoutGravingText", 14, "=A1-SB1")]
        [InlineData("LinkColor", 12, "=A1-1KLP1")]
        [InlineData("LinkText", 11, "=A1-1KLP1")]
        [InlineData("FunctionNotPlaced", 36, "=A1-K2")]
        [InlineData("FunctionShowNameWithPlant", 27, "=A1-K1")]
        [InlineData("SpareLinkNameError", 32, "=A1-1KLP9")]
        [InlineData("FunctionNOTConnection", 8, "=A1-Q1")]
        // parts
        [InlineData("MainFuncWithoutPart", 2, "=A1-K1")]          // a later reference with a count is a part
        [InlineData("PartUnplaced", 3, "=A1-K1")]                 // a later unplaced reference counts too
        [InlineData("NormalPartWithoutType", 23, "=A1-K1")]
        [InlineData("PartRefWithoutMakerorType", 22, "=A1-K1")]
        [InlineData("PartRefWithoutPart", 21, "=A1-K1")]
        [InlineData("DiffMakerParts", 18, "=A1-Q2")]
        [InlineData("LinkColorScheme", 19, "=A1-1KLP1")]
        [InlineData("PanelDeviceVoltageAndCurrent", 29, "=A1-1n")]
        [InlineData("SFPWrongSlot", 28, "=A1+R1-B1-2")]           // the slot comes from the device tag, not the name
        // the same device elsewhere
        [InlineData("GNDWithoutConnection", 16, "=A1-PE1")]
        [InlineData("ChinaFunctionWithoutOverview", 5, "=A1-1n")]
        [InlineData("FuncWithoutOverview", 1, "=A1-1n")]
        [InlineData("ModuleWithoutConnection", 6, "=A1-A1")]
        [InlineData("SwitchWithoutText", 30, "=A1-SA1")]
        [InlineData("TerminalContinuity", 4, "=A1-X1:4")]
        [InlineData("FunctionWithLegendNOTGravingtext", 24, "=A1-K1")]
        [InlineData("FunctionSameLegend", 26, "=A1-K2|=A1-K1")]      // both holders of the legend number
        // connections, each reported once
        [InlineData("WireBetweenPanelWithoutCable", 17, "W1")]
        [InlineData("TerminalConnectionWithoutLabel", 15, "=A1-X1")]
        [InlineData("WireBetweenTerminal", 13, "J1")]
        [InlineData("ConnectionWithoutName", 10, "=")]
        [InlineData("BIPWR", 9, "=A1-1n:BI1")]
        [InlineData("CommunicationWrongWiringColor", 33, "=A1-X1:1")]
        [InlineData("DeviceConnectToExternal", 7, "=A1-K1")]
        [InlineData("WiringLabelNOTSettings", 34, "=A1-W1")]
        [InlineData("WiringPropertyDiffFromSettings", 35, "=A1-W1")]
        // pages
        [InlineData("PageNotContinuity", 25, "=A1/4")]            // 1a follows 1, as 1 needs no 0
        [InlineData("PageWrongGrid", 31, "=A1/2")]
        [InlineData("PanelSizeDiff", 20, "=A1/1")]
        public void ChecksReportTheFaultyObjectsOnly(string project, int messageId, string reported)
        {
            Assert.Equal(reported.Split('|'), Reported(project, messageId));
        }

        /// <summary>The filter is set and checked in one session of the start, as in EPLAN.</summary>
        [Fact]
        public void SetLinkFilterExemptsMatchingLinksFromTheTextCheckUntilCleared() => Host.KeepSettings(VerificationSettings.Default, () =>
        {
            var run = Host.Action("verification/LinkText.xml", "Action_SetLinkFilter", "/filter:KLP1;KLP3", "check");
            Assert.Equal(new[] { "设置压板铭牌文本校验筛选器成功!" }, run.Messages);
            Assert.Empty(Reported(run, 11));

            run = Host.Action("verification/LinkText.xml", "Action_SetLinkFilter", "check");
            Assert.Equal(new[] { "清除压板铭牌文本校验筛选器成功!" }, run.Messages);
            Assert.Equal(new[] { "=A1-1KLP1" }, Reported(run, 11));
        });
    }
}
