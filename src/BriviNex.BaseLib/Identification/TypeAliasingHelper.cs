using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Contract class for the <see cref="ITypeAliasing"/> interface.
    /// </summary>
    [ContractClassFor(typeof(ITypeAliasing))]
    abstract class ITypeAliasingContract : ITypeAliasing
    {
        #region ITypeAliasing Members

        /// <summary>
        /// Retrieves all aliases that refer to the given type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>Sequence of alias names referring to that type.</returns>
        public IEnumerable<string> GetAliases(Type type)
        {
            // Every implementation must reject a null type and return a non-null sequence, even
            // when that sequence is empty.
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

            return null;
        }

        /// <summary>
        /// Finds the type that an alias refers to.
        /// </summary>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="type">The type the alias refers to, or <c>null</c> if not found.</param>
        /// <returns><c>true</c> if the alias has been found.</returns>
        public bool FindType(string aliasName, out Type type)
        {
            // Every implementation must reject a null alias name.
            ContractUtils.RequiresNotNull(aliasName, "aliasName");

            type = null;
            return false;
        }
        #endregion
    }


    /// <summary>
    /// A proxy compositor for type aliasing.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class TypeAliasingCompositor : InterfaceCompositorBase<ITypeAliasing>, ITypeAliasing
    {
        #region ITypeAliasing Members

        /// <summary>
        /// Retrieves all aliases that refer to the given type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <returns>Sequence of alias names referring to that type.</returns>
        public IEnumerable<string> GetAliases(Type type)
        {
            // Starts from an empty sequence, so a compositor with no implementers returns an empty
            // result, never null.
            return Interfaces.Aggregate(
                Enumerable.Empty<string>(),
                delegate(IEnumerable<string> current, ITypeAliasing aliasing)
                {
                    // Results are concatenated in the order of Interfaces. An alias that several
                    // implementers know appears once for each of them. Evaluation is lazy, so a
                    // later change to Interfaces is seen at enumeration time.
                    return current.Concat(aliasing.GetAliases(type));
                });
        }

        /// <summary>
        /// Finds the type that an alias refers to.
        /// </summary>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="type">The type the alias refers to, or <c>null</c> if not found.</param>
        /// <returns><c>true</c> if the alias has been found.</returns>
        public bool FindType(string aliasName, out Type type)
        {
            // The implementers are asked in the order of Interfaces, and the first one that knows the
            // alias wins.
            foreach (ITypeAliasing aliasing in Interfaces)
            {
                if (aliasing.FindType(aliasName, out type))
                    return true;
            }
            type = null;
            return false;
        }
        #endregion
    }
}
