// Stand-in for the EPLAN API members that the terminal-strip arrangement (src/端子排列_*), with the
// device-tag correction it runs, calls: terminal strips and their terminals, page filters,
// property placements, symbols, articles, interruption points and the name service.
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;

namespace Eplan.EplApi.DataModel.EObjects
{
    public partial class TerminalStrip : Function
    {
        /// <summary>The terminals of the strip: functions named "strip name:number".</summary>
        public Terminal[] Terminals => project == null ? new Terminal[0] : project.AllFunctions.OfType<Terminal>().Where(t => t.DeviceName == Name).ToArray();
    }

    public partial class Terminal
    {
        public TerminalStrip TerminalStrip => project?.AllFunctions.OfType<TerminalStrip>().FirstOrDefault(s => s.Name == DeviceName);
    }
}

namespace Eplan.EplApi.DataModel
{
    public partial class InterruptionPoint : FunctionBase
    {
        public void Create(Page page, SymbolVariant variant) { SymbolVariant = variant; page.Place(this); }
    }

    public partial class DMObjectsFinder
    {
        /// <summary>Terminal strips by the filter's name and properties; the kind is the method's, so the
        /// filter's category (a group such as EndingStripPlacementCategory) is not compared.</summary>
        public TerminalStrip[] GetTerminalStrips(FunctionsFilter filter) => project.AllFunctions.OfType<TerminalStrip>().Where(f => filter == null || filter.AdmitsIgnoringCategory(f)).ToArray();
        public InterruptionPoint[] GetInterruptionPointsWithFilterScheme(string scheme) => GetInterruptionPoints(null);
    }

    public partial class Function
    {
        /// <summary>Keeps of the function's placements of its properties only these.</summary>
        public void ReorderPropertyPlacements(List<PropertyPlacement> placements)
        {
            foreach (var p in PropertyPlacements.Except(placements)) p.Remove();
            UseLocalPropertyPlacements = true;
        }
        /// <summary>Places the symbol; the function takes the properties that the symbol's master data
        /// (the project file's Symbol element) gives.</summary>
        public void Create(Page page, SymbolVariant variant)
        {
            SymbolVariant = variant;
            page.Place(this);
            var symbol = project.symbols.FirstOrDefault(s => s.Library == variant.SymbolLibraryName && s.Name == variant.SymbolName);
            if (symbol != null) Properties.CopyFrom(symbol.Properties.Values);
        }
    }

    /// <summary>Filters the project's pages by page type and page properties.</summary>
    public partial class PagesFilter
    {
        internal bool HasType;
        DocumentTypeManager.DocumentType type;
        internal PropertyList FilteredProperties;
        public DocumentTypeManager.DocumentType DocumentType { get => type; set { type = value; HasType = true; } }
        public void SetFilteredPropertyList(PagePropertyList list) => FilteredProperties = list;
        internal bool Admits(Page p) => (!HasType || p.PageType == type)
            && (FilteredProperties == null || FilteredProperties.IsSubsetOf(p.Properties));
    }

    /// <summary>Ids that src/ reads under these names: the same values as the named properties.</summary>
    public static partial class ObjectPropertyId
    {
        public static readonly AnyPropertyId FUNCTION_CUSTOM_SUPPLEMENTARYFIELD03 = new AnyPropertyId(PropertyList.KeyOf("FUNC_CUSTOM_SUPPLEMENTARYFIELD03"));
        public static readonly AnyPropertyId FUNCTION_TERMINAL_NUMBER = (AnyPropertyId)20030;
        public static readonly AnyPropertyId FUNCTION_NAME = new AnyPropertyId(PropertyList.KeyOf("FUNC_FULLNAME"));
    }

    public static partial class ObjectPropertyDefs
    {
        /// <summary>The supplementary field 20901, whose indices 21 and 20 the unplaced strips also write.</summary>
        public static readonly AnyPropertyId FUNC_CUSTOMER_COLUMN21 = (AnyPropertyId)20901;
        public static readonly AnyPropertyId FUNC_TERMINALLABELING = new AnyPropertyId(PropertyList.KeyOf("FUNC_TERMINALLABELING"));
        public static readonly AnyPropertyId TerminalStripName = new AnyPropertyId(PropertyList.KeyOf("FUNC_FULLNAME"));
    }

    public partial class PropertyList
    {
        public void set_FUNC_CUSTOM_SUPPLEMENTARYFIELD01(int index, PropertyValue value) => Set(KeyOf("FUNC_CUSTOM_SUPPLEMENTARYFIELD01"), index, value);
        public void set_FUNC_CUSTOM_SUPPLEMENTARYFIELD02(int index, PropertyValue value) => Set(KeyOf("FUNC_CUSTOM_SUPPLEMENTARYFIELD02"), index, value);
    }

    /// <summary>An article of the project, loaded from the parts database.</summary>
    public partial class Article : StorableObject
    {
        public string PartNr { get; private set; } = "";
        public string VariantNr { get; private set; } = "1";
        public void Create(Project project, string partNr, string variantNr) { PartNr = partNr; VariantNr = variantNr; this.project = project; }
        public bool LoadFromMasterdata()
        {
            var part = project?.parts.FirstOrDefault(p => p.PartNr == PartNr);
            if (part != null) Properties.CopyFrom(part.Properties.Values);
            return part != null;
        }
    }
}

namespace Eplan.EplApi.DataModel.Graphics
{
    /// <summary>A text that shows one property of its function.</summary>
    public partial class ContextPropertyPlacement : PropertyPlacement
    {
        public static partial class Enums { public enum BasePoint { LowerLeft = 0, LowerRight = 1, UpperLeft = 2, BottomCenter = 4, PointC = 5, PointE = 6, PointF = 7, RelativeToCenter = 8, TopLeft = 9, LowerCenter = 10, UpperCenter = 11, Center = 12, FunctionVisiblePosition = 13, leftTop = 14 } }
        public Enums.BasePoint BasePoint { get; set; }
        public void Create(Function function, AnyPropertyId property)
        {
            function.Page?.Place(this);
            Owner = function.XmlId; DisplayedProperty = property;
        }
    }
}

namespace Eplan.EplApi.HEServices
{
    using Eplan.EplApi.DataModel;
    /// <summary>EPLAN recomputes visible names from the name parts; the stand-in's names are already
    /// whole, so it leaves them.</summary>
    public partial class NameService
    {
        public NameService() { }
        public NameService(Page page) { }
        public void AdjustVisibleName(Page page, FunctionBase function) { }
    }
}
