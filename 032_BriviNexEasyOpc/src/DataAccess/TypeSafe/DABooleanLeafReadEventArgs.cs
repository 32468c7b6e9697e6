/*
 * Read event arguments for a bool leaf: a DAVtq<bool> plus an error code. The parameterless
 * constructor, starting from a new DAVtq<bool> and error code 0, meets the new() constraint of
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
    public class DABooleanLeafReadEventArgs : Generic.DALeafReadEventArgs<bool>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DABooleanLeafReadEventArgs()
            : this(new Generic.DAVtq<bool>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanLeafReadEventArgs([NotNull] Generic.DAVtq<bool> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor has already received vtq by the time this check runs.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
