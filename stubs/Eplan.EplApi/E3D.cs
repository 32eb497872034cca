// Stand-in for the EPLAN API 3D layout space (Eplan.EplApi.DataModel.E3D): placements in a tree
// under an installation space, each with its transformation relative to its parent. A 3D
// placement belongs to the project whose file holds it.
// File form: <InstallationSpace id=".."/>, <Placement3D id=".." ParentId=".." Matrix="16 numbers"/>.
using System.Globalization;
using System.Linq;
using System.Windows.Media.Media3D;

namespace Eplan.EplApi.DataModel.E3D
{
    public partial class Placement3D : StorableObject
    {
        Placement3D parent;
        string parentId;
        Matrix3D relative = Matrix3D.Identity;

        public Placement3D Parent
        {
            get => parent ?? (parentId == null ? null : parent = project.placements3D.First(p => p.XmlId == parentId));
            set { parent = value; parentId = value?.XmlId; }
        }

        /// <summary>The placement's transformation in the world: its own after its parents'.</summary>
        public Matrix3D AbsoluteTransformation
        {
            get => Parent == null ? relative : Matrix3D.Multiply(relative, Parent.AbsoluteTransformation);
            set
            {
                Matrix3D inverse = Parent == null ? Matrix3D.Identity : Parent.AbsoluteTransformation;
                inverse.Invert();
                relative = Matrix3D.Multiply(value, inverse);
            }
        }

        /// <summary>The outermost parent below the installation space (itself at the top).</summary>
        public Placement3D TopLevelParent => Parent == null || Parent.Parent == null ? this : Parent.TopLevelParent;

        public InstallationSpace InstallationSpace => Parent == null ? this as InstallationSpace : Parent.InstallationSpace;

        internal string ParentId { get => Parent?.XmlId; set => parentId = value; }

        internal string Matrix
        {
            get => string.Join(" ", relative.Values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
            set => relative = Matrix3D.FromValues(value.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
        }
    }

    public partial class InstallationSpace : Placement3D { }
}

namespace Eplan.EplApi.DataModel
{
    public partial class Project
    {
        internal readonly System.Collections.Generic.List<E3D.Placement3D> placements3D = new System.Collections.Generic.List<E3D.Placement3D>();
    }
}
