using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Represents a collection of <c>INamedValues</c> objects with a different mini-namespace.
    /// </para>
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class CompositeNamedValues : INamedValues
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="CompositeNamedValues">CompositeNamedValues</see> class.
        /// </summary>
        public CompositeNamedValues()
            : this(new Dictionary<string, INamedValues>())
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CompositeNamedValues">CompositeNamedValues</see> class.
        /// </summary>
        /// <param name="nameProviderDictionary">The mini-namespace to name providers.</param>
        public CompositeNamedValues([NotNull] Dictionary<string, INamedValues> nameProviderDictionary)
        {
            // The dictionary passed in is the one used, so keys added to it later still count as
            // mini-namespaces.
            ContractUtils.RequiresNotNull(nameProviderDictionary, "nameProviderDictionary");
            NameProviderDictionary = nameProviderDictionary;
            ValueEqualityComparer = EqualityComparer<object>.Default;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CompositeNamedValues">CompositeNamedValues</see> class
        /// with an empty mini-namespace dictionary.
        /// </summary>
        /// <param name="valueEqualityComparer">An equality comparer that tells which values are the same.</param>
        public CompositeNamedValues([NotNull] IEqualityComparer<object> valueEqualityComparer)
            : this(new Dictionary<string, INamedValues>())
        {
            ContractUtils.RequiresNotNull(valueEqualityComparer, "valueEqualityComparer");
            ValueEqualityComparer = valueEqualityComparer;
        }
        #endregion

        /// <summary>
        /// The separator between the mini-namespace and the name within it.
        /// </summary>
        public const string NameSeparator = ".";

        /// <summary>
        /// An equality comparer that tells which values are the same.
        /// </summary>
        [NotNull]
        public IEqualityComparer<object> ValueEqualityComparer { get; private set; }

        /// <summary>
        /// The mini-namespace to name providers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        [NotNull]
        public Dictionary<string, INamedValues> NameProviderDictionary { get; private set; }

        #region INamedValues Members

        /// <summary>
        /// Finds the name of a value: the mini-namespace, the separator, and the name the provider of that
        /// mini-namespace gives to the value. The first provider (in dictionary order) that knows the value wins.
        /// </summary>
        public bool FindName(object value, out string name)
        {
            foreach (var pair in NameProviderDictionary)
            {
                if (pair.Value.FindName(value, out string innerName) && (innerName != null))
                {
                    name = pair.Key + NameSeparator + innerName;
                    return true;
                }
            }
            name = null;
            return false;
        }

        /// <summary>
        /// Finds a value given a name made of a mini-namespace, the separator, and a name within that
        /// mini-namespace. Longer mini-namespaces are tried first, so that e.g. "Gds.Objects" wins over "Gds".
        /// </summary>
        public bool FindValue(string name, out object value)
        {
            ContractUtils.RequiresNotNull(name, "name");
            foreach (var pair in NameProviderDictionary.OrderByDescending(pair => pair.Key.Length))
            {
                string prefix = pair.Key + NameSeparator;
                if (name.StartsWith(prefix, StringComparison.Ordinal) &&
                    pair.Value.FindValue(name.Substring(prefix.Length), out value))
                    return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Gets the names of all mini-namespaces, each prefixed by its mini-namespace and the separator.
        /// </summary>
        public IEnumerable<string> GetNames()
        {
            return NameProviderDictionary.SelectMany(pair => pair.Value.GetNames().Select(name => pair.Key + NameSeparator + name));
        }

        /// <summary>
        /// Gets the values of all mini-namespaces; a value present in several of them is listed once.
        /// </summary>
        public IEnumerable<object> GetValues()
        {
            return NameProviderDictionary.Values.SelectMany(namedValues => namedValues.GetValues()).Distinct(ValueEqualityComparer);
        }

        #endregion

        /// <summary>
        /// NameProviderDictionary must stay non-null after construction; the private setter limits
        /// who can break this.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(
                NameProviderDictionary != null);
        }
    }
}
