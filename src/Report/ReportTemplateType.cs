using System.Collections.Generic;
using System.Collections.Specialized;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;

namespace Eplan.EplAddin.Addin1.Report
{
    /// <summary>
    /// One report type of the project (e.g. 材料表) with its templates: the sub nodes of
    /// FormGeneratorGui.Templates.&lt;SettingPath&gt;. Generating it generates every template for a
    /// cabinet.
    /// </summary>
    class ReportTemplateType
    {
        private List<ReportTemplate> templates = new List<ReportTemplate>();
        private string DefaultFormName;

        public ReportTemplateType(ReportTypeStruct reportTypeStruct, Project prj)
        {
            ReportType = reportTypeStruct.reporttype;
            TypeDescription = reportTypeStruct.Description;
            string path = "FormGeneratorGui.Templates." + reportTypeStruct.SettingPath;
            ProjectSettingNode typeNode = new ProjectSettingNode(prj, path);
            // The form of the type serves the templates that name none.
            DefaultFormName = typeNode.GetStringSetting("FormName", 0);
            StringCollection names = new StringCollection();
            typeNode.GetListOfNodes(ref names, false);
            foreach (string name in names)
            {
                if (ReportType == DocumentTypeManager.DocumentType.TableOfContents)
                    templates.Add(new TableOfContentsTemplate(path + "." + name, prj));
                else if (ReportType == DocumentTypeManager.DocumentType.PartsList)
                    templates.Add(new PartsListTemplate(path + "." + name, prj));
                else
                    templates.Add(new DeviceConnectionDiagramTemplate(path + "." + name, prj, ReportType));
            }
        }

        public DocumentTypeManager.DocumentType ReportType { get; private set; }

        /// <summary>
        /// 报表起始页，由本屏柜删除的旧报表得到，只用于本屏柜；为空时用模板的起始页
        /// </summary>
        public string StartPage { get; set; }

        public string TypeDescription { get; private set; }

        /// <summary>
        /// 生成报表
        /// </summary>
        public void CreatReport(PanelStruct panel)
        {
            for (int i = 0; i < templates.Count; i++)
            {
                string templateStartPage = templates[i].StartPage;
                // The removed report's start page is where the first template begins again, for
                // this cabinet only: the template keeps its own start page for the next one.
                if (i == 0 && !string.IsNullOrEmpty(StartPage))
                    templates[i].StartPage = StartPage;
                templates[i].CreatReport(panel, DefaultFormName);
                templates[i].StartPage = templateStartPage;
            }
            StartPage = null;
        }
    }
}
