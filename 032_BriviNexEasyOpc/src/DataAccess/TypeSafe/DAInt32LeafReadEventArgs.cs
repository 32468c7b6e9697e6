/*
 * Read event arguments for an int leaf: a DAVtq<int> plus an error code. The parameterless
 * constructor, from a new DAVtq<int> and error code 0, satisfies the new() constraint under which
 * DAServerLeaf builds the object and then assigns Vtq and ErrorCode.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <exclude />
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    public class DAInt32LeafReadEventArgs : Generic.DALeafReadEventArgs<int>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DAInt32LeafReadEventArgs()
            : this(new Generic.DAVtq<int>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt32LeafReadEventArgs([NotNull] Generic.DAVtq<int> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor has already been handed vtq when this check runs.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
