using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides data for the EasyAEClient.Notification event.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[Serializable]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Guid("BC877226-8A44-4389-B95E-3DD44950FEF5")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._EasyAENotificationEventArgs))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[System.CLSCompliant(true)]
[ComVisible(true)]
[Description("Provides data for the EasyAEClient.Notification event.")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Designable]
// ReSharper disable RedundantAttributeUsageProperty
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
// ReSharper restore RedundantAttributeUsageProperty
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
// ReSharper disable InconsistentNaming
[MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationEventArgs))]
// ReSharper restore InconsistentNaming
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAENotificationEventArgs))]
public class EasyAENotificationEventArgs : OperationEventArgs, ComTypes._EasyAENotificationEventArgs
{
    #region Construction

    ///// documentation inherited from base
    public EasyAENotificationEventArgs()
            : this(DefaultArguments)
    {
    }

    ///// documentation inherited from base
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAENotificationEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
            : base(eventArgs)
    {
        Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments != null));
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        Arguments = eventArgs.Arguments;
        Refresh = eventArgs.Refresh;
        RefreshComplete = eventArgs.RefreshComplete;
        EnabledChanged = eventArgs.EnabledChanged;
        ActiveChanged = eventArgs.ActiveChanged;
        AcknowledgedChanged = eventArgs.AcknowledgedChanged;
        QualityChanged = eventArgs.QualityChanged;
        SeverityChanged = eventArgs.SeverityChanged;
        SubconditionChanged = eventArgs.SubconditionChanged;
        MessageChanged = eventArgs.MessageChanged;
        AttributeChanged = eventArgs.AttributeChanged;
        EventData = eventArgs.EventData;
        ChangeMask = eventArgs.ChangeMask;
    }

    ///// documentation inherited from base
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAENotificationEventArgs([NotNull] EasyAEEventsSubscriptionArguments arguments)
    {
        ContractUtils.RequiresNotNull(arguments, "arguments");
        Arguments = arguments;
    }

    ///// documentation inherited from base
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyAENotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
        Arguments = (EasyAEEventsSubscriptionArguments)info.GetValue("Arguments", typeof(EasyAEEventsSubscriptionArguments));
        Refresh = info.GetBoolean("Refresh");
        RefreshComplete = info.GetBoolean("RefreshComplete");
        EnabledChanged = info.GetBoolean("EnabledChanged");
        ActiveChanged = info.GetBoolean("ActiveChanged");
        AcknowledgedChanged = info.GetBoolean("AcknowledgedChanged");
        QualityChanged = info.GetBoolean("QualityChanged");
        SeverityChanged = info.GetBoolean("SeverityChanged");
        SubconditionChanged = info.GetBoolean("SubconditionChanged");
        MessageChanged = info.GetBoolean("MessageChanged");
        AttributeChanged = info.GetBoolean("AttributeChanged");
        EventData = (AEEventData)info.GetValue("EventData", typeof(AEEventData));
    }

    #endregion

    #region Operators

    ///<summary>
    /// Returns True if the first instance is equal to the second instance.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
    {
        // If both are the same instance or are both null.
        if (Object.ReferenceEquals(eventArgs1, eventArgs2))
            return true;

        // If one is null, but not both.
        if (Object.ReferenceEquals(eventArgs1, null) || Object.ReferenceEquals(eventArgs2, null))
            return false;

        return eventArgs1.Equals(eventArgs2);
    }

    ///<summary>
    /// Returns True if the first instance is not equal to the second instance.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
    {
        return !(eventArgs1 == eventArgs2);
    }

    #endregion

    #region Default values

    [NotNull]
    protected static EasyAEEventsSubscriptionArguments DefaultArguments
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
            return default(EasyAEEventsSubscriptionArguments);
        }
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once InconsistentNaming
    private EasyAEEventsSubscriptionArguments _arguments;

    #endregion

    #region 'Arguments' properties region

    /// <summary>
    /// Holds arguments that were used to subscribe to events in an OPC-A&amp;E server.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(typeof (EasyAEEventsSubscriptionArguments))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable InconsistentNaming (Name taken from the Easy OPC API)
    // ReSharper disable PossibleNullReferenceException
    [InvalidValue(null, typeof (ArgumentNullException))]
    [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")]
    public EasyAEEventsSubscriptionArguments Arguments
    {
        get { return _arguments; }
        set { _arguments = value; }
    }

    // ReSharper restore PossibleNullReferenceException
    // ReSharper restore InconsistentNaming

    #endregion

    #region 'EasyOpc state' region

    ///<summary> Denotes whether this notification was triggered by subscription refresh. </summary>
    // ReSharper disable once InconsistentNaming (Name taken from the Easy OPC API)
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Denotes whether this notification was triggered by subscription refresh.")]
    public bool Refresh { get; set; }

    ///<summary> When True, this notification denotes that the subscription refresh is complete. </summary>
    // ReSharper disable once InconsistentNaming (Name taken from the Easy OPC API)
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("When True, this notification denotes that the subscription refresh is complete.")]
    public bool RefreshComplete { get; set; }

    ///<summary> Indicates to the application that the Enabled state of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Enabled state of the condition has changed.")]
    public bool EnabledChanged { get; set; }

    ///<summary> Indicates to the application that the Active state of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Active state of the condition has changed.")]
    public bool ActiveChanged { get; set; }

    ///<summary> Indicates to the application that the Acknowledged state of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Acknowledged state of the condition has changed.")]
    public bool AcknowledgedChanged { get; set; }

    ///<summary> Indicates to the application that the Quality of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Quality of the condition has changed.")]
    public bool QualityChanged { get; set; }

    ///<summary> Indicates to the application that the Severity of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Severity of the condition has changed.")]
    public bool SeverityChanged { get; set; }

    ///<summary> Indicates to the application that the subcondition (SubconditionName) of the condition has changed. </summary>
    // ReSharper disable CommentTypo
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubconditionName")]
    public bool SubconditionChanged { get; set; }
    // ReSharper restore CommentTypo

    ///<summary> Indicates to the application that the Message of the condition has changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that the Message of the condition has changed.")]
    public bool MessageChanged { get; set; }

    ///<summary> Indicates to the application that one or more attributes of the condition have changed. </summary>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(false)]
    [Description("Indicates to the application that one or more attributes of the condition have changed.")]
    public bool AttributeChanged { get; set; }

    ///<summary> Event notification information. </summary>
    [PropertyBehavior(true)]
    [ValidValues(typeof (AEEventData))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DefaultValue(null)]
    [Description("Event notification information.")]
    public AEEventData EventData { get; set; }

    ///<summary> Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification. </summary>
    [PropertyBehavior(true)]
    [ValidValue((short) 0)]
    // ReSharper disable once CommentTypo
    [ValidValue((short) 1)]
    // ReSharper disable once CommentTypo
    [ValidValue((short) 255)]
    [XmlIgnore]
    [DefaultValue((short) 0)]
    [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")]
    public short ChangeMask { get; set; }

    #endregion

    ///////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    ///////////////////////////////////////////////////////////////////////
    [ContractVerification(false)]
    public override bool Equals(object obj)
    {
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        var eventArgs = (EasyAENotificationEventArgs) obj;
        return Equals(eventArgs);
    }

    ///////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    ///////////////////////////////////////////////////////////////////////
    public override int GetHashCode()
    {
        // ReSharper disable BaseObjectGetHashCodeCallInGetHashCode  - otherwise cycles
        return base.GetHashCode()
               ^ Arguments.GetHashCode()
               ^ Refresh.GetHashCode()
               ^ RefreshComplete.GetHashCode()
               ^ EnabledChanged.GetHashCode()
               ^ ActiveChanged.GetHashCode()
               ^ AcknowledgedChanged.GetHashCode()
               ^ QualityChanged.GetHashCode()
               ^ SeverityChanged.GetHashCode()
               ^ SubconditionChanged.GetHashCode()
               ^ MessageChanged.GetHashCode()
               ^ AttributeChanged.GetHashCode()
               ^ ObjectUtilities.GetHashCode(EventData)
               ;
        // ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
    }

    #region Object members

    ///<summary>
    /// Returns a textual representation of this object.
    /// </summary>
    public override string ToString()
    {
        // ReSharper disable once UseStringInterpolation
        string headString = String.Format(CultureInfo.CurrentCulture, "[{0}] ", Arguments.State);
        if (!Succeeded)
            return headString + base.ToString();
        if (EventData != null)
            // ReSharper disable once UseStringInterpolation
            return headString + String.Format(CultureInfo.CurrentCulture, "{0}", EventData);
        return headString + (RefreshComplete ? "RefreshComplete; " : "") + base.ToString();
    }

    #endregion

    #region 'ICloneable members' region

    ///<summary>
    /// Clones this instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region 'Serialization' region

#if !SILVERLIGHT
    ///<summary>
    /// Implements the <see cref="ISerializable"/> interface and returns the data needed to serialize the <see cref="OperationEventArgs"/> instance.
    /// </summary>
    [SecurityCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("Arguments", Arguments);
        info.AddValue("Refresh", Refresh);
        info.AddValue("RefreshComplete", RefreshComplete);
        info.AddValue("EnabledChanged", EnabledChanged);
        info.AddValue("ActiveChanged", ActiveChanged);
        info.AddValue("AcknowledgedChanged", AcknowledgedChanged);
        info.AddValue("QualityChanged", QualityChanged);
        info.AddValue("SeverityChanged", SeverityChanged);
        info.AddValue("SubconditionChanged", SubconditionChanged);
        info.AddValue("MessageChanged", MessageChanged);
        info.AddValue("AttributeChanged", AttributeChanged);
        info.AddValue("EventData", EventData);
    }
#endif

    #endregion

    #region '_EasyAENotificationEventArgs' explicit interface implementation

    string _EasyAENotificationEventArgs.DisplayString
    {
        get { return ToString(); }
    }

    #endregion

    ///<summary>
    /// Determines whether this instance is equal to another instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] EasyAENotificationEventArgs other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        return false;
    }

    ///<summary>
    /// Reads the XML values of the current XML element and deserializes them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);
        // ReSharper disable PossibleNullReferenceException
        Arguments = reader.DeserializeWithDefault<EasyAEEventsSubscriptionArguments>("Arguments", XmlNs, DefaultArguments);
        Refresh = reader.ReadElementContentAsBooleanWithDefault("Refresh", XmlNs, false);
        RefreshComplete = reader.ReadElementContentAsBooleanWithDefault("RefreshComplete", XmlNs, false);
        EnabledChanged = reader.ReadElementContentAsBooleanWithDefault("EnabledChanged", XmlNs, false);
        ActiveChanged = reader.ReadElementContentAsBooleanWithDefault("ActiveChanged", XmlNs, false);
        AcknowledgedChanged = reader.ReadElementContentAsBooleanWithDefault("AcknowledgedChanged", XmlNs, false);
        QualityChanged = reader.ReadElementContentAsBooleanWithDefault("QualityChanged", XmlNs, false);
        SeverityChanged = reader.ReadElementContentAsBooleanWithDefault("SeverityChanged", XmlNs, false);
        SubconditionChanged = reader.ReadElementContentAsBooleanWithDefault("SubconditionChanged", XmlNs, false);
        MessageChanged = reader.ReadElementContentAsBooleanWithDefault("MessageChanged", XmlNs, false);
        AttributeChanged = reader.ReadElementContentAsBooleanWithDefault("AttributeChanged", XmlNs, false);
        EventData = reader.DeserializeIfPresent<AEEventData>("EventData", XmlNs);
        // ReSharper restore PossibleNullReferenceException
    }

    ///<summary>
    /// Writes the XML values of the current XML element.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("Arguments", XmlNs, Arguments, DefaultArguments);
        writer.WriteElementStringAsBooleanWithDefault("Refresh", XmlNs, Refresh, false);
        writer.WriteElementStringAsBooleanWithDefault("RefreshComplete", XmlNs, RefreshComplete, false);
        writer.WriteElementStringAsBooleanWithDefault("EnabledChanged", XmlNs, EnabledChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("ActiveChanged", XmlNs, ActiveChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("AcknowledgedChanged", XmlNs, AcknowledgedChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("QualityChanged", XmlNs, QualityChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("SeverityChanged", XmlNs, SeverityChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("SubconditionChanged", XmlNs, SubconditionChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("MessageChanged", XmlNs, MessageChanged, false);
        writer.WriteElementStringAsBooleanWithDefault("AttributeChanged", XmlNs, AttributeChanged, false);
        writer.SerializeIfNotNull("EventData", XmlNs, EventData);
    }

    #region Other private and internal members

    [NotNull]
    internal EasyAENotificationEventArgs ShallowClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();
        return default(EasyAENotificationEventArgs);
    }

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }

    [NotNull]
    private EasyAENotificationEventArgs DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();
        return default(EasyAENotificationEventArgs);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_arguments != null);
    }

    // ReSharper disable UnusedMember.Local
#pragma warning disable 169

    ///<summary>
    /// Allows the designer to reset the <see cref="Arguments"/> property to its default value.
    /// </summary>
    // ReSharper disable once InconsistentNaming (Name taken from the Easy OPC API)
    private void ResetArguments()
    {
        Arguments = DefaultArguments;
    }

    ///<summary>
    /// Allows the designer to find out whether the <see cref="Arguments"/> property needs to be persisted.
    /// </summary>
    // ReSharper disable once InconsistentNaming (Name taken from the Easy OPC API)
    private bool ShouldSerializeArguments()
    {
        return Arguments != DefaultArguments;
    }

#pragma warning restore 169
    // ReSharper restore UnusedMember.Local

    #endregion

    // ReSharper disable RedundantNameQualifier
    Type _EasyAENotificationEventArgs.GetType()
    {
        return this.GetType();
    }

    // ReSharper restore RedundantNameQualifier
}
}
