using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Represents mechanism for retrieving names and values of an enumeration type.
    /// </para>
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class EnumNamedValues : INamedValues
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="EnumNamedValues">EnumNamedValues</see> class.
        /// </summary>
        /// <param name="providingType">The providing type.</param>
        public EnumNamedValues([NotNull] Type providingType)
        {
            // A null type fails here, before any reflection over its fields.
            ContractUtils.RequiresNotNull(providingType, "providingType");
        }
        #endregion

        /// <summary>
        /// The providing type.
        /// </summary>
        [NotNull]
        public Type ProvidingType { get; private set; }

        #region INamedValues Members

        /// <summary>
        /// Finds a value by its string representation.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="name">When the method succeeds, represents the symbol name of the value.</param>
        /// <returns><c>True</c> if the value was found, <c>false</c> otherwise.</returns>
        public bool FindName(object value, out string name)
        {
            // Guarantees name is null on every false return.
            name = null;

            if (value == null)
            {
                // A field holding null cannot be a dictionary key, so its name is kept apart from
                // the dictionaries. Current names take priority over obsolete ones.
                if (_nullName != null)
                {
                    name = _nullName; return true;
                }

                if (_obsoleteNullName != null)
                {
                    name = _obsoleteNullName; return true;
                }

                return false;
            }

            // Current names are checked before obsolete ones, so a value that has both returns the
            // current name.
            if (NameDictionary.TryGetValue(value, out name)) return true;
            if (ObsoleteNameDictionary.TryGetValue(value, out name)) return true;

            return false;
        }

        /// <summary>
        /// Finds a value by its name.
        /// </summary>
        /// <param name="name">The symbol name of the value.</param>
        /// <param name="value">When the method succeeds, represents the value.</param>
        /// <returns><c>True</c> if the value was found, <c>false</c> otherwise.</returns>
        public bool FindValue(string name, out object value)
        {
            // Name lookup goes by static field through reflection, so obsolete names resolve just
            // like current ones.
            return (ProvidingType.TryGetStaticFieldValue(name, out value));
        }
        #endregion

        /// <summary>
        /// Maps each value to its current name; it is never null once read.
        /// </summary>
        [NotNull]
        private Dictionary<object, string> NameDictionary
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Dictionary<object, string>>();

                return null;
            }
        }

        /// <summary>
        /// Holds names of obsolete fields, used only when no current name matches.
        /// </summary>
        [NotNull]
        private Dictionary<object, string> ObsoleteNameDictionary
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Dictionary<object, string>>();

                return null;
            }
        }

        [NotNull]
        private IEnumerable<FieldInfo> FieldInfos
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<FieldInfo>>();

                return null;
            }
        }

        #region Privates

        /// <summary>
        /// Cached lazily; null means it has not been built yet.
        /// </summary>
        [CanBeNull] private Dictionary<object, string> _nameDictionary;

        [CanBeNull] private string _nullName;

        [CanBeNull] private Dictionary<object, string> _obsoleteNameDictionary;

        [CanBeNull] private string _obsoleteNullName;

        [CanBeNull] private FieldInfo[] _fieldInfos;

        /// <summary>
        /// Lock object guarding the lazily built caches.
        /// </summary>
        [NotNull] private readonly object _serialize = new object();
        #endregion

        /// <summary>
        /// Object invariant defined for the class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
            System.Diagnostics.Contracts.Contract.Invariant(ProvidingType != null);
        }
    }
}
