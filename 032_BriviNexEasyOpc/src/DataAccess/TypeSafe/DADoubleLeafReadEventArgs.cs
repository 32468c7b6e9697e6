/*
 * Read event arguments for a double leaf: a DAVtq<double> plus an error code. The parameterless
 * constructor starts from a new DAVtq<double> and error code 0, meeting the new() constraint of
 * DAServerLeaf, which creates the object first and sets Vtq and ErrorCode afterwards.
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
    public class DADoubleLeafReadEventArgs : Generic.DALeafReadEventArgs<double>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DADoubleLeafReadEventArgs()
            : this(new Generic.DAVtq<double>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADoubleLeafReadEventArgs([NotNull] Generic.DAVtq<double> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor has already received vtq by the time this check runs.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
