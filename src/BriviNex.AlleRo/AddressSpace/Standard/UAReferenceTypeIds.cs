// ReSharper disable All

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Commonly used nodes with ReferenceType NodeClass.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UAReferenceTypeIds
    {
        #region Generated

        #region Nodes

        /// <summary>
        /// The static initializer only builds this Lazy wrapper; the factory that calls
        /// UANodeId.CreateStandard with 31 waits until References is first read. A Lazy given just
        /// a factory uses the thread-safe default mode, so concurrent first reads run the factory
        /// at most once. DebuggerBrowsable Never hides this backing field in debugger views,
        /// leaving only the public property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyReferences = new(() => UANodeId.CreateStandard(31));

        /// <summary>
        /// The first read runs the factory and stores its result, and each later read returns that
        /// same stored object. NotNull is an analyzer annotation only; nothing at runtime checks
        /// the factory result.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId References => LazyReferences.Value;

        /// <summary>
        /// Argument 32, one past References; the first eleven members pass 31 through 41 in
        /// unbroken order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyNonHierarchicalReferences = new(() => UANodeId.CreateStandard(32));

        /// <summary>
        /// Each member owns its own Lazy, so reading this property builds only the id for 32 and
        /// leaves every other factory unrun.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId NonHierarchicalReferences => LazyNonHierarchicalReferences.Value;

        /// <summary>
        /// Argument 33. If CreateStandard throws here, the default Lazy mode caches the exception
        /// and rethrows it on every later read of this property only.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHierarchicalReferences = new(() => UANodeId.CreateStandard(33));

        /// <summary>
        /// A factory failure surfaces from Value on read, not from the type initializer, so it does
        /// not break access to the other properties.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HierarchicalReferences => LazyHierarchicalReferences.Value;

        /// <summary>
        /// Argument 34.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasChild = new(() => UANodeId.CreateStandard(34));

        /// <summary>
        /// Get-only with no setter, and the backing field is readonly, so callers cannot replace
        /// the id this returns.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasChild => LazyHasChild.Value;

        /// <summary>
        /// Argument 35.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyOrganizes = new(() => UANodeId.CreateStandard(35));

        /// <summary>
        /// Later reads skip the factory and return the stored UANodeId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Organizes => LazyOrganizes.Value;

        /// <summary>
        /// Argument 36.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEventSource = new(() => UANodeId.CreateStandard(36));

        /// <summary>
        /// Repeated reads return the same reference as the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEventSource => LazyHasEventSource.Value;

        /// <summary>
        /// Argument 37.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasModellingRule = new(() => UANodeId.CreateStandard(37));

        /// <summary>
        /// The first read of this property pays the creation cost; the others do not.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasModellingRule => LazyHasModellingRule.Value;

        /// <summary>
        /// Argument 38.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEncoding = new(() => UANodeId.CreateStandard(38));

        /// <summary>
        /// Returns the value cached by LazyHasEncoding.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEncoding => LazyHasEncoding.Value;

        /// <summary>
        /// Argument 39.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasDescription = new(() => UANodeId.CreateStandard(39));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasDescription => LazyHasDescription.Value;

        /// <summary>
        /// Argument 40.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasTypeDefinition = new(() => UANodeId.CreateStandard(40));

        /// <summary>
        /// Reading this does not force any other member's factory.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasTypeDefinition => LazyHasTypeDefinition.Value;

        /// <summary>
        /// Argument 41, the last of the consecutive run that starts at 31.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyGeneratesEvent = new(() => UANodeId.CreateStandard(41));

        /// <summary>
        /// First read builds the id for 41; later reads reuse it.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId GeneratesEvent => LazyGeneratesEvent.Value;

        /// <summary>
        /// Argument 3065 breaks the numeric run: it is declared between 41 and 44, so member order
        /// here does not follow argument order and nothing may assume sorted members.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAlwaysGeneratesEvent = new(() => UANodeId.CreateStandard(3065));

        /// <summary>
        /// Returns the stored id for 3065 on every read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AlwaysGeneratesEvent => LazyAlwaysGeneratesEvent.Value;

        /// <summary>
        /// Argument 44 resumes the small numbers; no member passes 42 or 43.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAggregates = new(() => UANodeId.CreateStandard(44));

        /// <summary>
        /// Cached in LazyAggregates after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Aggregates => LazyAggregates.Value;

        /// <summary>
        /// Argument 45.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasSubtype = new(() => UANodeId.CreateStandard(45));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasSubtype => LazyHasSubtype.Value;

        /// <summary>
        /// Argument 46.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasProperty = new(() => UANodeId.CreateStandard(46));

        /// <summary>
        /// Lazily built once, then reused.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasProperty => LazyHasProperty.Value;

        /// <summary>
        /// Argument 47.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasComponent = new(() => UANodeId.CreateStandard(47));

        /// <summary>
        /// Returns the value stored by LazyHasComponent.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasComponent => LazyHasComponent.Value;

        /// <summary>
        /// Argument 48.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasNotifier = new(() => UANodeId.CreateStandard(48));

        /// <summary>
        /// Reading this leaves the other factories untouched.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasNotifier => LazyHasNotifier.Value;

        /// <summary>
        /// Argument 49; the next member skips 50 and passes 51.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasOrderedComponent = new(() => UANodeId.CreateStandard(49));

        /// <summary>
        /// Returns the stored id for 49.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasOrderedComponent => LazyHasOrderedComponent.Value;

        /// <summary>
        /// Argument 51.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyFromState = new(() => UANodeId.CreateStandard(51));

        /// <summary>
        /// First read runs the factory; later reads reuse its result.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId FromState => LazyFromState.Value;

        /// <summary>
        /// Argument 52.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyToState = new(() => UANodeId.CreateStandard(52));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ToState => LazyToState.Value;

        /// <summary>
        /// Argument 53.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasCause = new(() => UANodeId.CreateStandard(53));

        /// <summary>
        /// Returns the value cached by LazyHasCause.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasCause => LazyHasCause.Value;

        /// <summary>
        /// Argument 54.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEffect = new(() => UANodeId.CreateStandard(54));

        /// <summary>
        /// Built on first read only.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEffect => LazyHasEffect.Value;

        /// <summary>
        /// Argument 117, declared between 54 and 56, another place where member order and argument
        /// order differ; no member passes 55.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasSubStateMachine = new(() => UANodeId.CreateStandard(117));

        /// <summary>
        /// Returns the stored id for 117.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasSubStateMachine => LazyHasSubStateMachine.Value;

        /// <summary>
        /// Argument 56, the next value after the skipped 55.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasHistoricalConfiguration = new(() => UANodeId.CreateStandard(56));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasHistoricalConfiguration => LazyHasHistoricalConfiguration.Value;

        /// <summary>
        /// Argument 24136.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasStructuredComponent = new(() => UANodeId.CreateStandard(24136));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasStructuredComponent => LazyHasStructuredComponent.Value;

        /// <summary>
        /// Argument 24137, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAssociatedWith = new(() => UANodeId.CreateStandard(24137));

        /// <summary>
        /// Returns the value stored by LazyAssociatedWith.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AssociatedWith => LazyAssociatedWith.Value;

        /// <summary>
        /// Argument 32407.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasKeyValueDescription = new(() => UANodeId.CreateStandard(32407));

        /// <summary>
        /// Built once on first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasKeyValueDescription => LazyHasKeyValueDescription.Value;

        /// <summary>
        /// Argument 129.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasArgumentDescription = new(() => UANodeId.CreateStandard(129));

        /// <summary>
        /// Reading this leaves the other factories unrun.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasArgumentDescription => LazyHasArgumentDescription.Value;

        /// <summary>
        /// Argument 131; no member passes 130, which lies between this and the previous member's
        /// 129.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasOptionalInputArgumentDescription = new(() => UANodeId.CreateStandard(131));

        /// <summary>
        /// Returns the stored id for 131.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasOptionalInputArgumentDescription => LazyHasOptionalInputArgumentDescription.Value;

        /// <summary>
        /// Argument 23562.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsDeprecated = new(() => UANodeId.CreateStandard(23562));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsDeprecated => LazyIsDeprecated.Value;

        /// <summary>
        /// Argument 19814 opens a consecutive run: this and the next five members pass 19814
        /// through 19819 in order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyUsesDataTypeRefinement = new(() => UANodeId.CreateStandard(19814));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId UsesDataTypeRefinement => LazyUsesDataTypeRefinement.Value;

        /// <summary>
        /// Argument 19815, second in the run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasFieldDescription = new(() => UANodeId.CreateStandard(19815));

        /// <summary>
        /// Returns the value stored by LazyHasFieldDescription.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasFieldDescription => LazyHasFieldDescription.Value;

        /// <summary>
        /// Argument 19816, third in the run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasFieldDescriptionSetMandatory = new(() => UANodeId.CreateStandard(19816));

        /// <summary>
        /// Built on first read only.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasFieldDescriptionSetMandatory => LazyHasFieldDescriptionSetMandatory.Value;

        /// <summary>
        /// Argument 19817, fourth in the run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsDisabledOptionalField = new(() => UANodeId.CreateStandard(19817));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsDisabledOptionalField => LazyIsDisabledOptionalField.Value;

        /// <summary>
        /// Argument 19818, fifth in the run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyUsesSubtypeRestriction = new(() => UANodeId.CreateStandard(19818));

        /// <summary>
        /// Returns the stored id for 19818.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId UsesSubtypeRestriction => LazyUsesSubtypeRestriction.Value;

        /// <summary>
        /// Argument 19819 ends the run of six.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAllowedSubtype = new(() => UANodeId.CreateStandard(19819));

        /// <summary>
        /// First read runs the factory; later reads reuse its result.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AllowedSubtype => LazyAllowedSubtype.Value;

        /// <summary>
        /// Argument 19846; the last member of the class passes 19845, so these two adjacent numbers
        /// sit at opposite ends of the class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasDataTypeRefinement = new(() => UANodeId.CreateStandard(19846));

        /// <summary>
        /// Returns the value cached by LazyHasDataTypeRefinement.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasDataTypeRefinement => LazyHasDataTypeRefinement.Value;

        /// <summary>
        /// Argument 15112.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasGuard = new(() => UANodeId.CreateStandard(15112));

        /// <summary>
        /// Built once, then reused.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasGuard => LazyHasGuard.Value;

        /// <summary>
        /// Argument 17597.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasDictionaryEntry = new(() => UANodeId.CreateStandard(17597));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasDictionaryEntry => LazyHasDictionaryEntry.Value;

        /// <summary>
        /// Argument 17603.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasInterface = new(() => UANodeId.CreateStandard(17603));

        /// <summary>
        /// Reading this forces only its own factory.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasInterface => LazyHasInterface.Value;

        /// <summary>
        /// Argument 17604, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasAddIn = new(() => UANodeId.CreateStandard(17604));

        /// <summary>
        /// Returns the stored id for 17604.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasAddIn => LazyHasAddIn.Value;

        /// <summary>
        /// Argument 32558.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEngineeringUnitDetails = new(() => UANodeId.CreateStandard(32558));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEngineeringUnitDetails => LazyHasEngineeringUnitDetails.Value;

        /// <summary>
        /// Argument 32559, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasQuantity = new(() => UANodeId.CreateStandard(32559));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasQuantity => LazyHasQuantity.Value;

        /// <summary>
        /// Argument 9004.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasTrueSubState = new(() => UANodeId.CreateStandard(9004));

        /// <summary>
        /// Returns the value stored by LazyHasTrueSubState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasTrueSubState => LazyHasTrueSubState.Value;

        /// <summary>
        /// Argument 9005, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasFalseSubState = new(() => UANodeId.CreateStandard(9005));

        /// <summary>
        /// Built on first read only.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasFalseSubState => LazyHasFalseSubState.Value;

        /// <summary>
        /// Argument 16361.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasAlarmSuppressionGroup = new(() => UANodeId.CreateStandard(16361));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasAlarmSuppressionGroup => LazyHasAlarmSuppressionGroup.Value;

        /// <summary>
        /// Argument 16362, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAlarmGroupMember = new(() => UANodeId.CreateStandard(16362));

        /// <summary>
        /// Returns the stored id for 16362.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AlarmGroupMember => LazyAlarmGroupMember.Value;

        /// <summary>
        /// Argument 32059.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAlarmSuppressionGroupMember = new(() => UANodeId.CreateStandard(32059));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AlarmSuppressionGroupMember => LazyAlarmSuppressionGroupMember.Value;

        /// <summary>
        /// Argument 9006 continues 9004 and 9005 from three members earlier, though the alarm
        /// members are declared between them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasCondition = new(() => UANodeId.CreateStandard(9006));

        /// <summary>
        /// Returns the value cached by LazyHasCondition.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasCondition => LazyHasCondition.Value;

        /// <summary>
        /// Argument 17276.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEffectDisable = new(() => UANodeId.CreateStandard(17276));

        /// <summary>
        /// Built once, then reused.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEffectDisable => LazyHasEffectDisable.Value;

        /// <summary>
        /// Argument 17983 opens a run of three: 17983, 17984 and 17985.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEffectEnable = new(() => UANodeId.CreateStandard(17983));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEffectEnable => LazyHasEffectEnable.Value;

        /// <summary>
        /// Argument 17984.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEffectSuppressed = new(() => UANodeId.CreateStandard(17984));

        /// <summary>
        /// Returns the stored id for 17984.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEffectSuppressed => LazyHasEffectSuppressed.Value;

        /// <summary>
        /// Argument 17985 ends the run of three.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasEffectUnsuppressed = new(() => UANodeId.CreateStandard(17985));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasEffectUnsuppressed => LazyHasEffectUnsuppressed.Value;

        /// <summary>
        /// Argument 32633.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasCurrentData = new(() => UANodeId.CreateStandard(32633));

        /// <summary>
        /// Reading this leaves the other factories unrun.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasCurrentData => LazyHasCurrentData.Value;

        /// <summary>
        /// Argument 32634, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasCurrentEvent = new(() => UANodeId.CreateStandard(32634));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasCurrentEvent => LazyHasCurrentEvent.Value;

        /// <summary>
        /// Argument 25345.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasPushedSecurityGroup = new(() => UANodeId.CreateStandard(25345));

        /// <summary>
        /// Returns the value stored by LazyHasPushedSecurityGroup.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasPushedSecurityGroup => LazyHasPushedSecurityGroup.Value;

        /// <summary>
        /// Argument 14476.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasPubSubConnection = new(() => UANodeId.CreateStandard(14476));

        /// <summary>
        /// Built on first read only.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasPubSubConnection => LazyHasPubSubConnection.Value;

        /// <summary>
        /// Argument 14936.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyDataSetToWriter = new(() => UANodeId.CreateStandard(14936));

        /// <summary>
        /// Returns the stored id for 14936.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId DataSetToWriter => LazyDataSetToWriter.Value;

        /// <summary>
        /// Argument 15296.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasDataSetWriter = new(() => UANodeId.CreateStandard(15296));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasDataSetWriter => LazyHasDataSetWriter.Value;

        /// <summary>
        /// Argument 18804, declared between 15296 and 15297.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasWriterGroup = new(() => UANodeId.CreateStandard(18804));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasWriterGroup => LazyHasWriterGroup.Value;

        /// <summary>
        /// Argument 15297, one past the member two places above; the numbers for writer and reader
        /// interleave.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasDataSetReader = new(() => UANodeId.CreateStandard(15297));

        /// <summary>
        /// Returns the value cached by LazyHasDataSetReader.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasDataSetReader => LazyHasDataSetReader.Value;

        /// <summary>
        /// Argument 18805, one past the member two places above.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasReaderGroup = new(() => UANodeId.CreateStandard(18805));

        /// <summary>
        /// Built once, then reused.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasReaderGroup => LazyHasReaderGroup.Value;

        /// <summary>
        /// Argument 23469.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyAliasFor = new(() => UANodeId.CreateStandard(23469));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId AliasFor => LazyAliasFor.Value;

        /// <summary>
        /// Argument 25237.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyUsesPriorityMappingTable = new(() => UANodeId.CreateStandard(25237));

        /// <summary>
        /// Returns the stored id for 25237.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId UsesPriorityMappingTable => LazyUsesPriorityMappingTable.Value;

        /// <summary>
        /// Argument 25238, one past the previous member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasLowerLayerInterface = new(() => UANodeId.CreateStandard(25238));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasLowerLayerInterface => LazyHasLowerLayerInterface.Value;

        /// <summary>
        /// Argument 25253 opens a run that continues to 25255 over three members.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsExecutableOn = new(() => UANodeId.CreateStandard(25253));

        /// <summary>
        /// Reading this forces only its own factory.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsExecutableOn => LazyIsExecutableOn.Value;

        /// <summary>
        /// Argument 25254.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyControls = new(() => UANodeId.CreateStandard(25254));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Controls => LazyControls.Value;

        /// <summary>
        /// Argument 25255.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyUtilizes = new(() => UANodeId.CreateStandard(25255));

        /// <summary>
        /// Returns the value stored by LazyUtilizes.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Utilizes => LazyUtilizes.Value;

        /// <summary>
        /// Argument 25265 is out of order: the next member drops back to 25256, and 25265 is one
        /// past the 25264 passed near the end of this run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsExecutingOn = new(() => UANodeId.CreateStandard(25265));

        /// <summary>
        /// Built on first read only.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsExecutingOn => LazyIsExecutingOn.Value;

        /// <summary>
        /// Argument 25256 opens a run through 25264 over nine consecutive members.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyRequires = new(() => UANodeId.CreateStandard(25256));

        /// <summary>
        /// Returns the stored id for 25256.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Requires => LazyRequires.Value;

        /// <summary>
        /// Argument 25257.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsPhysicallyConnectedTo = new(() => UANodeId.CreateStandard(25257));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsPhysicallyConnectedTo => LazyIsPhysicallyConnectedTo.Value;

        /// <summary>
        /// Argument 25258.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyRepresentsSameEntityAs = new(() => UANodeId.CreateStandard(25258));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId RepresentsSameEntityAs => LazyRepresentsSameEntityAs.Value;

        /// <summary>
        /// Argument 25259.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyRepresentsSameHardwareAs = new(() => UANodeId.CreateStandard(25259));

        /// <summary>
        /// Returns the value cached by LazyRepresentsSameHardwareAs.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId RepresentsSameHardwareAs => LazyRepresentsSameHardwareAs.Value;

        /// <summary>
        /// Argument 25260.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyRepresentsSameFunctionalityAs = new(() => UANodeId.CreateStandard(25260));

        /// <summary>
        /// Built once, then reused.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId RepresentsSameFunctionalityAs => LazyRepresentsSameFunctionalityAs.Value;

        /// <summary>
        /// Argument 25261.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyIsHostedBy = new(() => UANodeId.CreateStandard(25261));

        /// <summary>
        /// Same object on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IsHostedBy => LazyIsHostedBy.Value;

        /// <summary>
        /// Argument 25262.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasPhysicalComponent = new(() => UANodeId.CreateStandard(25262));

        /// <summary>
        /// Returns the stored id for 25262.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasPhysicalComponent => LazyHasPhysicalComponent.Value;

        /// <summary>
        /// Argument 25263.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasContainedComponent = new(() => UANodeId.CreateStandard(25263));

        /// <summary>
        /// Cached after the first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasContainedComponent => LazyHasContainedComponent.Value;

        /// <summary>
        /// Argument 25264 ends the run of nine.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasAttachedComponent = new(() => UANodeId.CreateStandard(25264));

        /// <summary>
        /// Reading this leaves the other factories unrun.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasAttachedComponent => LazyHasAttachedComponent.Value;

        /// <summary>
        /// Argument 32679.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasReferenceDescription = new(() => UANodeId.CreateStandard(32679));

        /// <summary>
        /// Same instance on every read after the first.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasReferenceDescription => LazyHasReferenceDescription.Value;

        /// <summary>
        /// Argument 19845, one below the 19846 used far above. No two of the class's 80 members
        /// pass the same number.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UANodeId> LazyHasSerializationEntity = new(() => UANodeId.CreateStandard(19845));

        /// <summary>
        /// Returns the value stored by LazyHasSerializationEntity, built on first read.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId HasSerializationEntity => LazyHasSerializationEntity.Value;

        #endregion

        #endregion

        /// <summary>
        /// Verify object invariants.
        /// See: https://stackoverflow.com/questions/5407492/debugging-c-sharp-invariants
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
            // -- nothing at this time --
        }
    }
}
