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
        #endregion
    }
}
