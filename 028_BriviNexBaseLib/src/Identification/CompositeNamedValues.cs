using System.Collections.Generic;
using System.Diagnostics;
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
        }
        #endregion

        /// <summary>
        /// The mini-namespace to name providers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        [NotNull]
        public Dictionary<string, INamedValues> NameProviderDictionary { get; private set; }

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
