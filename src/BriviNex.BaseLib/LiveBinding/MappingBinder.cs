using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Abstract base class for a component (and/or data binder) that creates and maintains a <b>Mapper</b>.
    /// </summary>
    /// <seealso cref="BinderBase"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [ContractClass(typeof(MappingBinderContract))]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public abstract class MappingBinder : BinderBase
    {
        #region Protected Abstract Methods

        /// <summary>
        /// Creates a mapper designed to work with this mapping binder.
        /// </summary>
        /// <returns>
        /// An abstract <see cref="AbstractMapper"/> object.
        /// </returns>
        [NotNull]
        protected abstract AbstractMapper CreateMapper();

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingBinder"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MappingBinder()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingBinder"/> class
        /// with the specified value which serves as its container.
        /// </summary>
        /// <param name="container">
        /// A <see cref="IContainer"/> instances related with this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MappingBinder([NotNull] IContainer container) : base(container)
        {
            // The container is passed to the base constructor before this check runs, so the base
            // sees a null container first.
            ContractUtils.RequiresNotNull(container, "container");
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a linking target cannot be updated with a new value.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised whenever a linking target cannot be updated with a new value.")]
        public event EventHandler<MappingUpdateFailureEventArgs> MappingUpdateFailure;

        #endregion

        #region Public Properties

        /// <summary>
        /// The mapper that maintains mapping information.
        /// </summary>
        /// <value>
        /// An abstract <see cref="AbstractMapper"/> object.
        /// </value>
        /// <remarks>
        /// <para>
        /// The mapper is responsible for maintaining all the mapping information, status data and updates.
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        protected internal AbstractMapper Mapper { get; private set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Component construction function.
        /// </summary>
        protected override void Construct()
        {
            // The base construction runs first, so CreateMapper is only called once the base part
            // of the component is set up.
            base.Construct();
            // Mapper is assigned only here, and CreateMapper must not return null; the object
            // invariant depends on this.
            this.Mapper = this.CreateMapper();
        }

        /// <summary>
        /// Returns all mappings related with the subjects of the binding groups given as a parameter.
        /// </summary>
        /// <typeparam name="TMapping">
        /// A type of mapping to search for.
        /// </typeparam>
        /// <typeparam name="TBindingGroup">
        /// A type of binding group to use when searching.
        /// </typeparam>
        /// <param name="bindingGroups">
        /// A collection of binding group objects whose subjects will be searched for mappings.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> of all mappings related with the subjects of the binding groups passed as a parameter.
        /// </returns>
        /// <remarks>
        /// <para>
        /// For the purpose of searching a mapping of an item/property binding group, the item/property is matched,
        /// not its (optional) subscription.
        /// </para>
        /// <para>
        /// This method may return duplicate mappings.
        /// </para>
        /// </remarks>
        [NotNull]
        protected IEnumerable<TMapping> GetMappingsForGroups<TMapping, TBindingGroup>([NotNull] IEnumerable<TBindingGroup> bindingGroups)
            where TMapping : class
            where TBindingGroup : AbstractBindingGroup
        {
            // A null sequence is rejected; an empty one is accepted.
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            // The result must not be null, although it may hold duplicate mappings.
            ContractUtils.EnsuresNotNullResult<IEnumerable<TMapping>>();

            // The current mappings of the attached mapping bindings of the groups.
            return GetBindingsForGroups(bindingGroups)
                .OfType<MappingBinding>()
                .Select(mappingBinding => mappingBinding.CurrentMapping as TMapping)
                .Where(mapping => mapping != null)
                .ToList();
        }

        /// <summary>
        /// <event-ref name="MappingUpdateFailure"/> event handler.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="mappingUpdateFailureEventArgs">
        /// The event data.
        /// </param>
        protected void MapperOnUpdateFailure([NotNull] object sender,
            [NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
        {
            // Both arguments are required to be non-null, matching the standard event-handler
            // shape expected of the mapper's failure event.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(mappingUpdateFailureEventArgs, "mappingUpdateFailureEventArgs");
            RaiseMappingUpdateFailure(mappingUpdateFailureEventArgs);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Code Contracts calls this method to check invariants at the end of public members, so it
        /// is never called directly.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Holds after construction, because Construct always assigns the non-null result of
            // CreateMapper.
            Contract.Invariant(this.Mapper != null);
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Raises MappingUpdateFailure with this binder as the sender, not the mapper that reported
        /// the failure.
        /// </summary>
        private void RaiseMappingUpdateFailure([NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
        {
            ContractUtils.RequiresNotNull(mappingUpdateFailureEventArgs, "mappingUpdateFailureEventArgs");

            // The delegate is copied to a local so that a handler removed on another thread
            // between the null test and the call cannot cause a null dereference.
            EventHandler<MappingUpdateFailureEventArgs> eventHandler = this.MappingUpdateFailure;
            if (eventHandler != null)
                eventHandler(this, mappingUpdateFailureEventArgs);
        }

        #endregion
    }

    /// <summary>
    /// Holds only the contract for CreateMapper; the tools merge it into every override, and it is
    /// never instantiated.
    /// </summary>
    [ContractClassFor(typeof(MappingBinder))]
    internal abstract class MappingBinderContract : MappingBinder
    {
        #region Protected Methods

        protected override AbstractMapper CreateMapper()
        {
            // Each CreateMapper override must return non-null, which the Mapper invariant relies
            // on.
            ContractUtils.EnsuresNotNullResult<AbstractMapper>();

            return default(AbstractMapper);
        }

        #endregion
    }
}
