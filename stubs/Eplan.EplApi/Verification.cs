// Stand-in for the EPLAN API check framework (Eplan.EplApi.EServices: Verification,
// FunctionVerification, IVerification, IMessage) and for the data-model members the add-in's
// checks read. A check run (EplanHost "check") calls OnStartInspection, Execute for each object the
// check's category filter admits, then OnEndInspection; DoErrorMessage records a message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.DataModel;

namespace Eplan.EplApi.EServices
{
    public partial interface IMessage
    {
        enum Region { Externals, Other, Unknown, NoPredefinition }
        enum Classification { Error, Warning, MessageClassWarning }
    }

    public partial interface IVerification { }

    public abstract partial class Verification
    {
        /// <summary>The project under inspection (the opened one when no check run set it).</summary>
        public Project Project { get => project ?? DataModel.Project.Current; internal set => project = value; }
        Project project;


        public abstract void Execute(StorableObject oObject1);
        public abstract void OnRegister(ref string strName, ref int iOrdinal);
        public abstract void OnRegister(ref string strCreator, ref IMessage.Region eRegion, ref int iMessageId, ref IMessage.Classification eClassification, ref int iOrdinal);
        public abstract void OnStartInspection(bool bOnline);
        public abstract void OnEndInspection();
        public abstract string GetMessageText();
        public abstract void DoHelp();

        public void DoErrorMessage(StorableObject oObject)
        {
            PrjMessagesCollection.Record(oObject);
        }
    }

    public abstract partial class FunctionVerification : Verification
    {
        public abstract void AddCategoryFilter(ref Function.Enums.Category eCategory);

        /// <summary>Every function of the project with the same device name (the name before ':'), itself included.</summary>
        public void GetAllFunctionsWithSameName(Function oFunction, ref ArrayList list)
        {
            list.AddRange(oFunction.Project.AllFunctions.Where(f => f.TemplateOf == null && f.DeviceName == oFunction.DeviceName).ToList());
        }
    }
}

namespace Eplan.EplApi.HEServices { public partial class Button { } }

namespace Eplan.EplApi.ApplicationFramework.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public partial class TagAttribute : Attribute
    {
        public TagAttribute(string tag) { }
    }
}

namespace Eplan.EplApi.DataModel
{
    /// <summary>A connection definition point: a function that defines the properties of the
    /// connection named by ConnectionId (the connection's id in the project file).</summary>
    public partial class ConnectionDefinitionPoint : Function
    {
        internal string ConnectionId { get; set; }
    }

    public partial class Connection
    {
        /// <summary>Id of the shield function that encloses this connection, if any.</summary>
        internal string ShieldId { get; set; }

        public ConnectionDefinitionPoint[] ConnectionDefPoints =>
            project.AllFunctions.OfType<ConnectionDefinitionPoint>().Where(d => d.ConnectionId != null && d.ConnectionId == XmlId).ToArray();
        /// <summary>The parts of a connection are those of its definition points.</summary>
        public ArticleReference[] ArticleReferences => ConnectionDefPoints.SelectMany(d => d.ArticleReferences).ToArray();
        public Function[] Shieldings => project.AllFunctions.Where(f => ShieldId != null && f.XmlId == ShieldId).ToArray();
    }

    public partial class StorableObject
    {
        /// <summary>For a function: the other functions of the same name. For an article reference:
        /// the functions of its device (PlaceDevice.cs).</summary>
        public StorableObject[] CrossReferencedObjectsAll =>
            this is Function f ? project.AllFunctions.Where(o => o != f && o.Name == f.Name).ToArray()
            : this is ArticleReference a ? a.DeviceFunctions : new StorableObject[0];
    }

    public partial class Function
    {
        /// <summary>Id of the function whose template this function is (templates are not placed).</summary>
        internal string TemplateOf { get; set; }

        public Article[] Articles => ArticleReferences.Select(a => a.Article).Where(a => a != null).ToArray();
        public Function[] FunctionTemplates => project.AllFunctions.Where(t => t.TemplateOf != null && t.TemplateOf == XmlId).ToArray();
        public Graphics.PropertyPlacement[] PropertyPlacements =>
            project.AllPages.SelectMany(p => p.AllPlacements).OfType<Graphics.PropertyPlacement>().Where(p => p.Owner == XmlId).ToArray();
    }

    /// <summary>The project's copy of a part: the parts database entry of the reference's part number.</summary>
    public partial class Article : StorableObject
    {
        public Article() { Properties = new ArticlePropertyList { Parent = this }; }
        public ArticlePropertyList Properties { get; }
    }

    public partial class ArticleReference
    {
        public Article Article
        {
            get
            {
                var a = new Article();
                a.Create(project, PartNr, VariantNr);
                return a.LoadFromMasterdata() ? a : null;
            }
        }
    }

    public partial struct AnyPropertyId
    {
        internal AnyPropertyId(string key, short index) { Key = key; this.index = index; }
        public short Index { get => index; set => index = value; }
        public static AnyPropertyId FUNC_ARTICLEPLACEMENT => new AnyPropertyId("FUNC_ARTICLEPLACEMENT");
    }

    public partial class PropertyList
    {
        public PropertyValue EPLAN_Function_UserSupplementaryField29 { get => N("EPLAN.Function.UserSupplementaryField29"); set => N(value, "EPLAN.Function.UserSupplementaryField29"); }
        public PropertyValue EPLAN_Function_UserSupplementaryField30 { get => N("EPLAN.Function.UserSupplementaryField30"); set => N(value, "EPLAN.Function.UserSupplementaryField30"); }
    }
}

namespace Eplan.EplApi.DataModel.Graphics
{
    /// <summary>A displayed property of a function (Owner: the function's id) on a page.</summary>
    public partial class PropertyPlacement : TextBase
    {
        internal string Owner { get; set; }
        /// <summary>The property's id or name, and its index.</summary>
        internal string Property { get; set; }
        internal int PropertyIndex { get; set; }
        public AnyPropertyId DisplayedProperty { get => new AnyPropertyId(PropertyList.KeyOf(Property ?? ""), (short)PropertyIndex); set { Property = value.Key; PropertyIndex = value.Index; } }
    }
}

namespace Eplan.EplApi.DataModel.EObjects
{
    public partial class Terminal
    {
        public bool IsMainTerminal => IsMainFunction;
    }
    public partial class TerminalStrip : Function { }
    public partial class PLC : Function { }
}

namespace Eplan.EplApi.Base
{
    public partial class Settings
    {
        public string GetStringSetting(string name) => GetStringSetting(name, 0);
    }
}

namespace Eplan.EplApi.HEServices
{
    public partial class ConnectionService
    {
        /// <summary>Adds to the list every connection of the potential of this connection: those
        /// that share a pin with it, also through the pins of terminals.</summary>
        public void TrackPotential(Connection connection, List<Connection> connections)
        {
            var todo = new Queue<Connection>();
            todo.Enqueue(connection);
            while (todo.Count > 0)
            {
                var c = todo.Dequeue();
                if (connections.Contains(c)) continue;
                connections.Add(c);
                foreach (var pin in new[] { c.StartPin, c.EndPin }.Where(p => p != null))
                {
                    var pins = pin.ParentFunction is DataModel.EObjects.Terminal ? pin.ParentFunction.Pins : new[] { pin };
                    foreach (var next in pins.SelectMany(p => p.Connections)) todo.Enqueue(next);
                }
            }
        }
    }
}
