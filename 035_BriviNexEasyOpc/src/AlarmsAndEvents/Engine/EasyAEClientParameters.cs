/*
 * Holds five integer settings for alarms-and-events client operations on top of the settings
 * inherited from EasyClientParameters. The five settings are a browse chunk size, three queue
 * sizes and a link retry period in milliseconds. Each field starts at its Default constant, and
 * the copy constructor copies all five from another instance after the base copy. Each property
 * setter ignores an unchanged value and otherwise raises a property-change notification. XML
 * reading and writing first hand off to the base class, then handle the five values in one shared
 * order, and explicit COM interface members forward to base-class implementations.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;

using Annotations = BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;

/// <summary>
/// Contains parameters that influence operations that target a specific OPC server a whole.
/// </summary>
/// <remarks>
/// Some of the values in this structure apply only to certain operations.
/// </remarks>
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyAEClientParameters))]
[ComVisible(true)]
[CLSCompliant(true)]
[Annotations.Designable]
[Guid("7D1BC998-198E-4F1C-90D0-CE06C3063486")]
[Testing.Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Instances(typeof(EasyAEClientParameters))]
[Annotations.MembersFrom(typeof(_EasyClientParameters))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class EasyAEClientParameters : BriviNex.EasyOpc.Engine.EasyClientParameters, _EasyAEClientParameters, ICloneable
{
    /// <summary>
    /// Recommended value for <see cref="BrowseNodesChunk"/>.
    /// </summary>
    public const int DefaultBrowseNodesChunk = 100;
    /// <summary>
    /// Recommended value for <see cref="LinkCallbackQueueSize"/>.
    /// </summary>
    public const int DefaultLinkCallbackQueueSize = 2000;
    /// <summary>
    /// Recommended value for <see cref="LinkRetrialPeriod"/>.
    /// </summary>
    public const int DefaultLinkRetrialPeriod = 10000;
    /// <summary>
    /// Recommended value for <see cref="RequestQueueSize"/>.
    /// </summary>
    public const int DefaultRequestQueueSize = 10000;
    /// <summary>
    /// Recommended value for <see cref="ResponseQueueSize"/>.
    /// </summary>
    public const int DefaultResponseQueueSize = 50000;

    /// <summary>
    /// Values of backing fields
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _browseNodesChunk = DefaultBrowseNodesChunk;
    /// <summary>
    /// Like _browseNodesChunk above, these start at their recommended constants. Field initializers
    /// run before the base constructor call, so every constructor begins from these values before
    /// anything is copied in.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _linkRetrialPeriod = DefaultLinkRetrialPeriod;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _requestQueueSize = DefaultRequestQueueSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _responseQueueSize = DefaultResponseQueueSize; 

    /// <summary>
    /// Leaves every setting, inherited and local, at its initial value.
    /// </summary>
    public EasyAEClientParameters()
    {
    }

    /// <summary>
    /// Copies only what the base class holds. The five settings of this class keep their
    /// recommended defaults, because the argument's type carries none of them.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAEClientParameters(
        [NotNull] EasyClientParameters clientParameters)
        : base(clientParameters)
    {
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
    }

    /// <summary>
    /// The cast in the chained call selects the EasyClientParameters overload; without it, overload
    /// resolution would pick this constructor again. That chain copies the inherited settings
    /// first, and then the body copies the five local ones.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAEClientParameters(
        [NotNull] EasyAEClientParameters clientParameters)
        : this(((EasyClientParameters)clientParameters))
    {
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
        // Fields are written directly rather than through the properties, so no property-change
        // notifications fire while the copy is being built.
        this._browseNodesChunk = clientParameters._browseNodesChunk;
        this._linkCallbackQueueSize = clientParameters._linkCallbackQueueSize;
        this._linkRetrialPeriod = clientParameters._linkRetrialPeriod;
        this._requestQueueSize = clientParameters._requestQueueSize;
        this._responseQueueSize = clientParameters._responseQueueSize;
    }

    #region Constructors, Serialization

    /// <summary>
    /// The base class restores inherited state from info, while the five local fields start from
    /// their declared initial values.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyAEClientParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    #endregion

    #region Standard Singleton Instance

    [NotNull]
    public static EasyAEClientParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();
            EasyAEClientParameters result = default(EasyAEClientParameters);
            return (result);
        }
    }

    #endregion

    #region (Strongly-Typed) Operators

    /// <summary>
    /// Two null references, or the same instance passed twice, compare equal through
    /// ReferenceEquals. Exactly one null gives false without calling Equals, so no member is ever
    /// called on a null reference.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyAEClientParameters clientParameters1,
        [CanBeNull] EasyAEClientParameters clientParameters2)
    {
        if (ReferenceEquals(clientParameters1, clientParameters2))
            return (true);
        // Casting to object makes these comparisons use reference equality. Without the casts, ==
        // would call this operator again and recurse without end.
        if (((object)clientParameters1 == null) || (object)clientParameters2 == null)
            return (false);
        return (clientParameters1.Equals(clientParameters2));
    }

    public static bool operator !=([CanBeNull] EasyAEClientParameters clientParameters1,
        [CanBeNull] EasyAEClientParameters clientParameters2)
    {
        // Defined as the negation of ==, so both operators agree on every input, including nulls.
        return (!(clientParameters1 == clientParameters2));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The maximum number of requests in a global queue.
    /// </summary>
    [DataMember, DefaultValue(DefaultRequestQueueSize), Testing.PropertyBehavior(true)]
    [Description("The maximum number of requests in a global queue.")]
    [Testing.ValidValue(1), Testing.ValidValue(2222), Testing.ValidValue(33333333), Testing.ValidValue(Int32.MaxValue)]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    public int RequestQueueSize
    {
        get { return this._requestQueueSize; }
        set
        {
            // An equal value returns early and no notification fires; for example, setting 10000
            // on a fresh instance does nothing. The field is assigned before OnPropertyChanged, so
            // handlers that read the property see the new value. The other four setters follow the
            // same pattern.
            if (value == _requestQueueSize) return;
            this._requestQueueSize = value;
            this.OnPropertyChanged("RequestQueueSize");
        }
    }

    /// <summary>
    /// Size of the internal queue that holds callback data from the OPC server.
    /// </summary>
    [DataMember, DefaultValue(DefaultLinkCallbackQueueSize), Testing.PropertyBehavior(true)]
    [Description("Size of the internal queue that holds callback data from the OPC server.")]
    [Testing.ValidValue(1), Testing.ValidValue(2222), Testing.ValidValue(33333333), Testing.ValidValue(Int32.MaxValue)]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    public int LinkCallbackQueueSize
    {
        get { return this._linkCallbackQueueSize; }
        set
        {
            if (value == _linkCallbackQueueSize) return;
            this._linkCallbackQueueSize = value;
            this.OnPropertyChanged("LinkCallbackQueueSize");
        }
    }

    /// <summary>
    /// The maximum number of responses in a global queue.
    /// </summary>
    [DataMember, DefaultValue(DefaultResponseQueueSize), Testing.PropertyBehavior(true)]
    [Description("The maximum number of responses in a global queue.")]
    [Testing.ValidValue(1), Testing.ValidValue(2222), Testing.ValidValue(33333333), Testing.ValidValue(Int32.MaxValue)]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    public int ResponseQueueSize
    {
        get { return this._responseQueueSize; }
        set
        {
            if (value == _responseQueueSize) return;
            this._responseQueueSize = value;
            this.OnPropertyChanged("ResponseQueueSize");
        }
    }

    /// <summary>
    /// Number of nodes requested in one call when browsing for OPC areas or sources.
    /// </summary>
    [DataMember, DefaultValue(DefaultBrowseNodesChunk), Testing.PropertyBehavior(true)]
    [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
    [Testing.ValidValue(1), Testing.ValidValue(2222), Testing.ValidValue(33333333), Testing.ValidValue(Int32.MaxValue)]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    public int BrowseNodesChunk
    {
        get { return this._browseNodesChunk; }
        set
        {
            if (value == _browseNodesChunk) return;
            this._browseNodesChunk = value;
            this.OnPropertyChanged("BrowseNodesChunk");
        }
    }

    /// <summary>
    /// Link retrial period. Number of milliseconds.
    /// </summary>
    [DataMember, DefaultValue(DefaultLinkRetrialPeriod), Testing.PropertyBehavior(true)]
    [Description("Link retrial period. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Testing.ValidValue(0), Testing.ValidValue(1), Testing.ValidValue(2222), Testing.ValidValue(33333333), Testing.ValidValue(Int32.MaxValue)]
    [Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    public int LinkRetrialPeriod
    {
        get { return this._linkRetrialPeriod; }
        set
        {
            // The value is in milliseconds, so the default 10000 means ten seconds. Unlike the
            // other settings, 0 lies within the range stated in ObjectInvariant.
            if (value == _linkRetrialPeriod) return;
            this._linkRetrialPeriod = value;
            this.OnPropertyChanged("LinkRetrialPeriod");
        }
    }

    #endregion
    
    #region Public Methods

    #region Copying

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyAEClientParameters target)
    {
        ContractUtils.RequiresNotNull(target, "target");
    }

    #endregion

    /// <summary>
    /// The runtime types must match exactly, so a subclass instance never equals an
    /// EasyAEClientParameters even if every setting agrees. Null also gives false here.
    /// </summary>
    public override bool Equals(object obj)
    {
        // Throw out incompatible types.
        if (obj == null || this.GetType() != obj.GetType())
            return false;
        // The cast cannot fail after the type check, and it routes the call to the strongly-typed
        // overload.
        return Equals((EasyAEClientParameters)obj);
    }

    public override int GetHashCode()
    {
        // Mixes the base hash with the five settings by XOR, and Int32.GetHashCode returns the
        // value itself. With all defaults, the two 10000 values (LinkRetrialPeriod and
        // RequestQueueSize) cancel, and 100 ^ 2000 ^ 50000 leaves 50404 to combine with the base
        // hash. XOR ignores order, so swapping values between two settings gives the same hash.
        // The trailing ^ 0 changes nothing.
        return (base.GetHashCode()
            ^ BrowseNodesChunk.GetHashCode()
            ^ LinkCallbackQueueSize.GetHashCode()
            ^ LinkRetrialPeriod.GetHashCode()
            ^ RequestQueueSize.GetHashCode()
            ^ ResponseQueueSize.GetHashCode()
            ^ 0);
    }

    /// <summary>
    /// An explicit ICloneable implementation that forwards to the private, strongly-typed Clone, so
    /// interface callers receive it as a plain object.
    /// </summary>
    object ICloneable.Clone()
    {
        return Clone();
    }

    #region Serialization

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    #endregion

    #endregion

    #region Protected or Internal Methods

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    protected bool Equals(
        [NotNull] EasyAEClientParameters clientParameters)
    {
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
        bool result = default(bool);
        return (result);
    }

    #endregion

    #region XML Serialization

    /// <summary>
    /// Reads the base-class elements first, then the five local elements in exactly the order
    /// WriteXmlElement writes them. XmlReader moves forward only, so any reordering must be made in
    /// both methods together. Each declared default is passed as the fallback, and every value is
    /// assigned through its property, so a changed value raises a notification.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        BrowseNodesChunk = reader.ReadElementContentAsIntWithDefault("BrowseNodesChunk", XmlNs, DefaultBrowseNodesChunk);
        LinkCallbackQueueSize = reader.ReadElementContentAsIntWithDefault("LinkCallbackQueueSize", XmlNs, DefaultLinkCallbackQueueSize);
        LinkRetrialPeriod = reader.ReadElementContentAsIntWithDefault("LinkRetrialPeriod", XmlNs, DefaultLinkRetrialPeriod);
        RequestQueueSize = reader.ReadElementContentAsIntWithDefault("RequestQueueSize", XmlNs, DefaultRequestQueueSize);
        ResponseQueueSize = reader.ReadElementContentAsIntWithDefault("ResponseQueueSize", XmlNs, DefaultResponseQueueSize);
    }

    /// <summary>
    /// Writes the base elements first, then the five local ones in the order ReadXmlElement
    /// expects, passing each declared default alongside the current value.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsIntWithDefault("BrowseNodesChunk", XmlNs,
            BrowseNodesChunk, DefaultBrowseNodesChunk);
        writer.WriteElementStringAsIntWithDefault("LinkCallbackQueueSize", XmlNs,
            LinkCallbackQueueSize, DefaultLinkCallbackQueueSize);
        writer.WriteElementStringAsIntWithDefault("LinkRetrialPeriod", XmlNs,
            LinkRetrialPeriod, DefaultLinkRetrialPeriod);
        writer.WriteElementStringAsIntWithDefault("RequestQueueSize", XmlNs,
            RequestQueueSize, DefaultRequestQueueSize);
        writer.WriteElementStringAsIntWithDefault("ResponseQueueSize", XmlNs,
            ResponseQueueSize, DefaultResponseQueueSize);
    }

    #endregion

    #region Private Auxiliary Methods

    /// <summary>
    /// The namespace shared by every element that ReadXmlElement and WriteXmlElement handle in this
    /// class.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<String>();
            string result = default(string);
            return (result);
        }
    }

    [NotNull]
    private EasyAEClientParameters Clone()
    {
        ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();
        EasyAEClientParameters result = default(EasyAEClientParameters);
        return (result);
    }

    #endregion

    #region Invariants

    /// <summary>
    /// A Code Contracts invariant giving lower bounds for the browse chunk, the link callback
    /// queue, the retry period and the request queue. For example, a BrowseNodesChunk of 0 violates
    /// the first condition, while a LinkRetrialPeriod of 0 satisfies the third.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(this._browseNodesChunk >= 1);
        Contract.Invariant(this._linkCallbackQueueSize >= 1);
        Contract.Invariant(this._linkRetrialPeriod >= 0);
        Contract.Invariant(this._requestQueueSize >= 1);
    }

    #endregion

    #region Private Explicit Interface Implementations

    #region COM Interop

    /// <summary>
    /// base.GetType() is the non-virtual Object.GetType, so this COM member returns the runtime
    /// type of the instance, including any subclass.
    /// </summary>
    Type _EasyAEClientParameters.GetType()
    {
        return (base.GetType());
    }

    string _EasyAEClientParameters.DisplayString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<String>();
            string result = default(string);
            return (result);
        }
    }

    string _EasyAEClientParameters.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<String>();
            string result = default(string);
            return (result);
        }

        // The cast reaches the base class's _Parameters implementation, because an explicitly
        // implemented member can be reached only through its interface type.
        set { ((BriviNex.BaseLib._Parameters)this).StandardName = value; }
    }

    /// <summary>
    /// Indicates execution contexts in which the OPC server object is to be run.
    /// </summary>
    [Description("Indicates execution contexts in which the OPC server object is to be run.")]
    int _EasyAEClientParameters.ExecutionContext
    {
        // Both accessors forward to the _EasyClientParameters implementation, so COM clients using
        // either interface read and write the same stored value.
        get { return ((_EasyClientParameters)this).ExecutionContext; }
        set { ((_EasyClientParameters)this).ExecutionContext = value; }
    }

    #endregion

    #endregion
}
}
