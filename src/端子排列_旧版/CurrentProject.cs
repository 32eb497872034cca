/*
 * Loads the cabinet names of a project and parses each one into a PanelStruct. The constructor
 * collects every distinct structure string of terminals whose FUNC_TYPE is 1 and passes each
 * string to AnalysisStruct. AnalysisStruct splits a string by its '==', '=', '+' or '#' markers
 * and accepts it only if matching location objects exist in the project. Strings that parse are
 * kept in both public lists in the same sorted order. Strings that fail are dropped and listed in
 * one message box.
 */
using Eplan.EplApi.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Eplan.EplAddin.Addin1.端子排列_旧版
{
    public class CurrentProject
    {
        /// <summary>
        /// The project given to the constructor; AnalysisStruct receives it to look up location
        /// objects.
        /// </summary>
        public Project SltPrj;
        /// <summary>
        /// 当前项目屏柜名称列表(名称：功能编号+用户自定义)
        /// </summary>
        public List<string> PanelNameLst = new List<string>();

        /// <summary>
        /// 当前屏柜名称列表解析后结构
        /// </summary>
        public List<PanelStruct> PanelStructLst = new List<PanelStruct>();

        /// <summary>
        /// All loading happens here, so creating the object can throw or show a message box. After
        /// it returns, PanelNameLst and PanelStructLst hold the same accepted names in the same
        /// order, so index i in one list matches index i in the other.
        /// </summary>
        public CurrentProject(Project SltPrj)
        {
            this.SltPrj = SltPrj;

            DMObjectsFinder ObjDMObjFinder = new DMObjectsFinder(SltPrj);
            FunctionsFilter FunctionsFilter = new FunctionsFilter();

            // The filter keeps only terminals whose FUNC_TYPE is 1; the structure part of their
            // device tag is read, deduplicated and sorted.
            FunctionsFilter.Category = Function.Enums.Category.TerminalsCategory;
            FunctionBasePropertyList FunctionBasePropertyList = new FunctionBasePropertyList();
            FunctionBasePropertyList.FUNC_TYPE = 1;
            FunctionsFilter.SetFilteredPropertyList(FunctionBasePropertyList);

            PanelNameLst = ObjDMObjFinder.GetTerminals(FunctionsFilter).Select(i => i.Properties.FUNC_DEVICETAG_ONLYSTRUCTURES.ToString()).Distinct().OrderBy(i => i).ToList();

            // Parsing is never reached when no terminal matched the filter.
            if (PanelNameLst.Count() == 0) throw new Exception("获取屏柜名称失败");

            // This stays null until a name is rejected, and the null check below decides whether
            // any warning is shown.
            string WrongStructString = null;//不合法的结构
            List<string> WrongStructNameLst = new List<string>();//不合法的结构名称
            for (int i = 0; i < PanelNameLst.Count; i++)
            {
                string item = PanelNameLst[i];
                PanelStruct panelStructItem = new PanelStruct();
                // Each name gets a new PanelStruct. On failure the partly filled struct is
                // discarded together with the name.
                if (CurrentProject.AnalysisStruct(item, ref panelStructItem, SltPrj))
                {
                    PanelStructLst.Add(panelStructItem);
                }
                else
                {
                    //记录无法解析的对象
                    WrongStructNameLst.Add(item);//不合法的结构名称
                    //提示
                    if (item.Length == 0)
                    {
                        // An empty name would otherwise add only a bare newline, so it gets a
                        // readable label.
                        WrongStructString += "空项目结构\n";
                    }
                    else
                    {
                        WrongStructString += item + "\n";
                    }
                }
            }

            //移除无法解析的对象
            PanelNameLst = PanelNameLst.Except(WrongStructNameLst).ToList();

            // Rejected names were removed from PanelNameLst just above; Except keeps the remaining
            // order, so the two lists stay aligned.
            if (WrongStructString != null)
            {
                MessageBox.Show("下列端子项目结构不合法：\n" + WrongStructString);
            }
        }

        /// <summary>
        /// 解析字符串
        /// </summary>
        /// <param name="PanelName"></param>
        /// <param name="PanelStruct"></param>
        /// <returns></returns>
        public static bool AnalysisStruct(string PanelName, ref PanelStruct PanelStruct, Project SltPrj)
        {
            //判断合法性
            if (PanelName.Length == 0) return false;

            //判断是否为功能分配
            bool isFunctionalassignment = false;
            // A leading "==" marks a functional assignment. It is cut off and then used as the
            // start of Functionalassignment. Example: "==A1=P1+L1" becomes "A1=P1+L1" with
            // Functionalassignment "==" for now.
            if ((PanelName[0] == '=' && PanelName[1] == '='))
            {
                isFunctionalassignment = true;//功能分配
                PanelName = PanelName.Remove(0, 2);
                PanelStruct.Functionalassignment = "==";
            }

            //判断为那种结构
            int indexOfEqual = PanelName.IndexOf('=');
            // The first position of each marker picks the branch: '#' alone, '=' before '+', '='
            // alone, or '+' alone. Without a leading "==", any characters before the first marker
            // are dropped.
            int indexOfWell = PanelName.IndexOf('#');
            int indexOfPlus = PanelName.IndexOf('+');

            // User-defined structure: Userdefined takes everything from '#' to the end, including
            // the '#'.
            if (indexOfWell != -1 && indexOfEqual == -1 && indexOfPlus == -1)
            {
                //=#=+=-
                for (int i = 0; i < PanelName.Count(); i++)
                {
                    // Only text before the marker is appended to the functional assignment.
                    // Example: "==A1#U1" gives Functionalassignment "==A1" and Userdefined "#U1".
                    if (isFunctionalassignment && i < indexOfWell)//如果是功能分配
                    {
                        PanelStruct.Functionalassignment += PanelName[i];
                    }
                    else if (i >= indexOfWell)
                    {
                        PanelStruct.Userdefined += PanelName[i];
                    }
                }

                //地址
                string PanelNum = PanelStruct.Userdefined;
                // A name is rejected when no location object has a matching property 1003.
                Location location = SltPrj.GetLocationObjects(Project.Hierarchy.UserDefined).Where(i => i.Properties[1003].ToString() == PanelNum).FirstOrDefault();
                // The name is rejected when no user-defined location has a property 1003 equal to
                // the text, '#' included.
                if (location == null) return false;

                //名称
                string Name = null;
                string NameZh = null;
                // Both values are read from property 1002 in frm_Terminals.DisplayedLanguage. If
                // reading fails, the values stay null and appear as empty text in the description.
                try
                {
                    Name = location.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                    NameZh = location.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                }
                catch (Exception)
                {
                }
                PanelStruct.Description = PanelStruct.Userdefined + "  \t" + Name + "  \t" + NameZh;
                
                return true;
            }
            else if (indexOfWell == -1 && indexOfEqual != -1 && indexOfPlus != -1 && indexOfEqual < indexOfPlus)
            {
                //-=-+-
                for (int i = 0; i < PanelName.Count(); i++)
                {
                    // Plant and location: "==A1=P1+L1" gives Functionalassignment "==A1", Plant
                    // "=P1" and Location "+L1".
                    if (isFunctionalassignment && i < indexOfEqual)//如果是功能分配
                    {
                        PanelStruct.Functionalassignment += PanelName[i];
                    }
                    else if (i >= indexOfEqual && i < indexOfPlus)
                    {
                        PanelStruct.Plant += PanelName[i];
                    }
                    else if (i >= indexOfPlus)
                    {
                        PanelStruct.Location += PanelName[i];
                    }
                }

                //高层代号 地址
                string PanelPlantString = PanelStruct.Plant;
                Location PanelPlant = SltPrj.GetLocationObjects(Project.Hierarchy.Plant).Where(i => i.Properties[1003].ToString() == PanelPlantString).FirstOrDefault();

                //位置代号 地址
                string PanelLocationString = PanelStruct.Location;
                Location PanelLocation = SltPrj.GetLocationObjects(Project.Hierarchy.Location).Where(i => i.Properties[1003].ToString() == PanelLocationString).FirstOrDefault();
                // Both the plant part and the location part must match an existing location
                // object, or the whole name is rejected.
                if (PanelPlant == null || PanelLocation == null) return false;

                //高层代号 名称
                string PanelPlantStringName = null;
                string PanelPlantStringNameZh = null;
                try
                {
                    PanelPlantStringName = PanelPlant.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                    // The second description column comes from the location object, not from the
                    // plant object.
                    PanelPlantStringNameZh = PanelLocation.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                }
                catch (Exception)
                {
                }
                // The description is the joined structure text, followed by the two tab-separated
                // names.
                PanelStruct.Description = PanelStruct.Plant + PanelStruct.Location + "  \t" + PanelPlantStringName + "  \t" + PanelPlantStringNameZh;

                return true;
            }
            else if (indexOfWell == -1 && indexOfEqual != -1 && indexOfPlus == -1)
            {
                //=-=-
                for (int i = 0; i < PanelName.Count(); i++)
                {
                    // Plant only: "=P1" gives Plant "=P1". An '=' without a '+' lands here.
                    if (isFunctionalassignment && i < indexOfEqual)//如果是功能分配
                    {
                        PanelStruct.Functionalassignment += PanelName[i];
                    }
                    else if (i >= indexOfEqual)
                    {
                        PanelStruct.Plant += PanelName[i];
                    }
                }

                //高层代号 地址
                string PanelPlantString = PanelStruct.Plant;
                Location PanelPlant = SltPrj.GetLocationObjects(Project.Hierarchy.Plant).Where(i => i.Properties[1003].ToString() == PanelPlantString).FirstOrDefault();
                if (PanelPlant == null) return false;

                //高层代号 名称
                string PanelPlantStringName = null;
                try
                {
                    PanelPlantStringName = PanelPlant.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                }
                catch (Exception)
                {
                }
                PanelStruct.Description = PanelStruct.Plant + "  \t" + PanelPlantStringName;
                return true;
            }
            else if (indexOfWell == -1 && indexOfEqual == -1 && indexOfPlus != -1)
            {
                //=-
                for (int i = 0; i < PanelName.Count(); i++)
                {
                    // Location only: "+L1" gives Location "+L1". With a leading "==", the text
                    // before '+' becomes part of the functional assignment.
                    if (isFunctionalassignment && i < indexOfPlus)//如果是功能分配
                    {
                        PanelStruct.Functionalassignment += PanelName[i];
                    }
                    else if (i >= indexOfPlus)
                    {
                        PanelStruct.Location += PanelName[i];
                    }
                }

                //位置代号 地址
                string PanelLocationString = PanelStruct.Location;
                Location PanelLocation = SltPrj.GetLocationObjects(Project.Hierarchy.Location).Where(i => i.Properties[1003].ToString() == PanelLocationString).FirstOrDefault();
                if (PanelLocation == null) return false;

                //位置代号 名称
                string PanelLocationStringName = null;
                try
                {
                    PanelLocationStringName = PanelLocation.Properties[1002].ToMultiLangString().GetStringToDisplay(frm_Terminals.DisplayedLanguage);
                }
                catch (Exception)
                {
                }
                PanelStruct.Description = PanelStruct.Location + "  \t" + PanelLocationStringName;
                return true;
            }
            else
            {
                // Other shapes are rejected here. Examples are a '#' together with '=' or '+', a
                // '+' before the first '=', or a name with no marker at all.
                return false;
            }
        }
    }
}
