/*
 * Read event arguments for a short leaf, holding a DAVtq<short> and an error code. The
 * parameterless constructor begins with a new DAVtq<short> and error code 0, so DAServerLeaf can
 * create it under its new() constraint and fill in Vtq and ErrorCode later.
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
    public class DAInt16LeafReadEventArgs : Generic.DALeafReadEventArgs<short>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DAInt16LeafReadEventArgs()
            : this(new Generic.DAVtq<short>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt16LeafReadEventArgs([NotNull] Generic.DAVtq<short> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Runs after base(vtq, errorCode), so the base constructor sees a null vtq before this
            // check does.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
