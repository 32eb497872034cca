// Stand-in for the EPLAN API members that the overview-text, interruption-point and drawing-format
// actions (src/总览转换, src/绘图辅助, src/图纸格式修改) call: symbol references with their graphical connections,
// interruption points, property placements and their schemas, PLC finders, groups, symbols and the
// insertion of window macros, acting on the project held in memory.
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.MasterData;

namespace Eplan.EplApi.Base
{
    using System;

    /// <summary>A rectangle on the page given by two corners.</summary>
    public partial class RectangleD
    {
        public RectangleD(PointD lowerLeft, PointD upperRight)
        {
            LowerLeft = new PointD(Math.Min(lowerLeft.X, upperRight.X), Math.Min(lowerLeft.Y, upperRight.Y));
            UpperRight = new PointD(Math.Max(lowerLeft.X, upperRight.X), Math.Max(lowerLeft.Y, upperRight.Y));
        }
        public PointD LowerLeft { get; }
        public PointD UpperRight { get; }
        public double Width => UpperRight.X - LowerLeft.X;
        public double Height => UpperRight.Y - LowerLeft.Y;
    }
}

namespace Eplan.EplApi.DataModel
{
    /// <summary>A placed symbol. Its graphical connections are the page's GraphicalConnection
    /// elements that name it (StartRef/EndRef: ids) with the direction of its connection point.</summary>
    public partial class SymbolReference : Placement
    {
        public GraphicalConnection[] GraphicalConnections =>
            page == null ? new GraphicalConnection[0] : page.AllPlacements.OfType<GraphicalConnection>().Where(c => c.StartRef == XmlId || c.EndRef == XmlId).ToArray();

        public partial class GraphicalConnection : Placement
        {
            internal string StartRef { get; set; }
            internal string EndRef { get; set; }
            internal PinBase.Directions StartDirection { get; set; }
            internal PinBase.Directions EndDirection { get; set; }

            public SymbolReference StartSymbolRef => Find(StartRef);
            public SymbolReference EndSymbolRef => Find(EndRef);
            public ConnectionPoint StartConnectionPoint => new ConnectionPoint { Direction = StartDirection };
            public ConnectionPoint EndConnectionPoint => new ConnectionPoint { Direction = EndDirection };

            SymbolReference Find(string id) => page?.AllPlacements.OfType<SymbolReference>().FirstOrDefault(s => s.XmlId == id);
        }

        public partial class ConnectionPoint
        {
            public PinBase.Directions Direction { get; internal set; }
        }
    }

    public partial class PinBase
    {
        public enum Directions { Undefined = 0, Up = 1, Right = 2, Down = 3, Left = 4 }
    }

    /// <summary>An interruption point: a named symbol on a page.</summary>
    public partial class InterruptionPoint : FunctionBase
    {
        public void SwitchLocalPropertyPlacements(bool local) { UseLocalPropertyPlacements = local; }
    }

    public partial class FunctionBase
    {
        public bool UseLocalPropertyPlacements { get; set; }
    }

    public partial class InterruptionPointsFilter { }

    public partial class DMObjectsFinder
    {
        /// <summary>Every placed interruption point of the project (the filter holds no criteria; the
        /// project's page filter does not apply, as for the other finders).</summary>
        public InterruptionPoint[] GetInterruptionPoints(InterruptionPointsFilter filter) =>
            project.pages.Where(p => !p.Removed).SelectMany(p => p.AllPlacements.OfType<InterruptionPoint>()).ToArray();

        /// <summary>The PLC connection points (categories PLC and PLCTerminal); the scheme is not used.</summary>
        public Function[] GetPLCTerminalsWithFilterScheme(string scheme) =>
            project.AllFunctions.Where(f => f.Category == Function.Enums.Category.PLC || f.Category == Function.Enums.Category.PLCTerminal).ToArray();

        public PLC[] GetPLCs(FunctionsFilter filter) => Functions(filter).OfType<PLC>().ToArray();
    }

    /// <summary>Categories by the second name that src/ uses for them.</summary>
    public static partial class FunctionCategory
    {
        public const Function.Enums.Category Terminal = Function.Enums.Category.Terminal;
        public const Function.Enums.Category Terminals = Function.Enums.Category.Terminals;
        public const Function.Enums.Category DeviceComp = Function.Enums.Category.DeviceComp;
    }

    /// <summary>FUNC_TYPE values: a terminal's representation on an overview page (as FUNC_TYPE 3).</summary>
    public static partial class FuncTypeEnum
    {
        public const int Terminal = 3;
    }

    public static partial class ObjectPropertyDefs
    {
        public static readonly AnyPropertyId FUNC_PLCADDRESS = new AnyPropertyId(PropertyList.KeyOf("FUNC_PLCADDRESS"));
        public static readonly AnyPropertyId FUNC_PLCADDRESSCOMPLETE = new AnyPropertyId(PropertyList.KeyOf("FUNC_PLCADDRESSCOMPLETE"));
    }

    public partial struct AnyPropertyId
    {
        /// <summary>Shows another property, keeping the index.</summary>
        public void SetPropertyId(AnyPropertyId id) { Key = id.Key; }
    }

    public partial class PropertyList
    {
        public void set_Property(string name, PropertyValue value) => this[name] = value;
        public void set_CONNECTION_WIRENUMBER(int index, PropertyValue value) => Set(KeyOf("CONNECTION_WIRENUMBER"), index, value);
    }

    public partial class StorableObject
    {
        /// <summary>EPLAN locks the object for editing; the stand-in has nothing to lock.</summary>
        public void SmartLock() { }
    }

    public partial class Page
    {
        /// <summary>The placements that belong to no group, without the property texts (they go with their function).</summary>
        public Placement[] AllFirstLevelPlacements => AllPlacements.Where(p => p.Group == null && !(p is PropertyPlacement)).ToArray();
    }

    public partial class Function
    {
        /// <summary>The name of the selected property placement schema, in the file as PlacementSchema.</summary>
        internal string PlacementSchema { get; set; }
        public PropertyPlacementsSchemas PropertyPlacementsSchemas => new PropertyPlacementsSchemas(this);

        public void RemoveArticleReference(ArticleReference reference) => reference.Remove();
    }

    public partial class PropertyPlacementsSchemas
    {
        readonly Function function;
        internal PropertyPlacementsSchemas(Function f) { function = f; }
        public PropertyPlacementsSchema DefaultScheme => new PropertyPlacementsSchema { Name = "Default" };
        public PropertyPlacementsSchema Selected
        {
            get => function.PlacementSchema == null ? null : new PropertyPlacementsSchema { Name = function.PlacementSchema };
            set => function.PlacementSchema = value?.Name;
        }
    }

    public partial class PropertyPlacementsSchema
    {
        public string Name { get; internal set; }
    }

    public partial class Group
    {
        /// <summary>The lower-left corner of the members; setting it moves every member.</summary>
        public override PointD Location
        {
            get => GetBoundingBox()[0];
            set
            {
                var old = GetBoundingBox()[0];
                foreach (var s in SubPlacements)
                {
                    var l = s.Location;
                    s.Location = new PointD(l.X + value.X - old.X, l.Y + value.Y - old.Y);
                }
            }
        }

        /// <summary>Removing a group deletes its members with it.</summary>
        public override void Remove()
        {
            foreach (var s in SubPlacements) s.Remove();
            base.Remove();
        }

        /// <summary>Takes the placement out of the group; a group left empty goes.</summary>
        public void UnGroup(Placement member)
        {
            subPlacements.Remove(member);
            if (member.group == this) member.group = null;
            if (subPlacements.Count == 0) base.Remove();
        }
    }
}

namespace Eplan.EplApi.DataModel.Graphics
{
    public partial class PropertyPlacement
    {
        public enum RelationType { Undefined = 0 }
        public double RowSpacing { get; set; }
        public RelationType Relation { get; set; }

        public static class PropertyId
        {
            public static AnyPropertyId F20045 => 20045;
            public static AnyPropertyId VTXT20301 => 20301;
        }
    }
}

namespace Eplan.EplApi.DataModel.MasterData
{
    public partial class SymbolLibrary
    {
        internal readonly Project project;
        public SymbolLibrary(Project project, string name) { this.project = project; Name = name; }
        public string Name { get; }
    }

    /// <summary>A symbol of a library; by number, its name comes from the project file's Symbol
    /// element of that library with that Number property.</summary>
    public partial class Symbol
    {
        public Symbol(SymbolLibrary library, string name) { Library = library; Name = name; }
        public Symbol(SymbolLibrary library, int number)
            : this(library, library.project?.symbols.FirstOrDefault(s => s.Library == library.Name && s.Properties["Number"] == number)?.Name ?? number.ToString()) { }
        public SymbolLibrary Library { get; }
        public string Name { get; }
    }

    public partial class SymbolVariant
    {
        public SymbolVariant(Symbol symbol, int variant) { Initialize(symbol, variant); }
        public void Initialize(Symbol symbol, int variant)
        {
            SymbolLibraryName = symbol.Library.Name;
            SymbolName = symbol.Name;
            VariantNr = variant;
        }
    }

    public partial class WindowMacro
    {
        public static partial class Enums { public enum NumerationMode { None = 0 } }
    }
}

namespace Eplan.EplApi.HEServices
{
    /// <summary>Inserts a window macro's objects (of the representation type and variant) on a page.</summary>
    public partial class Insert
    {
        public enum MoveKind { Relative = 0, Absolute = 1, PointIsHandle = 2, SymbolBottomLeft = 3 }

        /// <summary>Inserts the variant of the macro's representation type; a macro without that
        /// variant fails.</summary>
        public StorableObject[] WindowMacro(string macro, WindowMacro.Enums.RepresentationType type, int variant, Page page, PointD point, MoveKind kind, WindowMacro.Enums.NumerationMode numeration, bool adjust)
        {
            var objects = ProjectFile.ReadMacro(macro, page.Project).Where(v => v.Item1 == type && v.Item2 == variant).Select(v => v.Item3).FirstOrDefault();
            if (objects == null) throw new System.ArgumentException("Macro " + macro + " has no variant " + variant + " of " + type);
            return Place(objects, page, point, kind);
        }

        /// <summary>Places the macro's objects: SymbolBottomLeft puts the lower-left corner of them on
        /// the point; any other kind moves them by the point.</summary>
        static StorableObject[] Place(StorableObject[] macroObjects, Page page, PointD point, MoveKind kind)
        {
            var objects = macroObjects.OfType<Placement>().ToList();
            double dx = point.X, dy = point.Y;
            if (kind == MoveKind.SymbolBottomLeft && objects.Count > 0)
            {
                dx -= objects.Min(o => o.GetBoundingBox()[0].X);
                dy -= objects.Min(o => o.GetBoundingBox()[0].Y);
            }
            var result = new List<StorableObject>();
            foreach (var p in objects)
            {
                p.Location = new PointD(p.Location.X + dx, p.Location.Y + dy);
                Adopt(p, page, result);
            }
            return result.ToArray();
        }

        static void Adopt(Placement p, Page page, List<StorableObject> result)
        {
            p.XmlId = null;
            page.Place(p);
            result.Add(p);
            if (p is Function f) foreach (var a in f.ArticleReferences) { a.project = page.Project; a.XmlId = null; }
            if (p is Group g) foreach (var s in g.SubPlacements) Adopt(s, page, result);
        }
    }
}
