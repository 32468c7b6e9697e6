// Written from the callers: 015's DAServerLeaf<T, TLeafReadEventArgs, TLeafWriteEventArgs> is a partial class whose
// constructors (called by its own parameterless constructor, by DAServerLeaf<T>, by the type-safe leaves and by
// DAServerLeafConverter) stand in no folder; the older 032 copy shows their shape.
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    public partial class DAServerLeaf<T, TLeafReadEventArgs, TLeafWriteEventArgs>
    {
        public DAServerLeaf([NotNull] string name)
            : this(name, DefaultAccessRights)
        {
        }

        /// <summary>
        /// A leaf of the given name and access rights, with the canonical data type of <typeparamref name="T"/>.
        /// </summary>
        public DAServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
            : base(Always.PassThroughNonNull(name, nameof(name)), DefaultCanonicalDataType,
                Always.PassThroughNonNull(accessRights, nameof(accessRights)))
        {
        }
    }
}
