/*
 * A static helper that gives the runtime type of an object; NamedElement.ProxiedObjectType calls
 * it for a non-null element.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{

#region VSxxxxDesignUtilities Class

    /// <summary>
    /// Contains static methods for VSDesignerHost and related.
    /// </summary>

    internal static class VSxxxxDesignUtilities
    {
        #region Public Methods

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "object")]
        public static Type GetTrueRuntimeType([NotNull] object anyObject)
        {
            // A null argument is rejected here.
            ContractUtils.RequiresNotNull(anyObject, nameof(anyObject));
            ContractUtils.EnsuresNotNullResult<Type>();

            // The result is anyObject.GetType(), so for any non-null input it is never null, which
            // matches the ensured result.
            return anyObject.GetType();
        }

        #endregion
    }

#endregion

}
