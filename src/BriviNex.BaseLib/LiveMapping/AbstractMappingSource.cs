namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Internal;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Is the abstract base class for sources of mappings, such as controls.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is used for directly using a mapping information stored in a similar way as used in LiveData source
    /// controls (that is, control mappings in the form of expressions). For LiveData source controls, the information is
    /// stored in the <see cref="PropertyMapCollection">PropertyMap</see> property.
    /// For non-LiveData source controls, the <see cref="DataSourceControlLinking"/> class is designed for this.
    /// </para>
    /// <para>
    /// Use the <see cref="AbstractMapper.RegisterOperation"/> method to register an operation for the source mapping
    /// target to one or more mapping sources.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class AbstractMappingSource
    {
        /// <summary>
        /// Collection of mappings associated with this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HashSet<AbstractMapping> _mappings =
            new HashSet<AbstractMapping>(ReferenceEqualityComparer<AbstractMapping>.Default);

        /// <summary>
        /// Determines whether there are any mappings associated with this mapping source.
        /// </summary>
        /// <value>
        /// <b>true</b> if there are mappings associated with this mapping source,
        /// <b>false</b> otherwise.
        /// </value>
        [DefaultValue(false)]
        [Description("Determines whether there are any mappings associated with this mapping source.")]
        public bool HasMappings => _mappings.Count > 0;

        /// <summary>
        /// Gets an enumeration of mappings defined on a source object.
        /// </summary>
        /// <value>
        /// An enumeration of mappings, or an empty enumeration if none are found.
        /// </value>
        [NotNull]
        protected IEnumerable<AbstractMapping> Mappings
        {
            get
            {
                // Postcondition: the getter never returns null, so derived classes may enumerate
                // the result without a null check.
                ContractUtils.EnsuresNotNullResult<IEnumerable<AbstractMapping>>();
                return _mappings;
            }
        }

        /// <summary>
        /// Adds a mapping.
        /// </summary>
        /// <param name="mapping">The mapping.</param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        internal void AddMapping([NotNull] AbstractMapping mapping)
        {
            // ContractVerification(false) switches off only static contract checking for this
            // method; the precondition below stays in force.
            ContractUtils.RequiresNotNull(mapping, nameof(mapping));
            if (mapping.MappingSource != null)
                throw new InvalidOperationException(Resource1.AbstractMappingSource_AddMapping_AlreadyAssociated);

            mapping.MappingSource = this;
            _mappings.Add(mapping);
        }

        /// <summary>
        /// Removes a mapping.
        /// </summary>
        /// <param name="mapping">The mapping.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        internal void RemoveMapping([NotNull] AbstractMapping mapping)
        {
            // Internal, so only this assembly adds or removes mappings. A null mapping is
            // rejected.
            ContractUtils.RequiresNotNull(mapping, nameof(mapping));
            if (!ReferenceEquals(mapping.MappingSource, this))
                throw new InvalidOperationException(Resource1.AbstractMappingSource_RemoveMapping_NotAssociated);

            _mappings.Remove(mapping);
            mapping.MappingSource = null;
        }

        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // HasMappings reads _mappings.Count, so this invariant keeps that property from
            // dereferencing null. The field is readonly and set at its declaration.
            Contract.Invariant(_mappings != null);
        }
    }
}
