using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using InteropServices = System.Runtime.InteropServices;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contract for <see cref="ObjectProvider{TObject,TSelector}"/> class.
    /// </summary>
    [ContractClassFor(typeof(ObjectProvider<,>))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal abstract class ObjectProviderContract<TObject, TSelector>: ObjectProvider<TObject,TSelector>
        where TObject : class
    {
        /// <summary>
        /// Derived classes have to implement this method to create the requested object.
        /// </summary>
        /// <param name="selector">
        /// The selector of the requested object.
        /// </param>
        /// <returns>
        /// Newly created object.
        /// </returns>
        protected override TObject CreateObject(TSelector selector)
        {
            // This contract class only carries preconditions and postconditions for the Code
            // Contracts rewriter; its body is never meant to run.
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.EnsuresNotNullResult<TObject>();

            // This return only satisfies the compiler, since the postcondition above is what binds
            // overriders.
            return default(TObject);
        }
    }
}
