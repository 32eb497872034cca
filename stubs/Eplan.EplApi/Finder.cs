// Stand-in for the EPLAN API finders (Eplan.EplApi.DataModel.DMObjectsFinder, FunctionsFilter):
// they filter the project's functions by category, property values and name.
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.DataModel.EObjects;

namespace Eplan.EplApi.DataModel
{
    public partial class FunctionsFilter
    {
        internal PropertyList FilteredProperties;
        internal bool HasCategory;
        Function.Enums.Category category;

        public Function.Enums.Category Category { get => category; set { category = value; HasCategory = true; } }
        public string Name { get; set; }
        public bool ExactNameMatching { get; set; }
        public void SetFilteredPropertyList(PropertyList list) => FilteredProperties = list;

        public void ResetFilter() { HasCategory = false; Name = null; FilteredProperties = null; }

        internal bool Admits(Function f) => (!HasCategory || f.Category == category) && AdmitsIgnoringCategory(f);

        internal bool AdmitsIgnoringCategory(Function f)
        {
            if (!string.IsNullOrEmpty(Name) && !(ExactNameMatching ? f.Name == Name : f.Name.Contains(Name))) return false;
            return FilteredProperties == null || FilteredProperties.IsSubsetOf(f.Properties);
        }
    }

    public partial class DMObjectsFinder
    {
        readonly Project project;
        public DMObjectsFinder(Project project) { this.project = project; }

        IEnumerable<Function> Functions(FunctionsFilter filter) => project.AllFunctions.Where(f => f.TemplateOf == null && (filter == null || filter.Admits(f)));

        public Function[] GetFunctions(FunctionsFilter filter) => Functions(filter).ToArray();
        public Function[] GetFunctions(FunctionsFilter filter, bool includeUnplaced) => Functions(filter).Where(f => includeUnplaced || f.Page != null).ToArray();
        /// <summary>Terminals by the filter's name and properties; the filter's category (Terminal,
        /// TerminalsCategory, ...) only says "terminals", which the method does already.</summary>
        public Terminal[] GetTerminals(FunctionsFilter filter) => project.AllFunctions.OfType<Terminal>().Where(f => filter == null || filter.AdmitsIgnoringCategory(f)).ToArray();
    }
}
