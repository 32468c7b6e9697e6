using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Represents a utility class with useful subroutines related to values with names.
    /// </para>
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class NamedValues
    {
        #region Public

        /// <summary>
        /// Retrieves <b>PropertyNamedValues</b> that inject names of field values of a given type.
        /// </summary>
        [NotNull]
        public static PropertyNamedValues GetPropertyNamedValues([NotNull] Type providingType)
        {
            // A null type fails here, before any dictionary lookup.
            ContractUtils.RequiresNotNull(providingType, "providingType");
            // Callers may rely on a non-null result and need no null check.
            ContractUtils.EnsuresNotNullResult<INamedValues>();

            lock (Serialize)
            {
                if (!PropertyNamedValuesDictionary.TryGetValue(providingType, out PropertyNamedValues result))
                {
                    result = new PropertyNamedValues(providingType);
                    PropertyNamedValuesDictionary.Add(providingType, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Retrieves <b>PropertyOrFieldNamedValues</b> that give names to the values of the static properties and fields
        /// of a given type (one instance per type is kept).
        /// </summary>
        [NotNull]
        public static PropertyOrFieldNamedValues GetPropertyOrFieldNamedValues([NotNull] Type providingType)
        {
            ContractUtils.RequiresNotNull(providingType, "providingType");

            lock (Serialize)
            {
                if (!PropertyOrFieldNamedValuesDictionary.TryGetValue(providingType, out PropertyOrFieldNamedValues result))
                {
                    result = new PropertyOrFieldNamedValues(null, providingType);
                    PropertyOrFieldNamedValuesDictionary.Add(providingType, result);
                }
                return result;
            }
        }

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // The per-type cache is created once in its initializer and never reassigned, so this
            // holds for the whole lifetime.
            System.Diagnostics.Contracts.Contract.Invariant(
                PropertyNamedValuesDictionary != null);
            System.Diagnostics.Contracts.Contract.Invariant(Serialize != null);
        }

        #endregion

        #region Internal Fields

        /// <summary>
        /// Holds one PropertyNamedValues per providing type, so each type's names are reflected at
        /// most once.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<Type, PropertyNamedValues> PropertyNamedValuesDictionary =
            new Dictionary<Type, PropertyNamedValues>();

        /// <summary>
        /// Holds one PropertyOrFieldNamedValues per providing type.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<Type, PropertyOrFieldNamedValues> PropertyOrFieldNamedValuesDictionary =
            new Dictionary<Type, PropertyOrFieldNamedValues>();

        /// <summary>
        /// Lock object for the static dictionary; it exists only to serialize access.
        /// </summary>
        [NotNull] private static readonly object Serialize = new object();

        #endregion
    }
}
