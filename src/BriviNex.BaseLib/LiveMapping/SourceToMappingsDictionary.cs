namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// A dictionary that maps mapping sources to mappings associated with them.
    /// </summary>
    /// <typeparam name="TSource">The type of the source.</typeparam>
    /// <typeparam name="TMapping">The type of the mapping.</typeparam>
    /// <remarks>
    /// This kind of dictionary type is used for associating mapping sources (such as user controls, which are
    /// derived from <see cref="AbstractMappingSource"/>) to their mappings, with the value being a dynamically
    /// allocated <i>List&lt;TMapping&gt;</i>.
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class SourceToMappingsDictionary<TSource, TMapping> : Dictionary<TSource, List<TMapping>>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceToMappingsDictionary{TSource,TMapping}"/> class.
        /// </summary>
        public SourceToMappingsDictionary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceToMappingsDictionary{TSource, TMapping}"/> class
        /// from serialization data.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        protected SourceToMappingsDictionary([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Protected, so only serialization and subclasses call it. Derived serializable types
            // need their own constructor of this shape. The base constructor has already received
            // info before this check runs. Dictionary defers rebuilding its entries until
            // OnDeserialization, so the instance must not be read inside this constructor.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
    }
}
