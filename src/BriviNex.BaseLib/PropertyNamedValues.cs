using BriviNex.BaseLib.Identification;
namespace BriviNex.BaseLib
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Extensions.Internal;

    #endregion

    /// <summary>
    /// Provides named values from a class type.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class provides named values of public, static property defined in the provided class type.
    /// </para>
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed partial class PropertyNamedValues : INamedValues
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the
        ///   <see cref="PropertyNamedValues"/>
        ///   class.
        /// </summary>
        /// <param name="providingType">Type of the provider.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="providingType"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public PropertyNamedValues([NotNull] Type providingType)
        {
            // The null check comes before the guard flag is raised, so a rejected argument leaves
            // the instance untouched and no invariant check runs.
            if (providingType == null)
                throw new ArgumentNullException(nameof(providingType));
            bool inInvariantMethodOriginal = _inInvariantMethod;
            // The guard flag is raised during setup so the ProvidingType setter skips its
            // assertion and no invariant check fires on a half-built instance.
            _inInvariantMethod = true;
            // The lock object is created first so every lazy getter always has a non-null object
            // to lock on.
            _serialize = new object();
            ProvidingType = providingType;
            _inInvariantMethod = inInvariantMethodOriginal;
            // Runs only after the flag is restored, when both _serialize and _providingType are
            // set.
            CheckInvariant();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns the type of the class that provides the named values.
        /// </summary>
        /// <value>
        /// A type that provides the named values in this instance.
        /// </value>
        [NotNull]
        public Type ProvidingType
        {
            get
            {
                Type result = _providingType;
                // Assertions are skipped while the guard flag is raised, which lets construction
                // and invariant checks read the field before it is known to be set.
                if (!_inInvariantMethod)
                {
                    Contract.Assert(result != null, "ProvidingType != null");
                }
                return result;
            }

            private set
            {
                if (!_inInvariantMethod)
                {
                    Contract.Assert(value != null, "ProvidingType != null");
                }
                _providingType = value;
                if (!_inInvariantMethod)
                {
                    
                }
            }
        }

        [NotNull]
        public IReadOnlyList<string> Names
        {
            get
            {
                // Each call returns a new read-only snapshot, so callers cannot change the cached
                // dictionary. The name mapped to a null value is kept in _nullName, not in the
                // dictionary, so it does not appear in this list.
                IReadOnlyList<string> result = NameDictionary.Values.ToList().AsReadOnly();
                Contract.Assert(result != null);
                return result;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Attempts to find the value corresponding to the specified name. If successful, it returns <see langword="true" />
        /// and the value. Otherwise, <see langword="false" /> is returned.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// <see langword="true" /> if the operation was successful; otherwise <see langword="false" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="name"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public bool FindValue([NotNull] string name, out object value)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            bool result;
            bool inInvariantMethodOriginal = _inInvariantMethod;
            _inInvariantMethod = true;
            // The lookup reads the type directly on every call and does not use the cached
            // dictionaries or property list.
            result = ProvidingType.AttemptGetPropertyValue(null, name, out value);
            // The flag is restored to its saved value, not cleared, so a nested call leaves the
            // outer section still guarded.
            _inInvariantMethod = inInvariantMethodOriginal;
            CheckInvariant();
            return result;
        }

        /// <summary>
        /// Attempts to find the name of the specified value. Current names are preferred over obsolete ones.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="name">The name, or <see langword="null" /> if not found.</param>
        /// <returns>
        /// <see langword="true" /> if the name was found; otherwise <see langword="false" />.
        /// </returns>
        public bool FindName([CanBeNull] object value, [CanBeNull] out string name)
        {
            // Reading the dictionaries first fills in the null names as well.
            Dictionary<object, string> nameDictionary = NameDictionary;
            Dictionary<object, string> obsoleteNameDictionary = ObsoleteNameDictionary;
            if (value == null)
            {
                name = _nullName ?? _obsoleteNullName;
                return name != null;
            }
            return nameDictionary.TryGetValue(value, out name) || obsoleteNameDictionary.TryGetValue(value, out name);
        }

        /// <summary>
        /// Gets the current (not obsolete) names, including the name of a <see langword="null" /> value if there is one.
        /// </summary>
        [NotNull]
        public IEnumerable<string> GetNames()
        {
            Dictionary<object, string> nameDictionary = NameDictionary;
            return (_nullName == null) ? nameDictionary.Values.ToList() : nameDictionary.Values.Concat(new[] { _nullName }).ToList();
        }

        /// <summary>
        /// Gets the values that have a current (not obsolete) name, including <see langword="null" /> if it has one.
        /// </summary>
        [NotNull]
        public IEnumerable<object> GetValues()
        {
            Dictionary<object, string> nameDictionary = NameDictionary;
            return (_nullName == null) ? nameDictionary.Keys.ToList() : nameDictionary.Keys.Concat(new object[] { null }).ToList();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the value to name dictionary from the public static propertys, taking either only the obsolete ones
        /// or only the current ones. The name of a <see langword="null" /> value cannot be a dictionary key and is
        /// returned apart.
        /// </summary>
        private static void RetrieveNames([NotNull] IEnumerable<PropertyInfo> propertyInfos, bool obsolete,
            [NotNull] out Dictionary<object, string> nameDictionary, [CanBeNull] out string nullName)
        {
            nameDictionary = new Dictionary<object, string>();
            nullName = null;
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // Indexers and write-only properties have no single value to name.
                if ((propertyInfo.GetIndexParameters().Length != 0) || (propertyInfo.GetMethod == null))
                    continue;
                if ((propertyInfo.GetCustomAttribute<ObsoleteAttribute>(false) != null) != obsolete)
                    continue;
                object value = propertyInfo.GetValue(null, null);
                if (value == null)
                    nullName = propertyInfo.Name;
                // The first name of a value is kept when several names share it.
                else if (!nameDictionary.ContainsKey(value))
                    nameDictionary.Add(value, propertyInfo.Name);
            }
        }

        /// <summary>
        /// Gets the name to value dictionary.
        /// </summary>
        /// <returns>Name to value dictionary.</returns>
        [NotNull]
        private Dictionary<object, string> NameDictionary
        {
            get
            {
                Dictionary<object, string> result;
                // All lazy caches share one lock, so initialization runs once even when several
                // threads call at the same time.
                lock (_serialize)
                {
                    if (_nameDictionary == null)
                    {
                        RetrieveNames(PropertyInfos, false, out _nameDictionary, out _nullName);
                    }
                    result = _nameDictionary;
                }
                Contract.Assert(result != null);
                return result;
            }
        }


        /// <summary>
        /// Gets the obsolete name dictionary.
        /// </summary>
        /// <returns>Obsolete name dictionary.</returns>
        [NotNull]
        private Dictionary<object, string> ObsoleteNameDictionary
        {
            get
            {
                Dictionary<object, string> result;
                lock (_serialize)
                {
                    if (_obsoleteNameDictionary == null)
                    {
                        // Same properties as NameDictionary but with the obsolete flag set, cached
                        // separately.
                        RetrieveNames(PropertyInfos, true, out _obsoleteNameDictionary, out _obsoleteNullName);
                    }
                    result = _obsoleteNameDictionary;
                }
                Contract.Assert(result != null);
                return result;
            }
        }

        /// <summary>
        /// Gets the property infos.
        /// </summary>
        /// <returns>Property infos.</returns>
        [NotNull]
        private IEnumerable<PropertyInfo> PropertyInfos
        {
            get
            {
                IEnumerable<PropertyInfo> result;
                lock (_serialize)
                {
                    if (_propertyInfos == null)
                    {
                        // Only public static properties are read; instance and non-public
                        // properties are ignored.
                        _propertyInfos = ProvidingType.GetProperties(BindingFlags.Static | BindingFlags.Public);
                        Contract.Assume(_propertyInfos != null);
                    }
                    result = _propertyInfos;
                }
                Contract.Assert(result != null);
                return result;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The field backing  <see cref="ProvidingType" />.
        /// </summary>
        [CanBeNull]
        private Type _providingType;

        /// <summary>
        /// The name dictionary.
        /// </summary>
        [CanBeNull]
        private Dictionary<object, string> _nameDictionary;

        /// <summary>
        /// The null name.
        /// </summary>
        [CanBeNull]
        private string _nullName;

        /// <summary>
        /// The obsolete name dictionary.
        /// </summary>
        [CanBeNull]
        private Dictionary<object, string> _obsoleteNameDictionary;

        /// <summary>
        /// The obsolete null name.
        /// </summary>
        [CanBeNull]
        private string _obsoleteNullName;

        /// <summary>
        /// The property infos.
        /// </summary>
        [CanBeNull]
        private PropertyInfo[] _propertyInfos;

        /// <summary>
        /// The serialize.
        /// </summary>
        [NotNull]
        private readonly object _serialize;

        #endregion

        #region Contract-required boilerplate

        /// <summary>
        /// Invariant method required by Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        protected void CheckInvariant()
        {
            // Re-entrancy guard: an assertion that reads a guarded property cannot recurse back
            // into this check.
            if (!_inInvariantMethod)
            {
                _inInvariantMethod = true;
                try
                {
                    Contract.Assert(_serialize != null, "_serialize != null");
                    Contract.Assert(_providingType != null, "ProvidingType != null");
                }
                finally
                {
                    // Cleared in finally so a failed assertion does not leave checks disabled for
                    // good.
                    _inInvariantMethod = false;
                }
            }
        }

        #endregion

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _inInvariantMethod = false;
    }
}
