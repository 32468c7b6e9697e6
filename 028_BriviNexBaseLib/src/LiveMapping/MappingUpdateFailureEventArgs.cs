namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains information about a failure during a mapping source update.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class MappingUpdateFailureEventArgs : FailureEventArgs
    {
        /// <summary>
        /// The backing field for the corresponding property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private readonly AbstractMappingSource _mappingSource;

        /// <summary>
        /// Initializes a new instance of the class with the specified arguments.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="mappingSource">The mapping source.</param>
        public MappingUpdateFailureEventArgs(
            [NotNull] Exception exception,
            [NotNull] AbstractMappingSource mappingSource)
            : base(exception)
        {
            // base(exception) runs before this body, so the base constructor receives the
            // exception before this check.
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            ContractUtils.RequiresNotNull(mappingSource, nameof(mappingSource));
            // The field is readonly and assigned only here from a checked argument, so the
            // getter's postcondition and the invariant hold for the instance's whole lifetime.
            _mappingSource = mappingSource;
        }

        /// <summary>
        /// Gets the mapping source, at which the failure occurred.
        /// </summary>
        /// <value>
        /// The mapping source.
        /// </value>
        [Description("The mapping source for which the update has failed.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AbstractMappingSource MappingSource
        {
            get
            {
                // Postcondition: MappingSource is never null, so failure handlers can use it
                // without a check.
                ContractUtils.EnsuresNotNullResult<AbstractMappingSource>();
                return _mappingSource;
            }
        }


        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Because the only assignment is the checked constructor argument, this invariant
            // cannot fail through normal code.
            Contract.Invariant(_mappingSource != null);
        }
    }
}
