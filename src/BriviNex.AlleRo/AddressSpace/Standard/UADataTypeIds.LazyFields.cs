namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

using System;
using System.Diagnostics;
using JetBrains.Annotations;



#pragma warning disable 1591

/// <summary>
/// Advanced class containing standard UA NodeIds representing data types (just their IDs).
/// </summary>
public static partial class UADataTypeIds
{
    /// <summary>
    /// The first read of LazyBaseDataType.Value calls UANodeId.CreateStandard(24) and stores the
    /// result inside the Lazy. Every later read returns that stored object without calling
    /// CreateStandard again. Until that first read, IsValueCreated is false and no UANodeId exists
    /// for this entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseDataType = new(() => UANodeId.CreateStandard(24));

    /// <summary>
    /// The lambda captures no variables, only the literal 26. The identifier it yields therefore
    /// depends on nothing but that constant and on what CreateStandard does with it, never on when
    /// or from where Value is first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNumber = new(() => UANodeId.CreateStandard(26));

    /// <summary>
    /// A Lazy&lt;T&gt; built from only a factory uses LazyThreadSafetyMode.ExecutionAndPublication.
    /// If two threads read Value at the same moment, one runs CreateStandard(27) and the other
    /// blocks until it finishes, then gets the same object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInteger = new(() => UANodeId.CreateStandard(27));

    /// <summary>
    /// If CreateStandard(28) throws, ExecutionAndPublication mode caches the exception. Every later
    /// read of Value rethrows it instead of retrying, so one failed build of this entry stays
    /// failed for the life of the process.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUInteger = new(() => UANodeId.CreateStandard(28));

    /// <summary>
    /// DebuggerBrowsable with DebuggerBrowsableState.Never keeps this wrapper out of the debugger's
    /// variable and watch lists for the class. It changes only what the debugger displays, not how
    /// the field is built or read at run time.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEnumeration = new(() => UANodeId.CreateStandard(29));

    /// <summary>
    /// NotNull is a JetBrains analysis annotation. It holds for the Lazy reference because the
    /// field is readonly and always assigned by its initializer, but it says nothing about what
    /// CreateStandard(1) returns through Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBoolean = new(() => UANodeId.CreateStandard(1));

    /// <summary>
    /// Because the field is static readonly, only its initializer or a static constructor of
    /// UADataTypeIds can assign it. Once type initialization ends, this Lazy instance is fixed, and
    /// so is the value it builds from 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySByte = new(() => UANodeId.CreateStandard(2));

    /// <summary>
    /// The numbers 1, 2 and 3 here happen to follow declaration order, but nothing depends on that.
    /// Each initializer builds an independent Lazy, and none reads another field, so reordering
    /// declarations changes no value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyByte = new(() => UANodeId.CreateStandard(3));

    /// <summary>
    /// The field is private, so only members of UADataTypeIds can reach it. Code outside the class
    /// cannot read this wrapper or force CreateStandard(4) to run through it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInt16 = new(() => UANodeId.CreateStandard(4));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUInt16 = new(() => UANodeId.CreateStandard(5));

    /// <summary>
    /// Type initialization of UADataTypeIds allocates this Lazy and its delegate but does not call
    /// CreateStandard(6). That call is postponed until the first read of Value, and it never
    /// happens in a process that does not read it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInt32 = new(() => UANodeId.CreateStandard(6));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUInt32 = new(() => UANodeId.CreateStandard(7));

    /// <summary>
    /// Reading LazyInt64.Value runs only CreateStandard(8). The neighbouring entries built from 7
    /// and 9 stay unbuilt until their own Value is read, because each Lazy tracks its creation on
    /// its own.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInt64 = new(() => UANodeId.CreateStandard(8));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUInt64 = new(() => UANodeId.CreateStandard(9));

    /// <summary>
    /// To add a data type, copy this pattern with both attributes, a new field name and a new
    /// number. The field must stay static, because C# rejects instance members in a static class
    /// such as UADataTypeIds.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFloat = new(() => UANodeId.CreateStandard(10));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDouble = new(() => UANodeId.CreateStandard(11));

    /// <summary>
    /// Editing the literal 12 changes the identifier only for a process that runs the edited code.
    /// Within one running process, the first object built from the factory is kept and returned for
    /// every later read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyString = new(() => UANodeId.CreateStandard(12));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDateTime = new(() => UANodeId.CreateStandard(13));

    /// <summary>
    /// The literal 14 is an int constant inside the lambda. CreateStandard receives it only once,
    /// at the moment of the first Value read, and never again for this field while the process
    /// runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGuid = new(() => UANodeId.CreateStandard(14));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyByteString = new(() => UANodeId.CreateStandard(15));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyXmlElement = new(() => UANodeId.CreateStandard(16));

    /// <summary>
    /// When the first read of Value finishes, IsValueCreated on this Lazy turns true and stays
    /// true. A second read of LazyNodeId.Value returns the object built from 17 without running the
    /// lambda.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeId = new(() => UANodeId.CreateStandard(17));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyExpandedNodeId = new(() => UANodeId.CreateStandard(18));

    /// <summary>
    /// ExecutionAndPublication mode locks only while the value is being created. Once
    /// CreateStandard(19) has returned, every later read of Value returns the stored reference
    /// without blocking any thread.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStatusCode = new(() => UANodeId.CreateStandard(19));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQualifiedName = new(() => UANodeId.CreateStandard(20));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLocalizedText = new(() => UANodeId.CreateStandard(21));

    /// <summary>
    /// The number 22 appears only inside this factory. If a second field were ever given the same
    /// number, each field would still keep its own Lazy and build its own UANodeId.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStructure = new(() => UANodeId.CreateStandard(22));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataValue = new(() => UANodeId.CreateStandard(23));

    /// <summary>
    /// Here 25 is declared after 23, while the entry built from 24 sits at the top of the list.
    /// Declaration order does not follow numeric order, and since initializers only create
    /// wrappers, the order has no effect.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDiagnosticInfo = new(() => UANodeId.CreateStandard(25));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImage = new(() => UANodeId.CreateStandard(30));

    /// <summary>
    /// The number 50 breaks the run of small numbers above. Nothing in the pattern requires the
    /// numbers to be contiguous, because CreateStandard receives each literal on its own.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDecimal = new(() => UANodeId.CreateStandard(50));

    /// <summary>
    /// This is the first entry with a three-digit number, 120. The Lazy, the two attributes and the
    /// factory shape are the same as for the small numbers, so its size changes nothing about
    /// caching or threading.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNamingRuleType = new(() => UANodeId.CreateStandard(120));

    /// <summary>
    /// The first read of LazyImageBMP.Value runs CreateStandard(2000). The next three fields use
    /// 2001, 2002 and 2003, each with its own Lazy, so reading one of the four builds only that
    /// one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImageBMP = new(() => UANodeId.CreateStandard(2000));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImageGIF = new(() => UANodeId.CreateStandard(2001));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImageJPG = new(() => UANodeId.CreateStandard(2002));

    /// <summary>
    /// A failure in CreateStandard(2003) would be cached by this Lazy alone. The entries built from
    /// 2000 to 2002 would stay readable, because no wrapper shares exception state with another.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyImagePNG = new(() => UANodeId.CreateStandard(2003));

    /// <summary>
    /// The number 16307 is passed to CreateStandard unchanged. No arithmetic or lookup happens
    /// inside the factory, so the argument for this entry is exactly the literal shown.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAudioDataType = new(() => UANodeId.CreateStandard(16307));

    /// <summary>
    /// This entry uses 12756 and is declared after an entry with the larger number 16307. Field
    /// declaration order carries no meaning for lookups, since each value is reached only through
    /// its own field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUnion = new(() => UANodeId.CreateStandard(12756));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUriString = new(() => UANodeId.CreateStandard(23751));

    /// <summary>
    /// Here 32417 lies well inside the int range, so the literal needs no suffix or cast. It
    /// reaches CreateStandard as written when Value is first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRedundantServerMode = new(() => UANodeId.CreateStandard(32417));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBitFieldMaskDataType = new(() => UANodeId.CreateStandard(11737));

    /// <summary>
    /// On first use, LazySemanticVersionString.Value passes 24263 to CreateStandard and keeps the
    /// result. Later reads on any thread return that kept object, because the Lazy publishes the
    /// value once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySemanticVersionString = new(() => UANodeId.CreateStandard(24263));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyKeyValuePair = new(() => UANodeId.CreateStandard(14533));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAdditionalParametersType = new(() => UANodeId.CreateStandard(16313));

    /// <summary>
    /// The lambda for 17548 does not run during type initialization. If nothing in the process ever
    /// reads this field's Value, no UANodeId built from 17548 is ever made.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEphemeralKeyType = new(() => UANodeId.CreateStandard(17548));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEndpointType = new(() => UANodeId.CreateStandard(15528));

    /// <summary>
    /// The entries built from 31917 and 31918 are adjacent in both number and declaration. Each
    /// still builds its own identifier only when it is read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHandle = new(() => UANodeId.CreateStandard(31917));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTrimmedString = new(() => UANodeId.CreateStandard(31918));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBitFieldDefinition = new(() => UANodeId.CreateStandard(32421));

    /// <summary>
    /// This field starts a block of consecutive numbers, 18806 through 18814. Each field in that
    /// block is independent, so reading the entry for 18810 does not build the ones before or after
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRationalNumber = new(() => UANodeId.CreateStandard(18806));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVector = new(() => UANodeId.CreateStandard(18807));

    /// <summary>
    /// Reading LazyThreeDVector.Value the first time gives CreateStandard the value 18808. A thread
    /// racing on that first read waits and then gets the same object, not a second one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDVector = new(() => UANodeId.CreateStandard(18808));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCartesianCoordinates = new(() => UANodeId.CreateStandard(18809));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDCartesianCoordinates = new(() => UANodeId.CreateStandard(18810));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOrientation = new(() => UANodeId.CreateStandard(18811));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDOrientation = new(() => UANodeId.CreateStandard(18812));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFrame = new(() => UANodeId.CreateStandard(18813));

    /// <summary>
    /// Here 18814 closes the consecutive block that began at 18806. Removing any field in the block
    /// affects only code inside UADataTypeIds that names that field, since the fields are private.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyThreeDFrame = new(() => UANodeId.CreateStandard(18814));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOpenFileMode = new(() => UANodeId.CreateStandard(11939));

    /// <summary>
    /// The number 15632 is followed by 15634 in the next field. The skipped 15633 is not referenced
    /// anywhere in this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIdentityCriteriaType = new(() => UANodeId.CreateStandard(15632));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIdentityMappingRuleType = new(() => UANodeId.CreateStandard(15634));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCurrencyUnitType = new(() => UANodeId.CreateStandard(23498));

    /// <summary>
    /// The entries built from 32434 to 32438 sit together. CreateStandard runs for each of them
    /// separately and only on its own first read, so the block costs nothing until used.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnnotationDataType = new(() => UANodeId.CreateStandard(32434));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLinearConversionDataType = new(() => UANodeId.CreateStandard(32435));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConversionLimitEnum = new(() => UANodeId.CreateStandard(32436));

    /// <summary>
    /// For LazyQuantityDimension, the first read of Value triggers CreateStandard(32438). A second
    /// read returns the same reference, so callers can hold the returned object or re-read the
    /// field and see no difference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQuantityDimension = new(() => UANodeId.CreateStandard(32438));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAlarmMask = new(() => UANodeId.CreateStandard(32251));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTrustListValidationOptions = new(() => UANodeId.CreateStandard(23564));

    /// <summary>
    /// If CreateStandard(12552) throws during the first read, every later read of this field
    /// rethrows the stored exception. The error is not cleared while the process runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTrustListMasks = new(() => UANodeId.CreateStandard(12552));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTrustListDataType = new(() => UANodeId.CreateStandard(12554));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseConfigurationDataType = new(() => UANodeId.CreateStandard(15434));

    /// <summary>
    /// The entries built from 15434, 15435 and 15436 follow each other. Type initialization still
    /// builds only three wrappers here, and no UANodeId exists until one of them is read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBaseConfigurationRecordDataType = new(() => UANodeId.CreateStandard(15435));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCertificateGroupDataType = new(() => UANodeId.CreateStandard(15436));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConfigurationUpdateTargetType = new(() => UANodeId.CreateStandard(15538));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConfigurationUpdateType = new(() => UANodeId.CreateStandard(15539));

    /// <summary>
    /// Here 32285 is declared between 15539 and 23743, again out of numeric order. No field reads
    /// another during initialization, so the placement cannot affect any value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransactionErrorType = new(() => UANodeId.CreateStandard(32285));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyApplicationConfigurationDataType = new(() => UANodeId.CreateStandard(23743));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyApplicationIdentityDataType = new(() => UANodeId.CreateStandard(15556));

    /// <summary>
    /// This wrapper is created once per process during type initialization of UADataTypeIds. After
    /// that, the only work left is the single CreateStandard(15557) call on first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEndpointDataType = new(() => UANodeId.CreateStandard(15557));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerEndpointDataType = new(() => UANodeId.CreateStandard(15558));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySecuritySettingsDataType = new(() => UANodeId.CreateStandard(15559));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserTokenSettingsDataType = new(() => UANodeId.CreateStandard(15560));

    /// <summary>
    /// The first read of LazyServiceCertificateDataType.Value runs CreateStandard(23724). The
    /// NotNull annotation above covers the wrapper reference and nothing that comes back from that
    /// call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServiceCertificateDataType = new(() => UANodeId.CreateStandard(23724));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAuthorizationServiceConfigurationDataType = new(() => UANodeId.CreateStandard(23744));

    /// <summary>
    /// This field builds from 17861, while the field named LazyDecimal builds from 50. Similar
    /// names do not link two entries; each has its own number and its own cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDecimalDataType = new(() => UANodeId.CreateStandard(17861));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeSchemaHeader = new(() => UANodeId.CreateStandard(15534));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeDescription = new(() => UANodeId.CreateStandard(14525));

    /// <summary>
    /// The entries built from 15487 and 15488 sit next to each other. Each Lazy keeps its own lock
    /// for creation, so building one never waits on the other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStructureDescription = new(() => UANodeId.CreateStandard(15487));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEnumDescription = new(() => UANodeId.CreateStandard(15488));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySimpleTypeDescription = new(() => UANodeId.CreateStandard(15005));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUABinaryFileDataType = new(() => UANodeId.CreateStandard(15006));

    /// <summary>
    /// The block 24105, 24106, 24107 uses consecutive numbers. The first read of any one of them
    /// calls CreateStandard just once with that field's number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPortableQualifiedName = new(() => UANodeId.CreateStandard(24105));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPortableNodeId = new(() => UANodeId.CreateStandard(24106));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUnsignedRationalNumber = new(() => UANodeId.CreateStandard(24107));

    /// <summary>
    /// Reading this field before any other is valid. No entry needs another entry to be built
    /// first, because every factory calls only CreateStandard with a constant.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubState = new(() => UANodeId.CreateStandard(14647));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetMetaDataType = new(() => UANodeId.CreateStandard(14523));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFieldMetaData = new(() => UANodeId.CreateStandard(14524));

    /// <summary>
    /// DebuggerBrowsable Never on this field means a debugger view of UADataTypeIds will not list
    /// LazyDataSetFieldFlags. It does not stop code from reading the field or its Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetFieldFlags = new(() => UANodeId.CreateStandard(15904));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConfigurationVersionDataType = new(() => UANodeId.CreateStandard(14593));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedDataSetDataType = new(() => UANodeId.CreateStandard(15578));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedDataSetSourceDataType = new(() => UANodeId.CreateStandard(15580));

    /// <summary>
    /// Here 14273 is declared between 15581-range neighbours. Reordering these lines would move
    /// nothing at run time, because every initializer only stores a new Lazy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedVariableDataType = new(() => UANodeId.CreateStandard(14273));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedDataItemsDataType = new(() => UANodeId.CreateStandard(15581));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedEventsDataType = new(() => UANodeId.CreateStandard(15582));

    /// <summary>
    /// The first read of Value for this field runs CreateStandard(25269) and caches the result. The
    /// later field built from 25270 is unrelated and stays unbuilt until read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedDataSetCustomSourceDataType = new(() => UANodeId.CreateStandard(25269));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyActionTargetDataType = new(() => UANodeId.CreateStandard(18593));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedActionDataType = new(() => UANodeId.CreateStandard(18594));

    /// <summary>
    /// This is the third entry in the run 18593, 18594, 18595. After it the run skips to 18597, and
    /// no field in the class uses 18596.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyActionState = new(() => UANodeId.CreateStandard(18595));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyActionMethodDataType = new(() => UANodeId.CreateStandard(18597));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishedActionMethodDataType = new(() => UANodeId.CreateStandard(18793));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetFieldContentMask = new(() => UANodeId.CreateStandard(15583));

    /// <summary>
    /// Once built, the UANodeId from 15597 stays referenced by this static Lazy, so it stays alive
    /// for as long as the UADataTypeIds type is loaded.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetWriterDataType = new(() => UANodeId.CreateStandard(15597));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetWriterTransportDataType = new(() => UANodeId.CreateStandard(15598));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetWriterMessageDataType = new(() => UANodeId.CreateStandard(15605));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubGroupDataType = new(() => UANodeId.CreateStandard(15609));

    /// <summary>
    /// Here 15480 is declared after 15609 and before 15611, again out of numeric order. Only the
    /// pairing of field and number matters, and this field always pairs with 15480.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriterGroupDataType = new(() => UANodeId.CreateStandard(15480));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriterGroupTransportDataType = new(() => UANodeId.CreateStandard(15611));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriterGroupMessageDataType = new(() => UANodeId.CreateStandard(15616));

    /// <summary>
    /// Two threads reading LazyPubSubConnectionDataType.Value for the first time at once trigger
    /// one CreateStandard(15617) call. The second thread receives the object the first one built.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConnectionDataType = new(() => UANodeId.CreateStandard(15617));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyConnectionTransportDataType = new(() => UANodeId.CreateStandard(15618));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNetworkAddressDataType = new(() => UANodeId.CreateStandard(15502));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNetworkAddressUrlDataType = new(() => UANodeId.CreateStandard(15510));

    /// <summary>
    /// The entries built from 15520 to 15623 around here are declared out of numeric order. A new
    /// entry can go at any position in the class without affecting the existing ones.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReaderGroupDataType = new(() => UANodeId.CreateStandard(15520));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReaderGroupTransportDataType = new(() => UANodeId.CreateStandard(15621));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReaderGroupMessageDataType = new(() => UANodeId.CreateStandard(15622));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetReaderDataType = new(() => UANodeId.CreateStandard(15623));

    /// <summary>
    /// Because the lambda is fixed at compile time, nothing can change the number 15628 while the
    /// process runs. Only an edit to this literal changes what the field builds.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetReaderTransportDataType = new(() => UANodeId.CreateStandard(15628));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetReaderMessageDataType = new(() => UANodeId.CreateStandard(15629));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscribedDataSetDataType = new(() => UANodeId.CreateStandard(15630));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTargetVariablesDataType = new(() => UANodeId.CreateStandard(15631));

    /// <summary>
    /// The first read of this field calls CreateStandard(14744). If that call throws, readers of
    /// this field keep getting the cached exception while all other fields work as usual.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFieldTargetDataType = new(() => UANodeId.CreateStandard(14744));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOverrideValueHandling = new(() => UANodeId.CreateStandard(15874));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscribedDataSetMirrorDataType = new(() => UANodeId.CreateStandard(15635));

    /// <summary>
    /// Like every field in the class, this one is both readonly and initialized inline. The NotNull
    /// annotation on the wrapper reference therefore holds from type initialization onward.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConfigurationDataType = new(() => UANodeId.CreateStandard(15530));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStandaloneSubscribedDataSetRefDataType = new(() => UANodeId.CreateStandard(23599));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStandaloneSubscribedDataSetDataType = new(() => UANodeId.CreateStandard(23600));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySecurityGroupDataType = new(() => UANodeId.CreateStandard(23601));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubKeyPushTargetDataType = new(() => UANodeId.CreateStandard(25270));

    /// <summary>
    /// The number 23602 is declared after 23601 and 25270, so the class's declaration order does
    /// not sort by number. A search for a number must scan the literals, not rely on position.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConfiguration2DataType = new(() => UANodeId.CreateStandard(23602));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataSetOrderingType = new(() => UANodeId.CreateStandard(20408));

    /// <summary>
    /// The first read of LazyUadpNetworkMessageContentMask.Value passes 15642 to CreateStandard.
    /// The entries built from 15645 and above are separate and are not built by this read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUadpNetworkMessageContentMask = new(() => UANodeId.CreateStandard(15642));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUadpWriterGroupMessageDataType = new(() => UANodeId.CreateStandard(15645));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUadpDataSetMessageContentMask = new(() => UANodeId.CreateStandard(15646));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUadpDataSetWriterMessageDataType = new(() => UANodeId.CreateStandard(15652));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUadpDataSetReaderMessageDataType = new(() => UANodeId.CreateStandard(15653));

    /// <summary>
    /// The entries built from 15654 to 15665 sit in a cluster. Reading all of them causes one
    /// CreateStandard call per field, and repeated reads add no further calls.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonNetworkMessageContentMask = new(() => UANodeId.CreateStandard(15654));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonWriterGroupMessageDataType = new(() => UANodeId.CreateStandard(15657));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonDataSetMessageContentMask = new(() => UANodeId.CreateStandard(15658));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonDataSetWriterMessageDataType = new(() => UANodeId.CreateStandard(15664));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonDataSetReaderMessageDataType = new(() => UANodeId.CreateStandard(15665));

    /// <summary>
    /// The entries built from 23603 to 23609 skip 23606 and 23607. The class references only the
    /// numbers written in its factories.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQosDataType = new(() => UANodeId.CreateStandard(23603));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransmitQosDataType = new(() => UANodeId.CreateStandard(23604));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransmitQosPriorityDataType = new(() => UANodeId.CreateStandard(23605));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReceiveQosDataType = new(() => UANodeId.CreateStandard(23608));

    /// <summary>
    /// After CreateStandard(23609) returns, the Lazy stores the value and drops its reference to
    /// the factory delegate, so the lambda is not kept around.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReceiveQosPriorityDataType = new(() => UANodeId.CreateStandard(23609));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDatagramConnectionTransportDataType = new(() => UANodeId.CreateStandard(17467));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDatagramConnectionTransport2DataType = new(() => UANodeId.CreateStandard(23612));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDatagramWriterGroupTransportDataType = new(() => UANodeId.CreateStandard(15532));

    /// <summary>
    /// Here 23613 comes right after 15532 in declaration order. Since each Lazy is independent,
    /// placing related entries next to each other has no effect on behaviour.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDatagramWriterGroupTransport2DataType = new(() => UANodeId.CreateStandard(23613));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDatagramDataSetReaderTransportDataType = new(() => UANodeId.CreateStandard(23614));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDtlsPubSubConnectionDataType = new(() => UANodeId.CreateStandard(18794));

    /// <summary>
    /// The number 15007 is passed as written on the first read of this field. The neighbouring
    /// 15008 builds separately, so a failure in one never blocks the other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrokerConnectionTransportDataType = new(() => UANodeId.CreateStandard(15007));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrokerTransportQualityOfService = new(() => UANodeId.CreateStandard(15008));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrokerWriterGroupTransportDataType = new(() => UANodeId.CreateStandard(15667));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrokerDataSetWriterTransportDataType = new(() => UANodeId.CreateStandard(15669));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrokerDataSetReaderTransportDataType = new(() => UANodeId.CreateStandard(15670));

    /// <summary>
    /// The entries built from 25517, 25519 and 25520 skip 25518. The first read of this field sends
    /// only 25517 to CreateStandard.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConfigurationRefMask = new(() => UANodeId.CreateStandard(25517));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConfigurationRefDataType = new(() => UANodeId.CreateStandard(25519));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubConfigurationValueDataType = new(() => UANodeId.CreateStandard(25520));

    /// <summary>
    /// Type initialization fails only if constructing a Lazy fails. CreateStandard(19723) cannot
    /// fail during that phase, because it does not run until the first read of Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDiagnosticsLevel = new(() => UANodeId.CreateStandard(19723));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPubSubDiagnosticsCounterClassification = new(() => UANodeId.CreateStandard(19730));

    /// <summary>
    /// This field starts the consecutive run 19311 through 19322. Each entry in the run has its own
    /// Lazy, so reading one costs exactly one CreateStandard call at most.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonNetworkMessage = new(() => UANodeId.CreateStandard(19311));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonDataSetMessage = new(() => UANodeId.CreateStandard(19312));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonDataSetMetaDataMessage = new(() => UANodeId.CreateStandard(19313));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonApplicationDescriptionMessage = new(() => UANodeId.CreateStandard(19314));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonServerEndpointsMessage = new(() => UANodeId.CreateStandard(19315));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonStatusMessage = new(() => UANodeId.CreateStandard(19316));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonPubSubConnectionMessage = new(() => UANodeId.CreateStandard(19317));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonActionMetaDataMessage = new(() => UANodeId.CreateStandard(19318));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonActionResponderMessage = new(() => UANodeId.CreateStandard(19319));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonActionNetworkMessage = new(() => UANodeId.CreateStandard(19320));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonActionRequestMessage = new(() => UANodeId.CreateStandard(19321));

    /// <summary>
    /// Here 19322 ends the consecutive run that began with 19311. Repeated reads of
    /// LazyJsonActionResponseMessage.Value after the first one never call CreateStandard(19322)
    /// again.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyJsonActionResponseMessage = new(() => UANodeId.CreateStandard(19322));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAliasNameDataType = new(() => UANodeId.CreateStandard(23468));

    /// <summary>
    /// The entries built from 24277, 24279 and 24281 step by two. This field's factory uses only
    /// 24277, with no computation from its neighbours.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPasswordOptionsMask = new(() => UANodeId.CreateStandard(24277));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserConfigurationMask = new(() => UANodeId.CreateStandard(24279));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserManagementDataType = new(() => UANodeId.CreateStandard(24281));

    /// <summary>
    /// The first read of Value for LazyEncodedTicket runs CreateStandard(25726). Its static
    /// readonly field keeps the same wrapper, and so the same cached result, for the whole run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEncodedTicket = new(() => UANodeId.CreateStandard(25726));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDuplex = new(() => UANodeId.CreateStandard(24210));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInterfaceAdminStatus = new(() => UANodeId.CreateStandard(24212));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInterfaceOperStatus = new(() => UANodeId.CreateStandard(24214));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNegotiationStatus = new(() => UANodeId.CreateStandard(24216));

    /// <summary>
    /// The run 24210 to 24224 steps by two, and this field takes 24218. Every field in that run is
    /// private, so only code inside UADataTypeIds can trigger its creation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTsnFailureCode = new(() => UANodeId.CreateStandard(24218));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTsnStreamState = new(() => UANodeId.CreateStandard(24220));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTsnTalkerStatus = new(() => UANodeId.CreateStandard(24222));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTsnListenerStatus = new(() => UANodeId.CreateStandard(24224));

    /// <summary>
    /// The entries built from 18947, 18949 and 18951 step by two, and the following ones run 18953
    /// to 18956. Each field still holds just one literal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyChassisIdSubtype = new(() => UANodeId.CreateStandard(18947));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPortIdSubtype = new(() => UANodeId.CreateStandard(18949));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyManAddrIfSubtype = new(() => UANodeId.CreateStandard(18951));

    /// <summary>
    /// Here 25220 sits between 18951 and 18953, out of numeric order. Because initializers have no
    /// side effects beyond allocating a Lazy, the position is harmless.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPriorityMappingEntryType = new(() => UANodeId.CreateStandard(25220));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLldpManagementAddressTxPortType = new(() => UANodeId.CreateStandard(18953));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLldpManagementAddressType = new(() => UANodeId.CreateStandard(18954));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLldpTlvType = new(() => UANodeId.CreateStandard(18955));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLldpSystemCapabilitiesMap = new(() => UANodeId.CreateStandard(18956));

    /// <summary>
    /// This field builds from 32659 and the next one from 32660. Reading either one leaves the
    /// other's IsValueCreated false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceDescriptionDataType = new(() => UANodeId.CreateStandard(32659));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceListEntryDataType = new(() => UANodeId.CreateStandard(32660));

    /// <summary>
    /// The first read of LazyLogRecord.Value runs CreateStandard(19361). The field built from 19745
    /// onward is separate, and its first read causes its own single call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLogRecord = new(() => UANodeId.CreateStandard(19361));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLogRecordsDataType = new(() => UANodeId.CreateStandard(19745));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySpanContextDataType = new(() => UANodeId.CreateStandard(19746));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTraceContextDataType = new(() => UANodeId.CreateStandard(19747));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNameValuePair = new(() => UANodeId.CreateStandard(19748));

    /// <summary>
    /// Here 19749 ends the run that began at 19745. As with every field, ExecutionAndPublication
    /// mode ensures that concurrent first reads produce one object, not several.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLogRecordMask = new(() => UANodeId.CreateStandard(19749));

    /// <summary>
    /// The number 256 opens a group of small numbers after the large ones above. The size of the
    /// literal has no bearing on caching, threading or when the factory runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIdType = new(() => UANodeId.CreateStandard(256));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeClass = new(() => UANodeId.CreateStandard(257));

    /// <summary>
    /// This field builds from 94 and is declared after an entry built from 257. Only the field name
    /// ties callers to this number, so renaming the field would break those references while the
    /// number stays as it is.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPermissionType = new(() => UANodeId.CreateStandard(94));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAccessLevelType = new(() => UANodeId.CreateStandard(15031));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAccessLevelExType = new(() => UANodeId.CreateStandard(15406));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEventNotifierType = new(() => UANodeId.CreateStandard(15033));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAccessRestrictionType = new(() => UANodeId.CreateStandard(95));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRolePermissionType = new(() => UANodeId.CreateStandard(96));

    /// <summary>
    /// The first read of Value runs CreateStandard(97). Fields built from 98, 99, 100 and 101
    /// follow, but in a different declaration order, and each builds only on its own read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeDefinition = new(() => UANodeId.CreateStandard(97));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStructureType = new(() => UANodeId.CreateStandard(98));

    /// <summary>
    /// This field, built from 101, is declared before the fields built from 99 and 100. Because no
    /// initializer reads another field, putting a larger number first changes nothing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStructureField = new(() => UANodeId.CreateStandard(101));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStructureDefinition = new(() => UANodeId.CreateStandard(99));

    /// <summary>
    /// The field built from 100 completes the small group 97 to 102 that is split across this area.
    /// Its factory runs at most once per process, on its first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEnumDefinition = new(() => UANodeId.CreateStandard(100));

    /// <summary>
    /// This field builds from 258 and the next from 11879, far apart in value. No relation between
    /// field position and number is needed by the Lazy pattern.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNode = new(() => UANodeId.CreateStandard(258));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyInstanceNode = new(() => UANodeId.CreateStandard(11879));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTypeNode = new(() => UANodeId.CreateStandard(11880));

    /// <summary>
    /// The entries built from 261 to 285 step by three. The first read of this field calls
    /// CreateStandard(261) and stores the result for all later reads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyObjectNode = new(() => UANodeId.CreateStandard(261));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyObjectTypeNode = new(() => UANodeId.CreateStandard(264));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVariableNode = new(() => UANodeId.CreateStandard(267));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVariableTypeNode = new(() => UANodeId.CreateStandard(270));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceTypeNode = new(() => UANodeId.CreateStandard(273));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMethodNode = new(() => UANodeId.CreateStandard(276));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyViewNode = new(() => UANodeId.CreateStandard(279));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeNode = new(() => UANodeId.CreateStandard(282));

    /// <summary>
    /// Here 285 ends the group that steps by three from 261. Any of these fields can be read first,
    /// in any order, without affecting the others.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceNode = new(() => UANodeId.CreateStandard(285));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyArgument = new(() => UANodeId.CreateStandard(296));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEnumValueType = new(() => UANodeId.CreateStandard(7594));

    /// <summary>
    /// This field builds from 102 and is declared after 7594. If CreateStandard(102) throws on
    /// first read, only this field keeps rethrowing that exception.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEnumField = new(() => UANodeId.CreateStandard(102));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOptionSet = new(() => UANodeId.CreateStandard(12755));

    /// <summary>
    /// The run 12877 through 12881 covers five consecutive numbers in five fields. Reading all five
    /// triggers five separate CreateStandard calls, one per field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNormalizedString = new(() => UANodeId.CreateStandard(12877));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDecimalString = new(() => UANodeId.CreateStandard(12878));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDurationString = new(() => UANodeId.CreateStandard(12879));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTimeString = new(() => UANodeId.CreateStandard(12880));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDateString = new(() => UANodeId.CreateStandard(12881));

    /// <summary>
    /// The first read of LazyDuration.Value runs CreateStandard(290). Any later read on any thread
    /// returns that same reference from the Lazy's stored value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDuration = new(() => UANodeId.CreateStandard(290));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUtcTime = new(() => UANodeId.CreateStandard(294));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLocaleId = new(() => UANodeId.CreateStandard(295));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTimeZoneDataType = new(() => UANodeId.CreateStandard(8912));

    /// <summary>
    /// The number 17588 sits between 8912 and 288 in declaration order. The class keeps no index or
    /// map of numbers, so only the field name reaches this entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIndex = new(() => UANodeId.CreateStandard(17588));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIntegerId = new(() => UANodeId.CreateStandard(288));

    /// <summary>
    /// This field builds from 307 and the next from 308. Each wrapper stays unbuilt until read, so
    /// listing many fields adds allocation cost at type initialization but no CreateStandard calls.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyApplicationType = new(() => UANodeId.CreateStandard(307));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyApplicationDescription = new(() => UANodeId.CreateStandard(308));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRequestHeader = new(() => UANodeId.CreateStandard(389));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyResponseHeader = new(() => UANodeId.CreateStandard(392));

    /// <summary>
    /// Here 20998 is declared between 392 and 395. The first read of this field runs
    /// CreateStandard(20998) and caches it like every other entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVersionTime = new(() => UANodeId.CreateStandard(20998));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServiceFault = new(() => UANodeId.CreateStandard(395));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionlessInvokeRequestType = new(() => UANodeId.CreateStandard(15901));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionlessInvokeResponseType = new(() => UANodeId.CreateStandard(20999));

    /// <summary>
    /// The entries built from 420 and 423 step by three. Reading one sends only its own number to
    /// CreateStandard and leaves the other untouched.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFindServersRequest = new(() => UANodeId.CreateStandard(420));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFindServersResponse = new(() => UANodeId.CreateStandard(423));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerOnNetwork = new(() => UANodeId.CreateStandard(12189));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFindServersOnNetworkRequest = new(() => UANodeId.CreateStandard(12190));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFindServersOnNetworkResponse = new(() => UANodeId.CreateStandard(12191));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyApplicationInstanceCertificate = new(() => UANodeId.CreateStandard(311));

    /// <summary>
    /// The entries built from 302, 303 and 304 are consecutive. For this field, the first read
    /// calls CreateStandard(302) once, and later reads return the kept object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMessageSecurityMode = new(() => UANodeId.CreateStandard(302));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserTokenType = new(() => UANodeId.CreateStandard(303));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserTokenPolicy = new(() => UANodeId.CreateStandard(304));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEndpointDescription = new(() => UANodeId.CreateStandard(312));

    /// <summary>
    /// Here 426 is followed by 429 and 432. Each field's lambda holds its literal, so no shared
    /// counter or base value links them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGetEndpointsRequest = new(() => UANodeId.CreateStandard(426));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGetEndpointsResponse = new(() => UANodeId.CreateStandard(429));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisteredServer = new(() => UANodeId.CreateStandard(432));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterServerRequest = new(() => UANodeId.CreateStandard(435));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterServerResponse = new(() => UANodeId.CreateStandard(438));

    /// <summary>
    /// The entries built from 12890 and 12891 are declared between 438 and 12193. Because the
    /// fields are independent, this grouping is only a matter of layout.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDiscoveryConfiguration = new(() => UANodeId.CreateStandard(12890));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMdnsDiscoveryConfiguration = new(() => UANodeId.CreateStandard(12891));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterServer2Request = new(() => UANodeId.CreateStandard(12193));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterServer2Response = new(() => UANodeId.CreateStandard(12194));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySecurityTokenRequestType = new(() => UANodeId.CreateStandard(315));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyChannelSecurityToken = new(() => UANodeId.CreateStandard(441));

    /// <summary>
    /// The first read of Value runs CreateStandard(444). A concurrent first reader blocks briefly
    /// and then receives the same instance, because the Lazy publishes exactly one result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOpenSecureChannelRequest = new(() => UANodeId.CreateStandard(444));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyOpenSecureChannelResponse = new(() => UANodeId.CreateStandard(447));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCloseSecureChannelRequest = new(() => UANodeId.CreateStandard(450));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCloseSecureChannelResponse = new(() => UANodeId.CreateStandard(453));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySignedSoftwareCertificate = new(() => UANodeId.CreateStandard(344));

    /// <summary>
    /// This field builds from 388 and sits between 344 and 456. A failure building it is cached for
    /// this field alone and does not spread to its neighbours.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionAuthenticationToken = new(() => UANodeId.CreateStandard(388));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySignatureData = new(() => UANodeId.CreateStandard(456));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateSessionRequest = new(() => UANodeId.CreateStandard(459));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateSessionResponse = new(() => UANodeId.CreateStandard(462));

    /// <summary>
    /// The run 316, 319, 322, 325 then jumps to 938. The pattern never checks numbers for gaps or
    /// order, so values like 938 fit the same form.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserIdentityToken = new(() => UANodeId.CreateStandard(316));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnonymousIdentityToken = new(() => UANodeId.CreateStandard(319));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUserNameIdentityToken = new(() => UANodeId.CreateStandard(322));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyX509IdentityToken = new(() => UANodeId.CreateStandard(325));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyIssuedIdentityToken = new(() => UANodeId.CreateStandard(938));

    /// <summary>
    /// The entries built from 17545 and 17546 are adjacent. Each one's first read calls
    /// CreateStandard just once with its own literal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRsaEncryptedSecret = new(() => UANodeId.CreateStandard(17545));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEccEncryptedSecret = new(() => UANodeId.CreateStandard(17546));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyActivateSessionRequest = new(() => UANodeId.CreateStandard(465));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyActivateSessionResponse = new(() => UANodeId.CreateStandard(468));

    /// <summary>
    /// Here 471 is followed by 474, 477 and 480. Reading this field never builds any of those,
    /// because each has a separate Lazy instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCloseSessionRequest = new(() => UANodeId.CreateStandard(471));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCloseSessionResponse = new(() => UANodeId.CreateStandard(474));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCancelRequest = new(() => UANodeId.CreateStandard(477));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCancelResponse = new(() => UANodeId.CreateStandard(480));

    /// <summary>
    /// The first read of LazyNodeAttributesMask.Value calls CreateStandard(348). After that,
    /// IsValueCreated stays true for the rest of the process.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeAttributesMask = new(() => UANodeId.CreateStandard(348));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeAttributes = new(() => UANodeId.CreateStandard(349));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyObjectAttributes = new(() => UANodeId.CreateStandard(352));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVariableAttributes = new(() => UANodeId.CreateStandard(355));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMethodAttributes = new(() => UANodeId.CreateStandard(358));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyObjectTypeAttributes = new(() => UANodeId.CreateStandard(361));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyVariableTypeAttributes = new(() => UANodeId.CreateStandard(364));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceTypeAttributes = new(() => UANodeId.CreateStandard(367));

    /// <summary>
    /// The entries built from 349 to 373 step by three. This field takes 370, and its Lazy builds
    /// that identifier on first read only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataTypeAttributes = new(() => UANodeId.CreateStandard(370));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyViewAttributes = new(() => UANodeId.CreateStandard(373));

    /// <summary>
    /// Here 17606 and 17607 appear among three-digit numbers. Declaration position does not matter,
    /// because initializers never compare or combine the literals.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGenericAttributeValue = new(() => UANodeId.CreateStandard(17606));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyGenericAttributes = new(() => UANodeId.CreateStandard(17607));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddNodesItem = new(() => UANodeId.CreateStandard(376));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddNodesResult = new(() => UANodeId.CreateStandard(483));

    /// <summary>
    /// The first read of Value runs CreateStandard(486). The object built is kept by the static
    /// readonly field's Lazy for as long as the type stays loaded.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddNodesRequest = new(() => UANodeId.CreateStandard(486));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddNodesResponse = new(() => UANodeId.CreateStandard(489));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddReferencesItem = new(() => UANodeId.CreateStandard(379));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddReferencesRequest = new(() => UANodeId.CreateStandard(492));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAddReferencesResponse = new(() => UANodeId.CreateStandard(495));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteNodesItem = new(() => UANodeId.CreateStandard(382));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteNodesRequest = new(() => UANodeId.CreateStandard(498));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteNodesResponse = new(() => UANodeId.CreateStandard(501));

    /// <summary>
    /// This field builds from 385 and is declared after 501. A field's place in the list has no
    /// link to its number, so new fields can be appended anywhere.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteReferencesItem = new(() => UANodeId.CreateStandard(385));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteReferencesRequest = new(() => UANodeId.CreateStandard(504));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteReferencesResponse = new(() => UANodeId.CreateStandard(507));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAttributeWriteMask = new(() => UANodeId.CreateStandard(347));

    /// <summary>
    /// The entries built from 510, 511 and 514 are irregularly spaced. Each factory passes its
    /// literal as written, with no offset added.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseDirection = new(() => UANodeId.CreateStandard(510));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyViewDescription = new(() => UANodeId.CreateStandard(511));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseDescription = new(() => UANodeId.CreateStandard(514));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseResultMask = new(() => UANodeId.CreateStandard(517));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReferenceDescription = new(() => UANodeId.CreateStandard(518));

    /// <summary>
    /// The first read of LazyContinuationPoint.Value calls CreateStandard(521). A second read, on
    /// any thread, returns the same object without another call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyContinuationPoint = new(() => UANodeId.CreateStandard(521));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseResult = new(() => UANodeId.CreateStandard(522));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseRequest = new(() => UANodeId.CreateStandard(525));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseResponse = new(() => UANodeId.CreateStandard(528));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseNextRequest = new(() => UANodeId.CreateStandard(531));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowseNextResponse = new(() => UANodeId.CreateStandard(534));

    /// <summary>
    /// The entries from 537 to 555 step by three. This field builds from 537, and only its own
    /// first read makes that happen.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRelativePathElement = new(() => UANodeId.CreateStandard(537));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRelativePath = new(() => UANodeId.CreateStandard(540));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowsePath = new(() => UANodeId.CreateStandard(543));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowsePathTarget = new(() => UANodeId.CreateStandard(546));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBrowsePathResult = new(() => UANodeId.CreateStandard(549));

    /// <summary>
    /// Here 552 is passed to CreateStandard on the first read. If that throws, later reads rethrow
    /// the cached exception instead of trying again.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTranslateBrowsePathsToNodeIdsRequest = new(() => UANodeId.CreateStandard(552));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTranslateBrowsePathsToNodeIdsResponse = new(() => UANodeId.CreateStandard(555));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterNodesRequest = new(() => UANodeId.CreateStandard(558));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRegisterNodesResponse = new(() => UANodeId.CreateStandard(561));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUnregisterNodesRequest = new(() => UANodeId.CreateStandard(564));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUnregisterNodesResponse = new(() => UANodeId.CreateStandard(567));

    /// <summary>
    /// This field builds from 289 and is declared after 567, while 291 follows. Numeric order again
    /// differs from declaration order, with no effect on results.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCounter = new(() => UANodeId.CreateStandard(289));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNumericRange = new(() => UANodeId.CreateStandard(291));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEndpointConfiguration = new(() => UANodeId.CreateStandard(331));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryDataDescription = new(() => UANodeId.CreateStandard(570));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeTypeDescription = new(() => UANodeId.CreateStandard(573));

    /// <summary>
    /// The entries built from 576 and 577 are consecutive, but 573 and 580 around them are not.
    /// Each Lazy stands alone whatever the spacing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFilterOperator = new(() => UANodeId.CreateStandard(576));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryDataSet = new(() => UANodeId.CreateStandard(577));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNodeReference = new(() => UANodeId.CreateStandard(580));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyContentFilterElement = new(() => UANodeId.CreateStandard(583));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyContentFilter = new(() => UANodeId.CreateStandard(586));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyFilterOperand = new(() => UANodeId.CreateStandard(589));

    /// <summary>
    /// The first read of LazyElementOperand.Value calls CreateStandard(592). The other operand
    /// entries, built from 595, 598 and 601, stay unbuilt until read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyElementOperand = new(() => UANodeId.CreateStandard(592));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyLiteralOperand = new(() => UANodeId.CreateStandard(595));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAttributeOperand = new(() => UANodeId.CreateStandard(598));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySimpleAttributeOperand = new(() => UANodeId.CreateStandard(601));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyContentFilterElementResult = new(() => UANodeId.CreateStandard(604));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyContentFilterResult = new(() => UANodeId.CreateStandard(607));

    /// <summary>
    /// Here 610 is followed by 613 to 622. Reading this field triggers exactly one CreateStandard
    /// call over the whole run of the process.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyParsingResult = new(() => UANodeId.CreateStandard(610));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryFirstRequest = new(() => UANodeId.CreateStandard(613));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryFirstResponse = new(() => UANodeId.CreateStandard(616));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryNextRequest = new(() => UANodeId.CreateStandard(619));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyQueryNextResponse = new(() => UANodeId.CreateStandard(622));

    /// <summary>
    /// The entries built from 625 and 626 are consecutive. This field's Lazy builds from 625 only,
    /// and caches it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTimestampsToReturn = new(() => UANodeId.CreateStandard(625));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadValueId = new(() => UANodeId.CreateStandard(626));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadRequest = new(() => UANodeId.CreateStandard(629));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadResponse = new(() => UANodeId.CreateStandard(632));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryReadValueId = new(() => UANodeId.CreateStandard(635));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryReadResult = new(() => UANodeId.CreateStandard(638));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryReadDetails = new(() => UANodeId.CreateStandard(641));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadEventDetails = new(() => UANodeId.CreateStandard(644));

    /// <summary>
    /// This field builds from 32799 and is declared after 644. The first read sends 32799 to
    /// CreateStandard, and the result is kept for all later reads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadEventDetails2 = new(() => UANodeId.CreateStandard(32799));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySortOrderType = new(() => UANodeId.CreateStandard(18646));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySortRuleElement = new(() => UANodeId.CreateStandard(18648));

    /// <summary>
    /// The entries built from 18646, 18648 and 18649 skip 18647. This field's factory holds 18649
    /// and nothing else.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadEventDetailsSorted = new(() => UANodeId.CreateStandard(18649));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadRawModifiedDetails = new(() => UANodeId.CreateStandard(647));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadProcessedDetails = new(() => UANodeId.CreateStandard(650));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadAtTimeDetails = new(() => UANodeId.CreateStandard(653));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyReadAnnotationDataDetails = new(() => UANodeId.CreateStandard(23497));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryData = new(() => UANodeId.CreateStandard(656));

    /// <summary>
    /// Here 11216 and 11217 sit between 656 and 659. Being adjacent in the list has no effect,
    /// since each wrapper builds on its own.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModificationInfo = new(() => UANodeId.CreateStandard(11216));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryModifiedData = new(() => UANodeId.CreateStandard(11217));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryEvent = new(() => UANodeId.CreateStandard(659));

    /// <summary>
    /// The first read of Value runs CreateStandard(32824). The field sits between 659 and 662, and
    /// no code here depends on that placement.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryModifiedEvent = new(() => UANodeId.CreateStandard(32824));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryReadRequest = new(() => UANodeId.CreateStandard(662));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryReadResponse = new(() => UANodeId.CreateStandard(665));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriteValue = new(() => UANodeId.CreateStandard(668));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriteRequest = new(() => UANodeId.CreateStandard(671));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyWriteResponse = new(() => UANodeId.CreateStandard(674));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryUpdateDetails = new(() => UANodeId.CreateStandard(677));

    /// <summary>
    /// The entries built from 11234, 11293 and 11295 sit among three-digit numbers. Each factory
    /// passes its literal unchanged on first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryUpdateType = new(() => UANodeId.CreateStandard(11234));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPerformUpdateType = new(() => UANodeId.CreateStandard(11293));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUpdateDataDetails = new(() => UANodeId.CreateStandard(680));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUpdateStructureDataDetails = new(() => UANodeId.CreateStandard(11295));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyUpdateEventDetails = new(() => UANodeId.CreateStandard(683));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteRawModifiedDetails = new(() => UANodeId.CreateStandard(686));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteAtTimeDetails = new(() => UANodeId.CreateStandard(689));

    /// <summary>
    /// This field builds from 692. A thread that reads it while another thread is still building it
    /// waits for that build and then returns the same object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteEventDetails = new(() => UANodeId.CreateStandard(692));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryUpdateResult = new(() => UANodeId.CreateStandard(695));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryUpdateRequest = new(() => UANodeId.CreateStandard(698));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryUpdateResponse = new(() => UANodeId.CreateStandard(701));

    /// <summary>
    /// The entries from 704 to 713 step by three. The first read of this field calls
    /// CreateStandard(704) and no other number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCallMethodRequest = new(() => UANodeId.CreateStandard(704));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCallMethodResult = new(() => UANodeId.CreateStandard(707));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCallRequest = new(() => UANodeId.CreateStandard(710));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCallResponse = new(() => UANodeId.CreateStandard(713));

    /// <summary>
    /// The entries built from 716, 717, 718 and 719 are consecutive. Each keeps its own cache, so
    /// reading this one leaves the next three unbuilt.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoringMode = new(() => UANodeId.CreateStandard(716));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataChangeTrigger = new(() => UANodeId.CreateStandard(717));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeadbandType = new(() => UANodeId.CreateStandard(718));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoringFilter = new(() => UANodeId.CreateStandard(719));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataChangeFilter = new(() => UANodeId.CreateStandard(722));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEventFilter = new(() => UANodeId.CreateStandard(725));

    /// <summary>
    /// Here 948 is declared before 728, which is out of order. Because initializers only allocate
    /// wrappers, swapping these two fields would change nothing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAggregateConfiguration = new(() => UANodeId.CreateStandard(948));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAggregateFilter = new(() => UANodeId.CreateStandard(728));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoringFilterResult = new(() => UANodeId.CreateStandard(731));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEventFilterResult = new(() => UANodeId.CreateStandard(734));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAggregateFilterResult = new(() => UANodeId.CreateStandard(737));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoringParameters = new(() => UANodeId.CreateStandard(740));

    /// <summary>
    /// The first read of LazyMonitoredItemCreateRequest.Value calls CreateStandard(743). After
    /// that, reads are plain lookups of the stored value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoredItemCreateRequest = new(() => UANodeId.CreateStandard(743));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoredItemCreateResult = new(() => UANodeId.CreateStandard(746));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateMonitoredItemsRequest = new(() => UANodeId.CreateStandard(749));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateMonitoredItemsResponse = new(() => UANodeId.CreateStandard(752));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoredItemModifyRequest = new(() => UANodeId.CreateStandard(755));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoredItemModifyResult = new(() => UANodeId.CreateStandard(758));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModifyMonitoredItemsRequest = new(() => UANodeId.CreateStandard(761));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModifyMonitoredItemsResponse = new(() => UANodeId.CreateStandard(764));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetMonitoringModeRequest = new(() => UANodeId.CreateStandard(767));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetMonitoringModeResponse = new(() => UANodeId.CreateStandard(770));

    /// <summary>
    /// The entries built from 773 and 776 are a pair three apart. A failure building this one is
    /// cached here and has no effect on 776.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetTriggeringRequest = new(() => UANodeId.CreateStandard(773));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetTriggeringResponse = new(() => UANodeId.CreateStandard(776));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteMonitoredItemsRequest = new(() => UANodeId.CreateStandard(779));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteMonitoredItemsResponse = new(() => UANodeId.CreateStandard(782));

    /// <summary>
    /// This field builds from 785 and starts a run that steps by three up to 800. Each entry in
    /// that run is built only on its own first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateSubscriptionRequest = new(() => UANodeId.CreateStandard(785));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyCreateSubscriptionResponse = new(() => UANodeId.CreateStandard(788));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModifySubscriptionRequest = new(() => UANodeId.CreateStandard(791));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModifySubscriptionResponse = new(() => UANodeId.CreateStandard(794));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetPublishingModeRequest = new(() => UANodeId.CreateStandard(797));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySetPublishingModeResponse = new(() => UANodeId.CreateStandard(800));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNotificationMessage = new(() => UANodeId.CreateStandard(803));

    /// <summary>
    /// Here 945 is declared before 809 and 806. Declaration order here is neither ascending nor
    /// grouped by number, and no code relies on it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNotificationData = new(() => UANodeId.CreateStandard(945));

    /// <summary>
    /// This field builds from 809 and is placed before the one built from 806. Since no initializer
    /// reads another field, that order cannot change either result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDataChangeNotification = new(() => UANodeId.CreateStandard(809));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyMonitoredItemNotification = new(() => UANodeId.CreateStandard(806));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEventNotificationList = new(() => UANodeId.CreateStandard(914));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEventFieldList = new(() => UANodeId.CreateStandard(917));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyHistoryEventFieldList = new(() => UANodeId.CreateStandard(920));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStatusChangeNotification = new(() => UANodeId.CreateStandard(818));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscriptionAcknowledgement = new(() => UANodeId.CreateStandard(821));

    /// <summary>
    /// The first read of LazyPublishRequest.Value calls CreateStandard(824). A second read returns
    /// the same object, and IsValueCreated stays true from then on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishRequest = new(() => UANodeId.CreateStandard(824));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyPublishResponse = new(() => UANodeId.CreateStandard(827));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRepublishRequest = new(() => UANodeId.CreateStandard(830));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRepublishResponse = new(() => UANodeId.CreateStandard(833));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransferResult = new(() => UANodeId.CreateStandard(836));

    /// <summary>
    /// The entries built from 836 to 848 step by three. This field's wrapper builds from 839 on
    /// first read only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransferSubscriptionsRequest = new(() => UANodeId.CreateStandard(839));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyTransferSubscriptionsResponse = new(() => UANodeId.CreateStandard(842));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsRequest = new(() => UANodeId.CreateStandard(845));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsResponse = new(() => UANodeId.CreateStandard(848));

    /// <summary>
    /// Here 338 is declared after 848 and before 851. Only the field name reaches this entry, so
    /// the placement is purely textual.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyBuildInfo = new(() => UANodeId.CreateStandard(338));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRedundancySupport = new(() => UANodeId.CreateStandard(851));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerState = new(() => UANodeId.CreateStandard(852));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRedundantServerDataType = new(() => UANodeId.CreateStandard(853));

    /// <summary>
    /// The entries built from 11943 and 11944 sit between 853 and 856. Each is independent and is
    /// created only when its own Value is read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEndpointUrlListDataType = new(() => UANodeId.CreateStandard(11943));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyNetworkGroupDataType = new(() => UANodeId.CreateStandard(11944));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySamplingIntervalDiagnosticsDataType = new(() => UANodeId.CreateStandard(856));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerDiagnosticsSummaryDataType = new(() => UANodeId.CreateStandard(859));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServerStatusDataType = new(() => UANodeId.CreateStandard(862));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionDiagnosticsDataType = new(() => UANodeId.CreateStandard(865));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySessionSecurityDiagnosticsDataType = new(() => UANodeId.CreateStandard(868));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyServiceCounterDataType = new(() => UANodeId.CreateStandard(871));

    /// <summary>
    /// This field builds from 299 and is declared between 871 and 874. Its first read runs
    /// CreateStandard(299), and later reads return the cached object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyStatusResult = new(() => UANodeId.CreateStandard(299));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySubscriptionDiagnosticsDataType = new(() => UANodeId.CreateStandard(874));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModelChangeStructureVerbMask = new(() => UANodeId.CreateStandard(11941));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyModelChangeStructureDataType = new(() => UANodeId.CreateStandard(877));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazySemanticChangeStructureDataType = new(() => UANodeId.CreateStandard(897));

    /// <summary>
    /// The entries built from 884 and 887 are three apart. The first read of this field passes only
    /// 884, and no neighbour is built as a side effect.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyRange = new(() => UANodeId.CreateStandard(884));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyEUInformation = new(() => UANodeId.CreateStandard(887));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAxisScaleEnumeration = new(() => UANodeId.CreateStandard(12077));

    /// <summary>
    /// The entries built from 12171 and 12172 are consecutive, but each still has its own Lazy.
    /// Reading one leaves the other's IsValueCreated false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyComplexNumberType = new(() => UANodeId.CreateStandard(12171));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyDoubleComplexNumberType = new(() => UANodeId.CreateStandard(12172));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAxisInformation = new(() => UANodeId.CreateStandard(12079));

    /// <summary>
    /// Here 12080 follows 12079 in declaration order. Like every field in the class, this wrapper
    /// is hidden from debugger views and annotated as never null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyXVType = new(() => UANodeId.CreateStandard(12080));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyProgramDiagnosticDataType = new(() => UANodeId.CreateStandard(894));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyProgramDiagnostic2DataType = new(() => UANodeId.CreateStandard(24033));

    /// <summary>
    /// This field builds from 891, and the last field builds from 890 even though it is declared
    /// afterwards. Order is irrelevant because no initializer reads another field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyAnnotation = new(() => UANodeId.CreateStandard(891));

    /// <summary>
    /// This last field builds from 890. Like every entry above, its first read of Value runs
    /// CreateStandard once, a concurrent reader waits for that result, and a thrown exception is
    /// cached for later reads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<UANodeId> LazyExceptionDeviationFormat = new(() => UANodeId.CreateStandard(890));
}
