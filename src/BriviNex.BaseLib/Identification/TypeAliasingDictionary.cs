using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Represents a dictionary used for aliasing of types.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class TypeAliasingDictionary : Dictionary<string, Type>, ITypeAliasing
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="TypeAliasingDictionary"/> class.
        /// </summary>
        public TypeAliasingDictionary()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TypeAliasingDictionary"/> class.
        /// </summary>
        /// <param name="comparer">Comparer.</param>
        public TypeAliasingDictionary([CanBeNull] IEqualityComparer<string> comparer) : base(comparer)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TypeAliasingDictionary"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> parameter passed a null reference.</exception>
        protected TypeAliasingDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already run by this point, so this check documents the
            // contract rather than guarding the deserialization.
            ContractUtils.RequiresNotNull(info, "info");
        }
        #endregion

        #region Public

        /// <summary>
        /// Finds a type given its alias.
        /// </summary>
        /// <param name="aliasName">Alias name.</param>
        /// <param name="type">When the method succeeds, the type it refers to.</param>
        /// <returns><c>True</c> if the type was found, <c>false</c> otherwise.</returns>
        public bool FindType(string aliasName, out Type type)
        {
            // A missing alias returns false and sets type to null; a null aliasName makes the
            // dictionary throw ArgumentNullException.
            return TryGetValue(aliasName, out type);
        }

        /// <summary>
        /// Retrieves all aliases that refer to the given type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>Sequence of alias names referring to that type.</returns>
        public IEnumerable<string> GetAliases(Type type)
        {
            // Linear scan over all entries. The result is lazy, so it reflects the dictionary when
            // it is enumerated, not when this method is called. An unused type gives an empty
            // sequence.
            return this.Where(
                delegate(KeyValuePair<string, Type> pair) { return pair.Value == type; }).Select(
                delegate(KeyValuePair<string, Type> pair) { return pair.Key; });
        }
        #endregion
    }
}
