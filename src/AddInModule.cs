/*
 * Registers the add-in with the EPLAN framework, lets it load only after a login check passes, and
 * builds its menus. OnRegister runs the check and decides whether the add-in loads at start.
 * OnInit turns on a connection-designation setting and loads the UI language table. OnInitGui
 * repeats the check if it failed before, then builds a main menu under the utilities menu, made of
 * popup groups and context-menu entries whose labels come from that table. OnInitGui needs OnInit
 * to have run first, because it reads the language field OnInit sets. OnExit saves the add-in's
 * settings store.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Macros;
using Eplan.EplApi.DataModel.Navigator;
using Eplan.EplApi.DataModel.Properties;
using Eplan.EplApi.EServices;
using Eplan.EplApi.Gui;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Language;
using NRLOGIN;

namespace Eplan.EplAddin.Addin1
{
    public class AddInModule : IEplAddIn
    {
        /// <summary>
        /// Language table loaded in OnInit. It stays null until then, so OnInitGui throws a null
        /// reference if it runs before OnInit.
        /// </summary>
        private UILanguage UILanuages = null;
        /// <summary>
        /// Static, so the result from OnRegister carries over to OnInitGui, which skips the check
        /// when this is already true.
        /// </summary>
        public static bool IsLogin = false;

        public bool OnRegister(ref bool bLoadOnStart)
        {
            // GetResult fills this with error text, but nothing here reads it; only the boolean
            // result is used.
            string pstrError = "";
            IsLogin = NRLOGIN.CheckedResult.GetResult(ref pstrError);
            // Loading at start follows the login result, so a failed check also stops automatic
            // loading.
            bLoadOnStart = IsLogin;
            // Returning false reports registration as failed. The branch gives the same result as
            // returning IsLogin.
            if (IsLogin == false)
            {
                return false;
            }
            return true;
        }


        public bool OnUnregister()
        {
            return true;
        }
        public bool OnInit()
        {

            // Sets the connection-designation option to true on every initialisation, replacing
            // any value stored before.
            Settings st = new Settings();
            st.SetBoolSetting("USER.XEsSettingsGui.UseConnectionDesignation", true);
            UILanuages = UILanguage.GetUILanguage();

            return true;
        }

        public bool OnInitGui()
        {
            // A second check runs only when the earlier one failed. If it fails again, the method
            // returns false before any menu or context entry is built.
            string pstrError2 = "";
            if (IsLogin == false)
            {
                IsLogin = NRLOGIN.CheckedResult.GetResult(ref pstrError2);
                if (IsLogin == false)
                {
                    return false;
                }
            }


            // Each label below is read from this area by key. Most items use the same key for the
            // visible text and the status text.
            UILanguageArea areaMenu = UILanuages.GetArea("menu.NR易图");
            Menu menu1 = new Menu();
            // Position counter for top-level entries. Each one takes the current value and then
            // advances it: the main menu itself gets 0, the report item 1, the cloud popup 2, and
            // so on, up to 10 for the language switch.
            int nStationNum = 0;


            // Adds the main menu under the utilities menu, with Action1 as its first item. The
            // returned id is the parent of every top-level entry below, and it is also stored on
            // MelnovoMenu.
            uint uiMainMenu = menu1.AddMainMenu(
        areaMenu["NR易图"],
        Menu.MainMenuName.eMnuUtil, areaMenu["工程数据管理"], "Action1",
                 areaMenu["工程数据管理"], nStationNum++);
            MelnovoMenu.MelnovoMenuNum = uiMainMenu;



            ContextMenu cm1 = new ContextMenu();
            // Each location pairs a dialog name with a context-menu id. Entries added to a
            // location appear in that view's right-click menu.
            ContextMenuLocation cmlDevTreeCoffee = new ContextMenuLocation("XNavigatorTabTree", "1004");
            ContextMenuLocation cmlPageTree = new ContextMenuLocation("PmPageObjectTreeDialog", "1007");
            ContextMenuLocation cmlSinglePage = new ContextMenuLocation("Editor", "Ged");
            ContextMenuLocation cmlProductStructureTree = new ContextMenuLocation("TSGViewTree", "1004");//结构管理


            //--一级菜单
            //生成报表
            menu1.AddMenuItem(areaMenu["生成报表"], "CreatReport", areaMenu["生成报表"],
        uiMainMenu, nStationNum++, false, false);
           


            //云线
            areaMenu.SetPrefix("云线");
            // AddPopupMenuItem creates a submenu whose first item runs the given action. It
            // returns the submenu's id, which the AddMenuItem calls that follow pass as their
            // parent.
            uint CloudLineItem = menu1.AddPopupMenuItem(areaMenu["云线"], areaMenu["绘制云线"],
             "DrawCloud", areaMenu["绘制云线"], uiMainMenu, nStationNum++, false, false);
            menu1.AddMenuItem(areaMenu["符号周围绘制云线"], "CloudAroundGragh", areaMenu["符号周围绘制云线"],
                CloudLineItem, 3, false, false);

            menu1.AddMenuItem(areaMenu["图形转换为云线"], "ConvertToCloudLine", areaMenu["图形转换为云线"],
            CloudLineItem, 3, false, false);

            menu1.AddMenuItem(areaMenu["云线设置"], "SetCloudR", areaMenu["云线设置"],
                CloudLineItem, 4, false, false);
            // The first flag after the position asks for a separator before this item.
            menu1.AddMenuItem(areaMenu["批量删除云线"], "DeleteCloudLine", areaMenu["批量删除云线"],
               CloudLineItem, 4, true, false);


            //筛选版面


            areaMenu.SetPrefix("筛选");
            // Keys in this group are read after this SetPrefix call, so moving a lookup across it
            // can change which entry it reads.
            uint itemfilter = menu1.AddPopupMenuItem(areaMenu["筛选"], areaMenu["筛选选中页"],
           "SelectPagesToPageFilter", areaMenu["筛选选中页（按页筛选）"], uiMainMenu, nStationNum++, false, false);

           menu1.AddMenuItem(areaMenu["筛选选中页所在屏柜"], "SelectPagesToPanelFilter",
               areaMenu["筛选选中页所在屏柜（按屏柜筛选）"], itemfilter, 0, false, false);

            menu1.AddMenuItem(areaMenu["筛选选中屏柜"], "SelectPanelToPanelFilter",
              areaMenu["筛选选中屏柜（按屏柜筛选）"], itemfilter, 1, false, false);

            menu1.AddMenuItem(areaMenu["筛选选中页面中的特定屏柜"], "SelectPageandPanelToFilter",
             areaMenu["筛选选中页面中的特定屏柜（按页和屏柜筛选）"], itemfilter, 1, false, false);

            // Each context entry uses the same action name as its main-menu item, so both paths
            // run the same action.
            cm1.AddMenuItem(cmlPageTree, areaMenu["筛选选中页"], "SelectPagesToPageFilter", true, false);

            cm1.AddMenuItem(cmlPageTree, areaMenu["筛选选中页所在屏柜"], "SelectPagesToPanelFilter", false, false);

            cm1.AddMenuItem(cmlPageTree, areaMenu["筛选选中页面中的特定屏柜"], "SelectPageandPanelToFilter", false, false);



            //设备布置工具
            areaMenu.SetPrefix("设备布置");
            // Popup for placement tools; its items hang off the returned id.
            uint placedevice = menu1.AddPopupMenuItem(areaMenu["设备布置"], areaMenu["设备放置"], "PlaceDevice", areaMenu["设备放置"],
                uiMainMenu, nStationNum++, false, false);

            //图例排序
          menu1.AddMenuItem(areaMenu["自动放置标签列表"], "生成标签框", areaMenu["在布置图自动放置标签列表"],
                placedevice, 4, false, false);
            menu1.AddMenuItem(areaMenu["排序图例位置"], "排序图例位置", areaMenu["在布置图排序图例位置"],
                           placedevice, 4, false, false);

            menu1.AddMenuItem(areaMenu["手动排序图例位置"], "图例位置编号", areaMenu["手动排序图例位置"],
                          placedevice, 4, false, false);

            // Also adds manual legend ordering to the editor's right-click menu, with a separator
            // before it.
            cm1.AddMenuItem(cmlSinglePage, areaMenu["手动排序图例位置"], "图例位置编号", true, false);

            areaMenu.SetPrefix("建库辅助工具");
            // The returned id is the parent of the four library-helper items that follow.
            uint ChangeMenu = menu1.AddPopupMenuItem(areaMenu["建库辅助工具"], areaMenu["总览铭牌文本修改为主功能铭牌文本"],
                "铭牌文本修改", areaMenu["总览铭牌文本修改为主功能铭牌文本"], uiMainMenu, nStationNum++, false, false);

            menu1.AddMenuItem(areaMenu["批量修改布置图图层"], areaMenu["批量修改布置图图层"], areaMenu["批量修改布置图图层"],
                ChangeMenu, 1, false, false);
            menu1.AddMenuItem(areaMenu["所有部件名称1大写"], "修改部件名称大小写", areaMenu["所有部件名称1大写"],
                ChangeMenu, 2, false, false);
            menu1.AddMenuItem(areaMenu["海外插件总览转国内"], "海外插件总览转国内", areaMenu["海外插件总览转国内"],
                ChangeMenu, 3, false, false);
            menu1.AddMenuItem(areaMenu["plc连接点转外厂家"], "PLCTerminalConverterToOther", areaMenu["plc连接点转外厂家"],
                            ChangeMenu, 4, false, false);

            areaMenu.SetPrefix("装置总览转换");
            // This popup's first item runs the same action as the last-but-one item of the
            // library-helper group above.
            uint TransformDM = menu1.AddPopupMenuItem(areaMenu["装置总览转换"], areaMenu["关联参考转接线"],
                "海外插件总览转国内", areaMenu["关联参考转接线"], uiMainMenu, nStationNum++, false, false);

            menu1.AddMenuItem(areaMenu["接线转关联参考"], "块属性转关联参考", areaMenu["接线转关联参考"],
                TransformDM, 1, false, false);
            menu1.AddMenuItem(areaMenu["关联参考转功能文本"], "总览关联参考转功能文本", areaMenu["关联参考转功能文本"],
                TransformDM, 2, false, false);
            menu1.AddMenuItem(areaMenu["功能文本转总览关联参考"], "功能文本转总览关联参考", areaMenu["功能文本转总览关联参考"],
                TransformDM, 3, false, false);
            menu1.AddMenuItem(areaMenu["关联参考改备注"], "关联参考改备注", areaMenu["关联参考改备注"],
                TransformDM, 4, false, false);
            menu1.AddMenuItem(areaMenu["备注改关联参考"], "备注改关联参考", areaMenu["备注改关联参考"],
                TransformDM, 5, false, false);


            areaMenu.SetPrefix("绘图辅助");
            uint UseHelpDs = menu1.AddPopupMenuItem(areaMenu["绘图辅助"], areaMenu["补充空端子"],
                "ContinuityTerminals", areaMenu["补充空端子"], uiMainMenu, nStationNum++, false, false);

            // Separate position counter for this group. Starting at 1, it gives the nine items
            // positions 1 to 9 in call order, so inserting an item shifts every item after it.
            int num2 = 1;
            menu1.AddMenuItem(areaMenu["原理图放置光模块列表"], "Action_PlacedSFPListInPage", areaMenu["原理图放置光模块列表"],
                UseHelpDs, num2++, false, false);

            menu1.AddMenuItem(areaMenu["部件及参数批量替换"], "部件及参数批量替换", areaMenu["部件及参数批量替换"],
                UseHelpDs, num2++, false, false);


            menu1.AddMenuItem(areaMenu["优化端子内外侧接线"], "ChangeTerminalConnection", areaMenu["优化端子内外侧接线"],
                UseHelpDs, num2++, false, false);
            // The terminal-wiring action is added to the page tree and the editor as well as to
            // this group.
            cm1.AddMenuItem(cmlPageTree, areaMenu["优化端子内外侧接线"], "ChangeTerminalConnection",
                           false, false);
            cm1.AddMenuItem(cmlSinglePage, areaMenu["优化端子内外侧接线"], "ChangeTerminalConnection",
                           false, false);


            // Has a separator before it, and the same action is added to all four context-menu
            // locations below, each also with a separator before it.
            menu1.AddMenuItem(areaMenu["修正设备标识符(国内工程)"], "CorrectDT", areaMenu["修正设备标识符(国内工程)"],
                UseHelpDs, num2++, true, false);
            cm1.AddMenuItem(cmlDevTreeCoffee, areaMenu["修正设备标识符(国内工程)"], "CorrectDT",
               true, false);
            cm1.AddMenuItem(cmlPageTree, areaMenu["修正设备标识符(国内工程)"], "CorrectDT",
               true, false);
            cm1.AddMenuItem(cmlSinglePage, areaMenu["修正设备标识符(国内工程)"], "CorrectDT",
               true, false);
            cm1.AddMenuItem(cmlProductStructureTree, areaMenu["修正设备标识符(国内工程)"], "CorrectDT",
              true, false);
            // Items from here on continue the group counter at 5 to 9.
            menu1.AddMenuItem(areaMenu["中断点显示对侧功能文本"], "Action2", areaMenu["中断点显示对侧功能文本"],
                UseHelpDs, num2++, false, false);
            menu1.AddMenuItem(areaMenu["端子功能文本批量增加空格"
    ], "ChoseTerminalsSpace", areaMenu["端子功能文本批量增加空格"],
                UseHelpDs, num2++, false, false);

            menu1.AddMenuItem(areaMenu["1V1增加部件功能文本"], "PathtestToFun", areaMenu["1V1增加部件功能文本"],
    UseHelpDs, num2++, false, false);

            menu1.AddMenuItem(areaMenu["铭牌文本匹配路径功能文本"], "铭牌文本匹配路径功能文本", areaMenu["压板铭牌文本匹配路径功能文本"],
UseHelpDs, num2++, false, false);


            //添加注释后缀
            menu1.AddMenuItem(areaMenu["批量增加注释后缀（根据对应路径功能文本）"], "南网后缀注释", areaMenu["批量增加注释后缀（根据对应路径功能文本）"],
UseHelpDs, num2++, false, false);
            areaMenu.SetPrefix("页");

            // The action name is the literal string here, as in the context entry below, so both
            // reach the same action in every language.
            uint Pagetoxy = menu1.AddPopupMenuItem(areaMenu["页"], areaMenu["手动页排序"],
    "页码自定义排序", areaMenu["页码自定义排序"], uiMainMenu, nStationNum++, false, false);
            // Page-tree entry for the same custom page-order action as the popup's first item.
            cm1.AddMenuItem(cmlPageTree, areaMenu["手动页排序"],
    "页码自定义排序", false, false);
            menu1.AddMenuItem(areaMenu["图纸页描述编号"], "PageNameNum", areaMenu["相同页描述的图纸进行编号"],
    Pagetoxy, 1, false, false);

            menu1.AddMenuItem(areaMenu["增加标图图纸页编号"], "AddStandardDrawingNum", areaMenu["增加标图图纸编号"],
   Pagetoxy, 2, false, false);

            //增加部分使用性能测试标签
            areaMenu.SetPrefix("测试功能");
            // Items in this group use fixed positions from 2 to 12, not a counter.
            uint TEST = menu1.AddPopupMenuItem(areaMenu["测试功能"], areaMenu["中断点端子转换(国内工程)"],
  "中断点端子转换", areaMenu["中断点端子转换"], uiMainMenu, nStationNum++, false, false);

            menu1.AddMenuItem(areaMenu["导出电缆接线表"], "OutputCables", areaMenu["导出电缆接线表"],
                TEST, 2, false, false);
            menu1.AddMenuItem(areaMenu["导出CAD图纸"], "ExportDwgToDiskAction", areaMenu["导出CAD图纸"],
              TEST, 3, false, false);
            menu1.AddMenuItem(areaMenu["修改竖排注释字号"], "修改竖排注释字号", areaMenu["修改竖排注释字号"],
                TEST, 4, false, false);
            menu1.AddMenuItem(areaMenu["修改连接定义点"], "ModifyConnectionDef", areaMenu["修改连接定义点"],
                TEST, 5, false, false);

            // The action name and the key here differ from the status-text key.
            menu1.AddMenuItem(areaMenu["修改导入CAD图形图层"], "CAD图层EPLAN100", areaMenu["修改导入CAD图形图层到EPLAN100"],
                TEST, 6, false, false);
            menu1.AddMenuItem(areaMenu["递增复制"], "Action_MultiCopy", areaMenu["递增复制"],
    TEST, 7, false, false);
            menu1.AddMenuItem(areaMenu["插件配置"], "Action_ChangeDeviceModule", areaMenu["插件配置"],
    TEST, 8, false, false);
            menu1.AddMenuItem(areaMenu["合并导出dxf图纸"], "Action_ExportDxf", areaMenu["合并导出dxf图纸"],
    TEST, 9, false, false);
            menu1.AddMenuItem(areaMenu["导出dxf设置"], "Action_ExportDxfSettings", areaMenu["导出dxf设置"],
    TEST, 10, false, false);
            menu1.AddMenuItem(areaMenu["导出IO清单"], "IOList", areaMenu["导出IO清单"],
TEST, 11, false, false);
            menu1.AddMenuItem(areaMenu["修改通道间距(注意取消考虑组合)"], "ModifyFunctionDistance", areaMenu["修改通道间距(注意取消考虑组合)"],
TEST, 12, false, false);

            // Clears the group prefix so the language-switch key is read without one.
            areaMenu.ClearPrefix();

            // Last top-level entry. It takes position 10 from the shared counter.
            menu1.AddMenuItem(areaMenu["切换语言"], "SwitchLanguage", areaMenu["切换语言"],
    uiMainMenu, nStationNum++, false, false);


            return true;
        }
        public bool OnExit()
        {
            // Persists the settings store when EPLAN unloads the add-in, so values changed during
            // the session are kept.
            NRYiTuSettings.Default.Save();
            return true;
        }



    }





}
