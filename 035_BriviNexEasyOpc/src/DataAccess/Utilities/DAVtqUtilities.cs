using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    #region Namespace-level documentation

    // ReSharper disable NotResolvedInText
    /// <summary>
    /// Contains general utility classes for the <see cref="Namespace">BriviNex.EasyOpc.DataAccess</see> namespace.
    /// </summary>
    /// <remarks>
    /// This namespace provides supporting classes with utility methods. For specific functionality, please
    /// refer to the documentation of the particular class.
    /// </remarks>
    /// <seealso cref="BriviNex.EasyOpc.OpcError">OpcError class</seealso>
    /// <seealso cref="BriviNex.EasyOpc.OpcException">OpcException class</seealso>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
    // ReSharper restore NotResolvedInText

    #endregion

    /// <summary>
    /// A static class that contains DA VTQ utility methods.
    /// </summary>
    [ComVisible(false)]
    public static class DAVtqUtilities
    {
        #region Public methods

        /// <summary>
        /// Checks whether the given <see cref="DAVtq"/> value is valid.
        /// </summary>
        /// <param name="vtq">The VTQ value to check.</param>
        /// <returns>
        /// <b>true</b> if the VTQ is valid, <b>false</b> otherwise.
        /// </returns>
        ///
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsValid<T>([NotNull] DAVtq vtq)
        {
            // Null is rejected here before any component is read. Members of a null record
            // therefore never need a separate check.
            ContractUtils.RequiresNotNull(vtq, "vtq");

            // All three conditions must hold. The value and the timestamp must be present, and the
            // quality's runtime type must be T. A record with only a value, or a quality of
            // another type, counts as not valid. The generic argument is used only for the "is"
            // test, so callers must supply it explicitly.
            return ((vtq.Value != null) && (vtq.Quality is T) && (vtq.Timestamp != null));
        }

        #endregion
    }
}
