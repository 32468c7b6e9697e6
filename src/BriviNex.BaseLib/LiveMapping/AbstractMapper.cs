using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Widgets;
using IContainer = System.ComponentModel.IContainer;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// An abstract class that provides the ability to update the values of given objects, based on onlining their mappings.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract partial class AbstractMapper : Widget, IValueEquatable
    {
        #region Fields

        /// <summary>
        /// Replaceable template for mapping contexts; the property setter rejects null, so it is
        /// expected to stay non-null once set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AbstractMappingContext _mappingContextTemplate;

        /// <summary>
        /// Provider that performs the mappings; readonly, so it stays fixed for the life of this
        /// mapper.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly AbstractMappingProvider _mappingProvider;

        /// <summary>
        /// Lazy so that a FIFO executor is created only when an operation actually needs it;
        /// mappers that never queue work pay nothing for it.
        /// </summary>
        [NotNull]
        private readonly Lazy<FifoExecution> _lazyFifoExecution = new Lazy<FifoExecution>();

        /// <summary>
        /// Compared by reference, not by value: two distinct mappings that look equal are still
        /// tracked as separate entries, and adding the same instance twice keeps one entry.
        /// </summary>
        [NotNull]
        private readonly HashSet<AbstractMapping> _mappingSet =
            new HashSet<AbstractMapping>(ReferenceEqualityComparer<AbstractMapping>.Default);

        /// <summary>
        /// Keyed and valued by the same source, compared by reference, so a lookup with one
        /// instance returns the stored instance rather than a value-equal copy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<AbstractMappingSource, AbstractMappingSource> _mappingSources =
            new Dictionary<AbstractMappingSource, AbstractMappingSource>(ReferenceEqualityComparer<AbstractMappingSource>.Default);

        #endregion


        #region Construction

        /// <summary>
        /// Constructor for a cloned instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapper([NotNull] AbstractMapper abstractMapper)
            : base(abstractMapper)
        {
            // Contract
            ContractUtils.RequiresNotNull(abstractMapper, "abstractMapper");

            // The clone shares the provider and gets its own copy of the template; it starts with no mappings.
            _mappingProvider = abstractMapper._mappingProvider;
            _mappingContextTemplate = _mappingProvider.CreateMappingContext(abstractMapper._mappingContextTemplate);
            QueuedExecution = abstractMapper.QueuedExecution;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mappingProvider">The mapping provider to be used to perform mappings.</param>
        /// <param name="mappingContextTemplate">The mapping context template to be used.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapper([NotNull] AbstractMappingProvider mappingProvider,
            [CanBeNull] AbstractMappingContext mappingContextTemplate)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");

            // Without a template, the provider's default context serves as one.
            _mappingProvider = mappingProvider;
            _mappingContextTemplate = mappingProvider.CreateMappingContext(mappingContextTemplate);
        }

        /// <summary>
        /// Container constructor.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="mappingProvider">The mapping provider to be used to perform mappings.</param>
        /// <param name="mappingContextTemplate">The mapping context template to be used.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapper([NotNull] IContainer container, [NotNull] AbstractMappingProvider mappingProvider,
            [CanBeNull] AbstractMappingContext mappingContextTemplate)
            : this(mappingProvider, mappingContextTemplate)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
            // Container is checked after the chained constructor has already run with the provider
            // and template.
            ContractUtils.RequiresNotNull(container, "container");

            container.Add(this);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets all the mappings that were created by this mapper.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public IEnumerable<AbstractMapping> Mappings => _mappingSet;

        /// <summary>
        /// Contains a value of a template for a mapping context to be used.
        /// </summary>
        [Browsable(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        // Remark: Not marked with [Designable] because TypeConverter for design is not implemented, yet.
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AbstractMappingContext MappingContextTemplate {
            // The getter promises a non-null result to callers and static checkers.
            get {
                ContractUtils.EnsuresNotNullResult<AbstractMappingContext>();
                return _mappingContextTemplate;
            }
            set {
                // Contract
                ContractUtils.RequiresNotNull(value, "value");
                _mappingContextTemplate = value;
            }
        }

        /// <summary>
        /// Contains a value of a mapping provider to be used for operations of this mapper.
        /// </summary>
        [Browsable(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        // Remark: Not marked with [Designable] because TypeConverter for design is not implemented, yet.
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AbstractMappingProvider MappingProvider {
            // The getter promises a non-null result to callers and static checkers.
            get {
                ContractUtils.EnsuresNotNullResult<AbstractMappingProvider>();
                return _mappingProvider;
            }
        }

        /// <summary>
        /// Determines whether the operations will be executed outside the calling thread, in the order of arrival.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the operations will be executed outside the calling thread, " +
            "in the order of arrival.")]
        [PropertyBehavior(true)]
        [ValidValue(true)]
        [ValidValue(false)]
        public bool QueuedExecution { get; set; }

        #endregion


        #region Private Properties

        /// <summary>
        /// Backing executor for queued operations; callers rely on it never being null.
        /// </summary>
        [NotNull]
        private FifoExecution FifoExecution {
            // The getter promises a non-null result to callers and static checkers.
            get {
                ContractUtils.EnsuresNotNullResult<FifoExecution>();
                return _lazyFifoExecution.Value;
            }
        }

        #endregion


        #region Protected Properties

        /// <summary>
        /// Contains a private collection of mapping sources.
        /// </summary>
        [Browsable(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        protected Dictionary<AbstractMappingSource, AbstractMappingSource> MappingSources {
            // The getter promises a non-null result to callers and static checkers.
            get {
                ContractUtils.EnsuresNotNullResult<Dictionary<AbstractMappingSource, AbstractMappingSource>>();
                return _mappingSources;
            }
        }

        #endregion


        #region Public Events

        /// <summary>
        /// Raised whenever a linking target cannot be updated with a new value.
        /// </summary>
        [field:NonSerialized]
        [Description("Raised whenever a linking target cannot be updated with a new value.")]
        public virtual event EventHandler<MappingUpdateFailureEventArgs> UpdateFailure;

        #endregion


        #region Public Methods

        /// <summary>
        /// Determines whether this <see cref="AbstractMapper"/> object has the same value as a specified <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object" /> to compare with the current <see cref="System.Object"/>.</param>
        /// <returns><b>true</b> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>;
        /// otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other) {
            // By the rules in MSDN, Object.Equals always returns false, when compared to 'null'.
            if(other is null) {
                // Any instance is unequal to null.
                return false;
            }


            // When the underlying objects are aliased, it is a perfect (shortcut) match.
            if(this == other) {
                // The same reference always matches, so the member comparison is skipped.
                return true;
            }

            // When comparing to an instance of a different type, it is a mismatch.
            if(other.GetType() != GetType()) {
                // The exact runtime type must match; a derived mapper never equals its base type,
                // which keeps the comparison symmetric.
                return false;
            }

            // The cast cannot fail here because the runtime types were just checked to be
            // identical.
            return ValueEquals((AbstractMapper) other);
        }

        /// <summary>
        /// Runs the given action under the mapper's execution rules; QueuedExecution decides
        /// between the calling thread and the ordered background queue.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void ExecuteOperation([NotNull] Action operation)
        {
            // A null operation is rejected before anything could be queued.
            ContractUtils.RequiresNotNull(operation, "operation");

            if (QueuedExecution)
                FifoExecution.Queue(_ => operation());
            else
                operation();
        }

        /// <summary>
        /// Determines whether this instance has the same value as another instance of <see cref="AbstractMapper"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] AbstractMapper other)
        {
            // Contract
            ContractUtils.RequiresNotNull(other, "other");

            // Member-wise comparison of two mappers already known to share the same runtime type.
            // The mappings are run-time state and take no part in it.
            return base.ValueEquals(other) &&
                ReferenceEquals(MappingProvider, other.MappingProvider) &&
                Equals(MappingContextTemplate, other.MappingContextTemplate) &&
                QueuedExecution == other.QueuedExecution;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Registers one mapping in the reference-compared mapping set.
        /// </summary>
        private void AddMapping([NotNull] AbstractMapping mapping) {
            // Contract
            ContractUtils.RequiresNotNull(mapping, "mapping");

            lock (_mappingSet)
                _mappingSet.Add(mapping);
        }


        /// <summary>
        /// Takes one mapping out of the reference-compared mapping set.
        /// </summary>
        private void RemoveMapping([NotNull] AbstractMapping mapping)
        {
            // Contract
            ContractUtils.RequiresNotNull(mapping, "mapping");

            lock (_mappingSet)
                _mappingSet.Remove(mapping);
        }


        /// <summary>
        /// Removes a source only once it has no mappings left; calling this while mappings remain
        /// fails the contract with ArgumentException.
        /// </summary>
        private void RemoveMappingSource([NotNull] AbstractMappingSource mappingSource)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappingSource, "mappingSource");
            Contract.Requires<ArgumentException>(! mappingSource.HasMappings, null);

            lock (_mappingSources)
                _mappingSources.Remove(mappingSource);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Defines a mapping between the specified <see cref="AbstractMappingSource"/> and the <see cref="AbstractLinkingTarget"/>.
        /// </summary>
        /// <param name="mappingSource">A mapping source.</param>
        /// <param name="mapping">A root mapping.</param>
        /// <param name="linkingTarget">A linking target.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void DefineMapping([NotNull] AbstractMappingSource mappingSource, [NotNull] AbstractMapping mapping,
            [NotNull] AbstractLinkingTarget linkingTarget)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappingSource, "mappingSource");
            // All three arguments are required; a mapping always joins one source to one target.
            ContractUtils.RequiresNotNull(mapping, "mapping");
            ContractUtils.RequiresNotNull(linkingTarget, "linkingTarget");

            DefineMapping(mappingSource, mapping, linkingTarget, new string[0]);
        }

        /// <summary>
        /// Same as the three-argument overload, but also attaches the given tags to the mapping.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void DefineMapping([NotNull] AbstractMappingSource mappingSource, [NotNull] AbstractMapping mapping,
            [NotNull] AbstractLinkingTarget linkingTarget, [NotNull] IEnumerable<string> mappingTags)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappingSource, "mappingSource");
            // All four arguments are required; pass an empty tag sequence rather than null.
            ContractUtils.RequiresNotNull(mapping, "mapping");
            ContractUtils.RequiresNotNull(linkingTarget, "linkingTarget");
            ContractUtils.RequiresNotNull(mappingTags, "mappingTags");

            // A source this mapper already holds is used as stored; otherwise the given one is
            // registered.
            AbstractMappingSource registeredSource;
            lock (_mappingSources)
            {
                if (!_mappingSources.TryGetValue(mappingSource, out registeredSource))
                {
                    registeredSource = mappingSource;
                    _mappingSources.Add(mappingSource, mappingSource);
                }
            }

            mapping.LinkingTarget = linkingTarget;
            // The tags are copied, so a list shared by a member mapping definition is not changed
            // later through the mapping.
            mapping.MappingTags.AddRange(mappingTags);
            registeredSource.AddMapping(mapping);
            AddMapping(mapping);
        }


        /// <summary>
        /// Maps the target object with the current mapping context template.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void Map([NotNull] object targetObject) {
            // Contract
            ContractUtils.RequiresNotNull(targetObject, "targetObject");

            // Each call works on its own copy of the template, so mapping never changes it.
            Map(targetObject, MappingProvider.CreateMappingContext(MappingContextTemplate));
        }


        /// <summary>
        /// Maps the target object with an explicitly supplied mapping context.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void Map([NotNull] object targetObject, [NotNull] AbstractMappingContext mappingContext)
        {
            // Contract
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            // Both the target object and the context are required.
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");

            MappingProvider.MapType(targetObject.GetType(), targetObject, mappingContext, this);
        }


        /// <summary>
        ///  Raises the <see cref="UpdateFailure"/> event.
        /// </summary>
        /// <param name="exception">An exception that caused the failure.</param>
        /// <param name="mappingSource">The associated mapping source.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public void RaiseUpdateFailure([NotNull] Exception exception, [NotNull] AbstractMappingSource mappingSource)
        {
            // Contract
            ContractUtils.RequiresNotNull(exception, "exception");
            // Both the failure cause and the source it came from are required so handlers can tell
            // which source failed.
            ContractUtils.RequiresNotNull(mappingSource, "mappingSource");

            UpdateFailure?.Invoke(this, new MappingUpdateFailureEventArgs(exception, mappingSource));
        }

        /// <summary>
        /// Removes one previously defined mapping.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void UndefineMapping([NotNull] AbstractMapping mapping)
        {
            // Contract
            ContractUtils.RequiresNotNull(mapping, "mapping");

            AbstractMappingSource mappingSource = mapping.MappingSource;
            RemoveMapping(mapping);
            if (mappingSource == null)
                return;

            mappingSource.RemoveMapping(mapping);
            // A source goes away with its last mapping.
            if (!mappingSource.HasMappings)
                RemoveMappingSource(mappingSource);
        }

        /// <summary>
        /// Unmaps all mappings.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void Unmap()
        {
            // Unmaps every mapping this mapper currently holds.
            Unmap(Mappings);
        }


        /// <summary>
        /// Unmaps specified mappings.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void Unmap([NotNull] IEnumerable<AbstractMapping> mappings)
        {
            // Contract
            ContractUtils.RequiresNotNull(mappings, "mappings");

            // A snapshot, since the mappings may be this mapper's own set, which shrinks below.
            foreach (AbstractMapping mapping in mappings.ToList())
                UndefineMapping(mapping);
        }

        #endregion
    }
}
