/*
 * Publishes a fixed catalogue of standard variable-type node identifiers as static read-only
 * properties. Each property returns the value of a private Lazy<UANodeId> field. Each field's
 * factory boxes one integer and passes it to UANodeId.CreateStandard, so no UANodeId is built
 * until its property is first read, and later reads return that same instance. The property and
 * field pairs share no state with one another, and no call order is needed: any property may be
 * read first, from any thread. A private method reads every property under Debug.Assert so that
 * debug builds check none yields null.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Provides lazy-initialized <see cref="UANodeId"/> values that identify standard OPC UA variable types.
/// </summary>
[ComVisible(false)]
public static class UAVariableTypeIds
{
    /// <summary>
    /// BaseVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId BaseVariableType
    {
        // Reading Value the first time runs the factory below and stores its result. Every later
        // read returns the stored UANodeId, so two reads of BaseVariableType give the same
        // reference rather than two equal objects.
        get => LazyBaseVariableType.Value;
    }

    /// <summary>
    /// The field is declared after the property that reads it. This is harmless because static
    /// field initializers finish during type initialization, before any property body can run. A
    /// new static initializer placed above this field that read BaseVariableType would see this
    /// field still null and throw NullReferenceException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseVariableType = new(
        () => UANodeId.CreateStandard((object)62));

    /// <summary>
    /// BaseDataVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId BaseDataVariableType
    {
        // The getter body is the same for every property in the class: a single read of the
        // matching Lazy field, with no null check, fallback or logging of its own.
        get => LazyBaseDataVariableType.Value;
    }

    /// <summary>
    /// DebuggerBrowsable with Never keeps this backing field out of debugger variable windows, so
    /// inspecting the class shows the public property instead of both the Lazy wrapper and its
    /// value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseDataVariableType = new(
        () => UANodeId.CreateStandard((object)63));

    /// <summary>
    /// PropertyType.
    /// </summary>
    [NotNull]
    public static UANodeId PropertyType
    {
        // The Lazy field is built with only a factory, so it uses
        // LazyThreadSafetyMode.ExecutionAndPublication. If several threads read this property at
        // once before it is set, one of them runs CreateStandard and the others wait and receive
        // that same result.
        get => LazyPropertyType.Value;
    }

    /// <summary>
    /// The (object) cast boxes the integer literal, so CreateStandard receives an object whose
    /// runtime type is Int32; for this field that is a boxed 68.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPropertyType = new(
        () => UANodeId.CreateStandard((object)68));

    /// <summary>
    /// DataTypeDescriptionType.
    /// </summary>
    [NotNull]
    public static UANodeId DataTypeDescriptionType
    {
        // If CreateStandard throws for this identifier, ExecutionAndPublication mode stores the
        // exception. Every later read of DataTypeDescriptionType then rethrows it without calling
        // the factory again, for as long as the type stays loaded.
        get => LazyDataTypeDescriptionType.Value;
    }

    /// <summary>
    /// The lambda captures no variables and depends on nothing but its literal, so the stored value
    /// does not depend on which thread or caller triggers the first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeDescriptionType = new(
        () => UANodeId.CreateStandard((object)69));

    /// <summary>
    /// DataTypeDictionaryType.
    /// </summary>
    [NotNull]
    public static UANodeId DataTypeDictionaryType
    {
        // NotNull is a JetBrains analysis annotation and adds no runtime check. The getter passes
        // through whatever the Lazy holds, including null, since Lazy stores and returns a null
        // result like any other value.
        get => LazyDataTypeDictionaryType.Value;
    }

    /// <summary>
    /// Creating this Lazy at type initialization is cheap: only the wrapper and its delegate exist
    /// until DataTypeDictionaryType is read. Loading the class therefore calls CreateStandard for
    /// none of its fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeDictionaryType = new(
        () => UANodeId.CreateStandard((object)72));

    /// <summary>
    /// ServerVendorCapabilityType.
    /// </summary>
    [NotNull]
    public static UANodeId ServerVendorCapabilityType
    {
        get => LazyServerVendorCapabilityType.Value;
    }

    /// <summary>
    /// The integers do not run in ascending order through the file. This one, 2137, is followed by
    /// 2138 and 3051 before dropping back to 2150, so declaration order says nothing about numeric
    /// order.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerVendorCapabilityType = new(
        () => UANodeId.CreateStandard((object)2137));

    /// <summary>
    /// ServerStatusType.
    /// </summary>
    [NotNull]
    public static UANodeId ServerStatusType
    {
        get => LazyServerStatusType.Value;
    }

    /// <summary>
    /// No two factories in this class pass the same integer. An added entry that repeated one would
    /// give two differently named properties identifiers built from the same value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerStatusType = new(
        () => UANodeId.CreateStandard((object)2138));

    /// <summary>
    /// BuildInfoType.
    /// </summary>
    [NotNull]
    public static UANodeId BuildInfoType
    {
        get => LazyBuildInfoType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBuildInfoType = new(
        () => UANodeId.CreateStandard((object)3051));

    /// <summary>
    /// ServerDiagnosticsSummaryType.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsSummaryType
    {
        get => LazyServerDiagnosticsSummaryType.Value;
    }

    /// <summary>
    /// Each field is private static readonly, so the Lazy wrapper itself cannot be replaced after
    /// type initialization. Only its cached value changes, once, from unset to set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerDiagnosticsSummaryType = new(
        () => UANodeId.CreateStandard((object)2150));

    /// <summary>
    /// SamplingIntervalDiagnosticsArrayType.
    /// </summary>
    [NotNull]
    public static UANodeId SamplingIntervalDiagnosticsArrayType
    {
        get => LazySamplingIntervalDiagnosticsArrayType.Value;
    }

    /// <summary>
    /// Nothing in this class links the array entry to its element entry below. They are independent
    /// pairs that happen to use 2164 and 2165.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySamplingIntervalDiagnosticsArrayType = new(
        () => UANodeId.CreateStandard((object)2164));

    /// <summary>
    /// SamplingIntervalDiagnosticsType.
    /// </summary>
    [NotNull]
    public static UANodeId SamplingIntervalDiagnosticsType
    {
        get => LazySamplingIntervalDiagnosticsType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySamplingIntervalDiagnosticsType = new(
        () => UANodeId.CreateStandard((object)2165));

    /// <summary>
    /// SubscriptionDiagnosticsArrayType.
    /// </summary>
    [NotNull]
    public static UANodeId SubscriptionDiagnosticsArrayType
    {
        // After the first read, reading the property only returns the stored value, so callers can
        // use it directly in comparisons or loops rather than copying it into their own fields.
        get => LazySubscriptionDiagnosticsArrayType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscriptionDiagnosticsArrayType = new(
        () => UANodeId.CreateStandard((object)2171));

    /// <summary>
    /// SubscriptionDiagnosticsType.
    /// </summary>
    [NotNull]
    public static UANodeId SubscriptionDiagnosticsType
    {
        get => LazySubscriptionDiagnosticsType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscriptionDiagnosticsType = new(
        () => UANodeId.CreateStandard((object)2172));

    /// <summary>
    /// SessionDiagnosticsArrayType.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsArrayType
    {
        // Reading one property initializes only its own Lazy. Creating SessionDiagnosticsArrayType
        // leaves SessionDiagnosticsVariableType and every other entry still unset.
        get => LazySessionDiagnosticsArrayType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionDiagnosticsArrayType = new(
        () => UANodeId.CreateStandard((object)2196));

    /// <summary>
    /// SessionDiagnosticsVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsVariableType
    {
        get => LazySessionDiagnosticsVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionDiagnosticsVariableType = new(
        () => UANodeId.CreateStandard((object)2197));

    /// <summary>
    /// SessionSecurityDiagnosticsArrayType.
    /// </summary>
    [NotNull]
    public static UANodeId SessionSecurityDiagnosticsArrayType
    {
        get => LazySessionSecurityDiagnosticsArrayType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionSecurityDiagnosticsArrayType = new(
        () => UANodeId.CreateStandard((object)2243));

    /// <summary>
    /// SessionSecurityDiagnosticsType.
    /// </summary>
    [NotNull]
    public static UANodeId SessionSecurityDiagnosticsType
    {
        get => LazySessionSecurityDiagnosticsType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionSecurityDiagnosticsType = new(
        () => UANodeId.CreateStandard((object)2244));

    /// <summary>
    /// OptionSetType.
    /// </summary>
    [NotNull]
    public static UANodeId OptionSetType
    {
        // The class never inspects or validates what CreateStandard returns, beyond the debug-only
        // null check in ClassInvariant.
        get => LazyOptionSetType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOptionSetType = new(
        () => UANodeId.CreateStandard((object)11487));

    /// <summary>
    /// SelectionListType.
    /// </summary>
    [NotNull]
    public static UANodeId SelectionListType
    {
        get => LazySelectionListType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySelectionListType = new(
        () => UANodeId.CreateStandard((object)16309));

    /// <summary>
    /// AudioVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId AudioVariableType
    {
        get => LazyAudioVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAudioVariableType = new(
        () => UANodeId.CreateStandard((object)17986));

    /// <summary>
    /// StateVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId StateVariableType
    {
        get => LazyStateVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStateVariableType = new(
        () => UANodeId.CreateStandard((object)2755));

    /// <summary>
    /// TransitionVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId TransitionVariableType
    {
        get => LazyTransitionVariableType.Value;
    }

    /// <summary>
    /// Ordering is not numeric even among neighbours: TransitionVariableType uses 2762, yet the
    /// entry after it uses 2760.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransitionVariableType = new(
        () => UANodeId.CreateStandard((object)2762));

    /// <summary>
    /// FiniteStateVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId FiniteStateVariableType
    {
        get => LazyFiniteStateVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFiniteStateVariableType = new(
        () => UANodeId.CreateStandard((object)2760));

    /// <summary>
    /// FiniteTransitionVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId FiniteTransitionVariableType
    {
        get => LazyFiniteTransitionVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFiniteTransitionVariableType = new(
        () => UANodeId.CreateStandard((object)2767));

    /// <summary>
    /// GuardVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId GuardVariableType
    {
        get => LazyGuardVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGuardVariableType = new(
        () => UANodeId.CreateStandard((object)15113));

    /// <summary>
    /// ExpressionGuardVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId ExpressionGuardVariableType
    {
        get => LazyExpressionGuardVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyExpressionGuardVariableType = new(
        () => UANodeId.CreateStandard((object)15128));

    /// <summary>
    /// ElseGuardVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId ElseGuardVariableType
    {
        get => LazyElseGuardVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyElseGuardVariableType = new(
        () => UANodeId.CreateStandard((object)15317));

    /// <summary>
    /// RationalNumberType.
    /// </summary>
    [NotNull]
    public static UANodeId RationalNumberType
    {
        get => LazyRationalNumberType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRationalNumberType = new(
        () => UANodeId.CreateStandard((object)17709));

    /// <summary>
    /// VectorType.
    /// </summary>
    [NotNull]
    public static UANodeId VectorType
    {
        get => LazyVectorType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVectorType = new(
        () => UANodeId.CreateStandard((object)17714));

    /// <summary>
    /// ThreeDVectorType.
    /// </summary>
    [NotNull]
    public static UANodeId ThreeDVectorType
    {
        get => LazyThreeDVectorType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDVectorType = new(
        () => UANodeId.CreateStandard((object)17716));

    /// <summary>
    /// CartesianCoordinatesType.
    /// </summary>
    [NotNull]
    public static UANodeId CartesianCoordinatesType
    {
        get => LazyCartesianCoordinatesType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCartesianCoordinatesType = new(
        () => UANodeId.CreateStandard((object)18772));

    /// <summary>
    /// ThreeDCartesianCoordinatesType.
    /// </summary>
    [NotNull]
    public static UANodeId ThreeDCartesianCoordinatesType
    {
        get => LazyThreeDCartesianCoordinatesType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDCartesianCoordinatesType = new(
        () => UANodeId.CreateStandard((object)18774));

    /// <summary>
    /// OrientationType.
    /// </summary>
    [NotNull]
    public static UANodeId OrientationType
    {
        get => LazyOrientationType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOrientationType = new(
        () => UANodeId.CreateStandard((object)18779));

    /// <summary>
    /// ThreeDOrientationType.
    /// </summary>
    [NotNull]
    public static UANodeId ThreeDOrientationType
    {
        get => LazyThreeDOrientationType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDOrientationType = new(
        () => UANodeId.CreateStandard((object)18781));

    /// <summary>
    /// FrameType.
    /// </summary>
    [NotNull]
    public static UANodeId FrameType
    {
        get => LazyFrameType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFrameType = new(
        () => UANodeId.CreateStandard((object)18786));

    /// <summary>
    /// ThreeDFrameType.
    /// </summary>
    [NotNull]
    public static UANodeId ThreeDFrameType
    {
        get => LazyThreeDFrameType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDFrameType = new(
        () => UANodeId.CreateStandard((object)18791));

    /// <summary>
    /// BitFieldType.
    /// </summary>
    [NotNull]
    public static UANodeId BitFieldType
    {
        get => LazyBitFieldType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBitFieldType = new(
        () => UANodeId.CreateStandard((object)32431));

    /// <summary>
    /// DataItemType.
    /// </summary>
    [NotNull]
    public static UANodeId DataItemType
    {
        // Only the integer reaches CreateStandard; the property and field names are identifiers in
        // this class alone and play no part in building the UANodeId.
        get => LazyDataItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataItemType = new(
        () => UANodeId.CreateStandard((object)2365));

    /// <summary>
    /// BaseAnalogType.
    /// </summary>
    [NotNull]
    public static UANodeId BaseAnalogType
    {
        get => LazyBaseAnalogType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseAnalogType = new(
        () => UANodeId.CreateStandard((object)15318));

    /// <summary>
    /// AnalogItemType.
    /// </summary>
    [NotNull]
    public static UANodeId AnalogItemType
    {
        // The property has only a get accessor, so callers cannot assign a different identifier.
        // What it returns changes only if the literal in its factory changes.
        get => LazyAnalogItemType.Value;
    }

    /// <summary>
    /// Trace for AnalogItemType: the first read calls LazyAnalogItemType.Value, which runs this
    /// lambda, boxes 2368, calls UANodeId.CreateStandard with it, stores the returned UANodeId and
    /// returns it. The next read returns that stored object without running the lambda.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnalogItemType = new(
        () => UANodeId.CreateStandard((object)2368));

    /// <summary>
    /// AnalogUnitType.
    /// </summary>
    [NotNull]
    public static UANodeId AnalogUnitType
    {
        get => LazyAnalogUnitType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnalogUnitType = new(
        () => UANodeId.CreateStandard((object)17497));

    /// <summary>
    /// AnalogUnitRangeType.
    /// </summary>
    [NotNull]
    public static UANodeId AnalogUnitRangeType
    {
        get => LazyAnalogUnitRangeType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnalogUnitRangeType = new(
        () => UANodeId.CreateStandard((object)17570));

    /// <summary>
    /// DiscreteItemType.
    /// </summary>
    [NotNull]
    public static UANodeId DiscreteItemType
    {
        get => LazyDiscreteItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDiscreteItemType = new(
        () => UANodeId.CreateStandard((object)2372));

    /// <summary>
    /// TwoStateDiscreteType.
    /// </summary>
    [NotNull]
    public static UANodeId TwoStateDiscreteType
    {
        get => LazyTwoStateDiscreteType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTwoStateDiscreteType = new(
        () => UANodeId.CreateStandard((object)2373));

    /// <summary>
    /// MultiStateDiscreteType.
    /// </summary>
    [NotNull]
    public static UANodeId MultiStateDiscreteType
    {
        get => LazyMultiStateDiscreteType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMultiStateDiscreteType = new(
        () => UANodeId.CreateStandard((object)2376));

    /// <summary>
    /// MultiStateValueDiscreteType.
    /// </summary>
    [NotNull]
    public static UANodeId MultiStateValueDiscreteType
    {
        get => LazyMultiStateValueDiscreteType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMultiStateValueDiscreteType = new(
        () => UANodeId.CreateStandard((object)11238));

    /// <summary>
    /// ArrayItemType.
    /// </summary>
    [NotNull]
    public static UANodeId ArrayItemType
    {
        // A debugger watch that evaluates this property runs the getter, so inspecting it during a
        // session can itself trigger the factory and store the value.
        get => LazyArrayItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyArrayItemType = new(
        () => UANodeId.CreateStandard((object)12021));

    /// <summary>
    /// YArrayItemType.
    /// </summary>
    [NotNull]
    public static UANodeId YArrayItemType
    {
        get => LazyYArrayItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyYArrayItemType = new(
        () => UANodeId.CreateStandard((object)12029));

    /// <summary>
    /// XYArrayItemType.
    /// </summary>
    [NotNull]
    public static UANodeId XYArrayItemType
    {
        get => LazyXYArrayItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyXYArrayItemType = new(
        () => UANodeId.CreateStandard((object)12038));

    /// <summary>
    /// ImageItemType.
    /// </summary>
    [NotNull]
    public static UANodeId ImageItemType
    {
        get => LazyImageItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImageItemType = new(
        () => UANodeId.CreateStandard((object)12047));

    /// <summary>
    /// CubeItemType.
    /// </summary>
    [NotNull]
    public static UANodeId CubeItemType
    {
        get => LazyCubeItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCubeItemType = new(
        () => UANodeId.CreateStandard((object)12057));

    /// <summary>
    /// NDimensionArrayItemType.
    /// </summary>
    [NotNull]
    public static UANodeId NDimensionArrayItemType
    {
        get => LazyNDimensionArrayItemType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNDimensionArrayItemType = new(
        () => UANodeId.CreateStandard((object)12068));

    /// <summary>
    /// TwoStateVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId TwoStateVariableType
    {
        get => LazyTwoStateVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTwoStateVariableType = new(
        () => UANodeId.CreateStandard((object)8995));

    /// <summary>
    /// ConditionVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId ConditionVariableType
    {
        get => LazyConditionVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConditionVariableType = new(
        () => UANodeId.CreateStandard((object)9002));

    /// <summary>
    /// AlarmRateVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId AlarmRateVariableType
    {
        get => LazyAlarmRateVariableType.Value;
    }

    /// <summary>
    /// Under ExecutionAndPublication, a factory that read its own property would re-enter the same
    /// Lazy and get InvalidOperationException. These lambdas read no property of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAlarmRateVariableType = new(
        () => UANodeId.CreateStandard((object)17277));

    /// <summary>
    /// AlarmStateVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId AlarmStateVariableType
    {
        get => LazyAlarmStateVariableType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAlarmStateVariableType = new(
        () => UANodeId.CreateStandard((object)32244));

    /// <summary>
    /// ProgramDiagnosticType.
    /// </summary>
    [NotNull]
    public static UANodeId ProgramDiagnosticType
    {
        get => LazyProgramDiagnosticType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyProgramDiagnosticType = new(
        () => UANodeId.CreateStandard((object)2380));

    /// <summary>
    /// ProgramDiagnostic2Type.
    /// </summary>
    [NotNull]
    public static UANodeId ProgramDiagnostic2Type
    {
        get => LazyProgramDiagnostic2Type.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyProgramDiagnostic2Type = new(
        () => UANodeId.CreateStandard((object)15383));

    /// <summary>
    /// PubSubDiagnosticsCounterType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterType
    {
        get => LazyPubSubDiagnosticsCounterType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubDiagnosticsCounterType = new(
        () => UANodeId.CreateStandard((object)19725));

    /// <summary>
    /// MultiStateDictionaryEntryDiscreteBaseType.
    /// </summary>
    [NotNull]
    public static UANodeId MultiStateDictionaryEntryDiscreteBaseType
    {
        get => LazyMultiStateDictionaryEntryDiscreteBaseType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMultiStateDictionaryEntryDiscreteBaseType = new(
        () => UANodeId.CreateStandard((object)19077));

    /// <summary>
    /// MultiStateDictionaryEntryDiscreteType.
    /// </summary>
    [NotNull]
    public static UANodeId MultiStateDictionaryEntryDiscreteType
    {
        get => LazyMultiStateDictionaryEntryDiscreteType.Value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMultiStateDictionaryEntryDiscreteType = new(
        () => UANodeId.CreateStandard((object)19084));

    /// <summary>
    /// ReferenceDescriptionVariableType.
    /// </summary>
    [NotNull]
    public static UANodeId ReferenceDescriptionVariableType
    {
        get => LazyReferenceDescriptionVariableType.Value;
    }

    /// <summary>
    /// The largest literal in the class, 32657, still fits in Int32, so this boxed value has the
    /// same runtime type as every other entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceDescriptionVariableType = new(
        () => UANodeId.CreateStandard((object)32657));

    /// <summary>
    /// ClassInvariant reads every public property in declaration order and asserts that each is
    /// non-null. UsedImplicitly tells JetBrains analysis that the method is reached without a
    /// direct call it can see. Debug.Assert is marked Conditional("DEBUG"), so calls to it and
    /// their argument expressions are dropped from builds without DEBUG. In such builds this method
    /// initializes no Lazy field.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // In a debug build this assert forces BaseVariableType's factory to run, and each assert
        // below does the same for its own property. One call to ClassInvariant therefore
        // materializes every identifier in the class.
        Debug.Assert(BaseVariableType != null);
        // If a factory throws, the exception escapes from the assert that reads its property. The
        // asserts after it are skipped, and their Lazy fields stay unset.
        Debug.Assert(BaseDataVariableType != null);
        Debug.Assert(PropertyType != null);
        Debug.Assert(DataTypeDescriptionType != null);
        Debug.Assert(DataTypeDictionaryType != null);
        Debug.Assert(ServerVendorCapabilityType != null);
        Debug.Assert(ServerStatusType != null);
        Debug.Assert(BuildInfoType != null);
        Debug.Assert(ServerDiagnosticsSummaryType != null);
        Debug.Assert(SamplingIntervalDiagnosticsArrayType != null);
        Debug.Assert(SamplingIntervalDiagnosticsType != null);
        Debug.Assert(SubscriptionDiagnosticsArrayType != null);
        Debug.Assert(SubscriptionDiagnosticsType != null);
        Debug.Assert(SessionDiagnosticsArrayType != null);
        Debug.Assert(SessionDiagnosticsVariableType != null);
        Debug.Assert(SessionSecurityDiagnosticsArrayType != null);
        Debug.Assert(SessionSecurityDiagnosticsType != null);
        // The asserts follow the declaration order of the properties. A property added to the
        // class gets no null check here until a matching assert is added.
        Debug.Assert(OptionSetType != null);
        Debug.Assert(SelectionListType != null);
        Debug.Assert(AudioVariableType != null);
        Debug.Assert(StateVariableType != null);
        Debug.Assert(TransitionVariableType != null);
        Debug.Assert(FiniteStateVariableType != null);
        Debug.Assert(FiniteTransitionVariableType != null);
        Debug.Assert(GuardVariableType != null);
        Debug.Assert(ExpressionGuardVariableType != null);
        Debug.Assert(ElseGuardVariableType != null);
        Debug.Assert(RationalNumberType != null);
        Debug.Assert(VectorType != null);
        Debug.Assert(ThreeDVectorType != null);
        Debug.Assert(CartesianCoordinatesType != null);
        Debug.Assert(ThreeDCartesianCoordinatesType != null);
        Debug.Assert(OrientationType != null);
        Debug.Assert(ThreeDOrientationType != null);
        Debug.Assert(FrameType != null);
        Debug.Assert(ThreeDFrameType != null);
        Debug.Assert(BitFieldType != null);
        Debug.Assert(DataItemType != null);
        Debug.Assert(BaseAnalogType != null);
        Debug.Assert(AnalogItemType != null);
        Debug.Assert(AnalogUnitType != null);
        Debug.Assert(AnalogUnitRangeType != null);
        Debug.Assert(DiscreteItemType != null);
        Debug.Assert(TwoStateDiscreteType != null);
        Debug.Assert(MultiStateDiscreteType != null);
        Debug.Assert(MultiStateValueDiscreteType != null);
        Debug.Assert(ArrayItemType != null);
        Debug.Assert(YArrayItemType != null);
        Debug.Assert(XYArrayItemType != null);
        Debug.Assert(ImageItemType != null);
        Debug.Assert(CubeItemType != null);
        Debug.Assert(NDimensionArrayItemType != null);
        Debug.Assert(TwoStateVariableType != null);
        Debug.Assert(ConditionVariableType != null);
        Debug.Assert(AlarmRateVariableType != null);
        Debug.Assert(AlarmStateVariableType != null);
        Debug.Assert(ProgramDiagnosticType != null);
        Debug.Assert(ProgramDiagnostic2Type != null);
        Debug.Assert(PubSubDiagnosticsCounterType != null);
        Debug.Assert(MultiStateDictionaryEntryDiscreteBaseType != null);
        Debug.Assert(MultiStateDictionaryEntryDiscreteType != null);
        // The list holds one assert per property, 62 in all, with none repeated, and this last one
        // covers the last declared property.
        Debug.Assert(ReferenceDescriptionVariableType != null);
    }
}
