// Stand-in for the EPLAN API services (Eplan.EplApi.HEServices): the selection, undo steps and
// device services, acting on the project that the host opened.
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.DataModel;

namespace Eplan.EplApi.HEServices
{
    /// <summary>Answers from the project file's selected and opened marks.</summary>
    public partial class SelectionSet
    {
        public SelectionSet() { }
        public Project GetCurrentProject(bool ask) => Project.Current;
        public StorableObject[] Selection => Project.Current == null ? new StorableObject[0] : Project.Current.selection.Where(o => o.IsValid).ToArray();
        public StorableObject[] SelectionRecursive =>
            Selection.SelectMany(o => o is Page p ? p.AllPlacements.Cast<StorableObject>() : o is Group g ? Flatten(g) : new[] { o }).Distinct().ToArray();
        static IEnumerable<StorableObject> Flatten(Group g) => new StorableObject[] { g }.Concat(g.SubPlacements.SelectMany(s => s is Group sg ? Flatten(sg) : new StorableObject[] { s }));
        public Page[] GetSelectedPages() => Selection.OfType<Page>().ToArray();
        public Page[] OpenedPages => Project.Current == null ? new Page[0] : Project.Current.AllPages.Where(p => p.Opened).ToArray();
    }

    /// <summary>An undo step is a scope: the stand-in keeps no history.</summary>
    public partial class UndoManager : IDisposable
    {
        public UndoManager() { }
        public UndoStep CreateUndoStep() => new UndoStep();
        public void Dispose() { }
    }

    public class UndoStep : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>Refreshes the device from the parts database: its article references whose part the
    /// database holds drop the values they hold of their own and show their part's data again.</summary>
    public partial class DeviceService
    {
        public void UpdateDevice(Function function) { foreach (var a in function.ArticleReferences.Where(a => a.Article != null)) a.Properties.Values.Clear(); }
    }
}

namespace Eplan.EplApi.DataModel
{
    public partial class Page
    {
        internal bool Opened;
    }
}
