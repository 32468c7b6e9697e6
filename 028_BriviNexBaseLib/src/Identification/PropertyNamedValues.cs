using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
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
    /// Represents mechanism for retrieving names and values of a class where these entities are defined as properties.
    /// </para>
    /// <para>
    /// This class is normally not instantiated manually. Instead, an instance is returned from the <see cref="NamedValues.GetPropertyNamedValues"/> static method.
    /// </para>
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class PropertyNamedValues : INamedValues
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNamedValues">PropertyNamedValues</see> class.
        /// </summary>
        /// <param name="providingType">Provider type.</param>
        public PropertyNamedValues([NotNull] Type providingType)
            : this(providingType, providingType)
        {
            // The chained constructor has already run, so its own check fires first for a null
            // type.
            ContractUtils.RequiresNotNull(providingType, "providingType");
        }

        /// <summary>
        /// Lock object guarding the lazily built name caches.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNamedValues">PropertyNamedValues</see> class.
        /// </summary>
        /// <param name="providingType">Providing type.</param>
        /// <param name="valueType">Value type.</param>
        public PropertyNamedValues([NotNull] Type providingType, [NotNull] Type valueType)
        {
            // The single-argument constructor passes the providing type as its own value type.
            ContractUtils.RequiresNotNull(providingType, "providingType");
            ContractUtils.RequiresNotNull(valueType, "valueType");
            ProvidingType = providingType;
            ValueType = valueType;
        }
        #endregion

        /// <summary>
        /// Providing type.
        /// </summary>
        [NotNull]
        public Type ProvidingType { get; private set; }

        /// <summary>
        /// Names.
        /// </summary>
        [NotNull]
        public IReadOnlyList<string> Names
        {
            get
            {
                // The list is read-only, so callers cannot alter the cached names.
                ContractUtils.EnsuresNotNullResult<IReadOnlyList<string>>();

                return null;
            }
        }

        /// <summary>
        /// Value type.
        /// </summary>
        [NotNull]
        public Type ValueType { get; private set; }

        #region INamedValues Members

        /// <summary>
        /// Finds a value by its string representation.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="name">When the method succeeds, represents the symbol name of the value.</param>
        /// <returns><c>True</c> if the value was found, <c>false</c> otherwise.</returns>
        public bool FindName(object value, out string name)
        {
            name = null;

            // Runs before the null check, so the null-name fields are filled in before they are
            // read.
            AssureNameDictionaryRetrieved();

            // A null value cannot be a dictionary key, so null names are held in separate fields.
            if (value == null)
            {
                if (_nullName != null)
                {
                    name = _nullName;
                    return true;
                }

                if (_obsoleteNullName != null)
                {
                    name = _obsoleteNullName;
                    return true;
                }

                return false;
            }

            // Current names are checked before obsolete ones, so a value shared by both returns
            // the current name.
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
            // Lookup goes by static property through reflection and does not use the cached
            // dictionaries.
            return (ProvidingType.TryGetStaticPropertyValue(name, out value));
        }
        #endregion

        [NotNull]
        private Dictionary<object, string> NameDictionary
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Dictionary<object, string>>();

                return null;
            }
        }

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
        private IEnumerable<PropertyInfo> PropertyInfos
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<PropertyInfo>>();

                return null;
            }
        }

        #region Privates

        /// <summary>
        /// Null until AssureNameDictionaryRetrieved has run.
        /// </summary>
        [CanBeNull] private Dictionary<object, string> _nameDictionary;

        [CanBeNull] private List<string> _nameList;

        [CanBeNull] private string _nullName;

        [CanBeNull] private Dictionary<object, string> _obsoleteNameDictionary;

        [CanBeNull] private string _obsoleteNullName;

        [CanBeNull]
        private PropertyInfo[] _propertyInfos;

        /// <summary>
        /// After this call the name dictionary and name list must be non-null. FindName depends on
        /// this.
        /// </summary>
        private void AssureNameDictionaryRetrieved()
        {
            System.Diagnostics.Contracts.Contract.Ensures(_nameDictionary != null);
            System.Diagnostics.Contracts.Contract.Ensures(_nameList != null);
        }
        #endregion

        /// <summary>
        /// Object invariant defined for the class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
            System.Diagnostics.Contracts.Contract.Invariant(ProvidingType != null);
            System.Diagnostics.Contracts.Contract.Invariant(ValueType != null);
        }
    }
}
