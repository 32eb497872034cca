using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.MasterData;

namespace Eplan.EplAddin.Addin1
{
    /// <summary>
    /// Sets the piece type of every part in the parts database from the two description fields.
    /// </summary>
    public class 增加部件分组 : IEplAction
    {
        public bool Execute(ActionCallingContext ctx)
        {
            MDPartsManagement mdpm = new MDPartsManagement();
            MDPartsDatabase mdpd = mdpm.OpenDatabase();
            MDPartsDatabaseItemPropertyList props = new MDPartsDatabaseItemPropertyList();
            MDPart[] parts = mdpd.GetParts(props);
            foreach (var p in parts)
            {
                string s1 = p.Properties.ARTICLE_DESCR2.ToMultiLangString().GetStringToDisplay(ISOCode.Language.L_en_US);
                string s2 = p.Properties.ARTICLE_DESCR3.ToMultiLangString().GetStringToDisplay(ISOCode.Language.L_en_US);
                // Uses the first two characters of description 3 followed by the first two of
                // description 2; for example "ABxx" and "CDyy" give "CDAB". Parts where
                // either text is shorter than two characters are skipped.
                if (s1.Length < 2 || s2.Length < 2)
                    continue;
                p.Properties.ARTICLE_PIECETYPE = s2.Substring(0, 2) + s1.Substring(0, 2);
            }
            return true;
        }

        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = "增加部件分组";
            Ordinal = 20;
            return true;
        }
        public void GetActionProperties(ref ActionProperties actionProperties)
        { }
    }
}
