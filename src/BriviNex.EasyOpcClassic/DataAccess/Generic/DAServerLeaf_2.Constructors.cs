// The constructors of DAServerLeaf<T, TLeafReadEventArgs, TLeafWriteEventArgs> (called by its own parameterless
// constructor, by DAServerLeaf<T>, by the type-safe leaves and by DAServerLeafConverter).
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
