/*
 * Read event arguments for a byte leaf, holding a DAVtq<byte> and an error code. The parameterless
 * constructor begins with a new DAVtq<byte> and error code 0, so DAServerLeaf can create it under
 * its new() constraint and fill in Vtq and ErrorCode later.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <exclude />
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    public class DAByteLeafReadEventArgs : Generic.DALeafReadEventArgs<byte>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DAByteLeafReadEventArgs()
            : this(new Generic.DAVtq<byte>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAByteLeafReadEventArgs([NotNull] Generic.DAVtq<byte> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Runs after base(vtq, errorCode), so the base constructor sees a null vtq before this
            // check does.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
