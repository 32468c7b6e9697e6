namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Serves as the base class for operation context classes.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Derive your operation context class from this class. Inside of this class, use the
    /// <see cref="AbstractMapper.RegisterOperation"/> method to register one or more mappings.
    /// </para>
    /// <para>
    /// The class must be then declared as and operation context class, using the
    /// <see cref="AbstractMapper.SetOperationContextClass"/> method.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractOperationContext
    {
        /// <summary>
        /// Registers an operation.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <typeparam name="TMapping">The type of the mapping.</typeparam>
        /// <param name="mapping">The mapping.</param>
        /// <param name="operationDictionary">The operation context.</param>
        /// <seealso cref="AbstractMapper.RegisterOperation"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static void RegisterOperation<TSource, TMapping>([NotNull] TMapping mapping,
             [NotNull] SourceToMappingsDictionary<TSource, TMapping> operationDictionary)
            where TSource : AbstractMappingSource
            where TMapping : AbstractMapping
        {
            // Static and protected, so derived context classes can call it without an instance.
            // The generic constraints tie TSource to AbstractMappingSource and TMapping to
            // AbstractMapping at compile time. Both arguments must be non-null.
            ContractUtils.RequiresNotNull(mapping, nameof(mapping));
            ContractUtils.RequiresNotNull(operationDictionary, nameof(operationDictionary));

            // Mappings are grouped by source; the dictionary compares sources as they define
            // equality, so mappings of equal sources share one entry (and one operation).
            var mappingSource = (TSource)mapping.MappingSource;
            if (mappingSource == null)
                throw new ExecutionException(Resource1.AbstractMapper_RegisterOperation_NoMappingSource);

            if (!operationDictionary.TryGetValue(mappingSource, out List<TMapping> mappings))
            {
                mappings = new List<TMapping>();
                operationDictionary.Add(mappingSource, mappings);
            }
            mappings.Add(mapping);
        }
    }
}
