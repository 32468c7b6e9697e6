/*
 * Read event arguments for a float leaf: a DAVtq<float> plus an error code. The parameterless
 * constructor starts from a new DAVtq<float> and error code 0, meeting the new() constraint of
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
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    public class DASingleLeafReadEventArgs : Generic.DALeafReadEventArgs<float>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DASingleLeafReadEventArgs()
            : this(new Generic.DAVtq<float>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DASingleLeafReadEventArgs([NotNull] Generic.DAVtq<float> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor has already received vtq by the time this check runs.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
