/*
 * Configures what the point bindings of a group do as an online binder is attached and detached.
 * AutoRead triggers a Read on attach, AutoWrite triggers a Write on detach, and AutoSubscribe
 * subscribes on attach and unsubscribes on detach. Two event sources trigger Read and Write while
 * the group is linked. Control comes from the base OnlineBinder setter into the MakeLinks
 * override, which calls the Execute methods. Those forward to the PointBinderCore binder, passing
 * null in place of the binder's default group. Defaults are set by Construct, and the copy
 * constructor, cloning, equality, binary serialization and XML serialization all cover the same
 * five properties.
 */
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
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



namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A group in which individual binders can be put.
    /// </summary>
    [Serializable, CLSCompliant(true), ComVisible(false), Designable]
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.PointBindingGroupInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class PointBindingGroup : AbstractBindingGroup, IValueEquatable
    {
        /// <summary>
        /// Default value for the <see cref="AutoRead"/> property.
        /// </summary>
        public const bool DefaultAutoRead = false;

        // This field has no initializer; Construct or the deserialization constructor gives it its
        // value.
        private bool _autoRead;

        /// <summary>
        /// Determines whether "Read" is executed on point bindings when entering
        /// the online mode.
        /// </summary>
        [DefaultValue(DefaultAutoRead)]
        [Category("Behavior")]
        [Description(
            "Determines whether \"Read\" is executed on point bindings when entering the online mode.")]
        [PropertyBehavior(true)]
        public bool AutoRead
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return _autoRead;
            }
            set
            {
                _autoRead = value;
            }
        }

        /// <summary>
        /// Default value for the <see cref="AutoSubscribe"/> property.
        /// </summary>
        public const bool DefaultAutoSubscribe = true;

        // The field's language default is false, but Construct sets it to true. Only the
        // deserialization path, which skips Construct, takes the value from the stream instead.
        private bool _autoSubscribe;

        /// <summary>
        /// Determines whether the point bindings are subscribed/unsubscribed when
        /// entering/leaving the online mode.
        /// </summary>
        [DefaultValue(DefaultAutoSubscribe)]
        [Category("Behavior")]
        [Description(
            "Determines whether the point bindings are subscribed/unsubscribed when entering/leaving the online mode.")]
        [PropertyBehavior(true)]
        public bool AutoSubscribe
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return _autoSubscribe;
            }
            set
            {
                _autoSubscribe = value;
            }
        }

        /// <summary>
        /// Default value for the <see cref="AutoWrite"/> property.
        /// </summary>
        public const bool DefaultAutoWrite = false;

        private bool _autoWrite;

        /// <summary>
        /// Determines whether "Write" is executed on point bindings when leaving
        /// the online mode.
        /// </summary>
        [DefaultValue(DefaultAutoWrite)]
        [Category("Behavior")]
        [Description(
            "Determines whether \"Write\" is executed on point bindings when leaving the online mode.")]
        [PropertyBehavior(true)]
        public bool AutoWrite
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return _autoWrite;
            }
            set
            {
                _autoWrite = value;
            }
        }

        /// <summary>
        /// The online binder associated with this PointBindingGroup.
        /// </summary>
        /// <value>
        /// Either the online binder associated with this PointBindingGroup, or
        /// <see langword="null"/> (<b>Nothing</b> in Visual Basic) if there is
        /// no associated online binder.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new PointBinderCore OnlineBinder
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // A direct cast: null stays null, but a stored binder that is not a
                // PointBinderCore throws InvalidCastException. Assignment is possible only through
                // the base class's internal setter.
                return (PointBinderCore)base.OnlineBinder;
            }
        }

        // This field is not null once construction finishes (see ObjectInvariant). CopyFrom clones
        // it, so two groups never share the same source through a copy.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _readEventSource;

        /// <summary>
        /// Event triggered by this source executes "Read" on associated point bindings.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes \"Read\" on associated point bindings.")]
        [NotNull]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EventSource ReadEventSource
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return _readEventSource;
            }
            set
            {
                // Null is rejected, so deserialization and XML reading must always supply a source
                // object.
                ContractUtils.RequiresNotNull(value, "value");
                _readEventSource = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _writeEventSource;

        /// <summary>
        /// Event triggered by this source executes "Write" on associated point bindings.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes \"Write\" on associated point bindings.")]
        [NotNull]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EventSource WriteEventSource
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return _writeEventSource;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _writeEventSource = value;
            }
        }

        /// <remarks>
        /// <para>
        /// The method may be called only if the <see cref="OnlineBinder"/>
        /// is not null, that is, only on an initialized and online group.
        /// </para>
        /// </remarks>
        public void ExecuteRead()
        {
            // Both checks run first; the Read call then receives null when this group is the
            // binder's default group, and this group otherwise.
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.PointBindingGroup_ExecuteRead_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online,
                "Internal error. Online binder is not online when executing Read on the point binding group.");
            OnlineBinder.Read(BindingGroupForBinder);
        }

        /// <remarks>
        /// <para>
        /// The method may be called only if the <see cref="OnlineBinder"/>
        /// is not null, that is, only on an initialized and online group.
        /// </para>
        /// </remarks>
        public void ExecuteSubscribe(bool active)
        {
            // A true argument subscribes and false unsubscribes; MakeLinks passes its make flag
            // straight through.
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.PointBindingGroup_ExecuteSubscribe_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online,
                "Internal error. Online binder is not online when executing Subscribe on the point binding group.");
            OnlineBinder.Subscribe(active, BindingGroupForBinder);
        }

        /// <remarks>
        /// <para>
        /// The method may be called only if the <see cref="OnlineBinder"/>
        /// is not null, that is, only on an initialized and online group.
        /// </para>
        /// </remarks>
        public void ExecuteWrite()
        {
            // The Write call gets the same group argument as ExecuteRead and ExecuteSubscribe.
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.PointBindingGroup_ExecuteWrite_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online,
                "Internal error. Online binder is not online when executing Write on the point binding group.");
            OnlineBinder.Write(BindingGroupForBinder);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointBindingGroup"/> class, with default property values.
        /// </summary>
        public PointBindingGroup()
        {
            // The base constructor calls Construct, which sets the defaults.
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBindingGroup([NotNull] PointBindingGroup pointBindingGroup)
            : this()
        {
            ContractUtils.RequiresNotNull(pointBindingGroup, "pointBindingGroup");
            // The call to this() has already run Construct through the base constructor, so
            // CopyFrom overwrites those defaults. The online binder is not copied, so the copy
            // starts unlinked.
            CopyFrom(pointBindingGroup);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PointBindingGroup([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor does not run Construct, so every property must
            // be restored here; otherwise the event sources would stay null. A stored null event
            // source is rejected by the setter.
            ContractUtils.RequiresNotNull(info, "info");
            // The names are those written by GetObjectData.
            AutoRead = info.GetBoolean("AutoRead");
            AutoSubscribe = info.GetBoolean("AutoSubscribe");
            AutoWrite = info.GetBoolean("AutoWrite");
            ReadEventSource = (EventSource)info.GetValue("ReadEventSource", typeof(EventSource));
            WriteEventSource = (EventSource)info.GetValue("WriteEventSource", typeof(EventSource));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] PointBindingGroup other)
        {
            // The base call binds to the protected AbstractBindingGroup overload, which only
            // checks for null, so equality rests on the five properties below. The event sources
            // are compared with the static object.Equals, which handles null and otherwise defers
            // to the EventSource's own Equals. OnlineBinder is not compared, so groups attached to
            // different binders can still be equal.
            if (other == null)
                return false;
            if (ReferenceEquals(other, this))
                return true;
            return
                base.ValueEquals(other) &&
                AutoRead == other.AutoRead &&
                AutoSubscribe == other.AutoSubscribe &&
                AutoWrite == other.AutoWrite &&
                Equals(ReadEventSource, other.ReadEventSource) &&
                Equals(WriteEventSource, other.WriteEventSource);
        }

        public override object Clone()
        {
            // The event sources are cloned, not shared, through DeepClone and CopyFrom.
            return DeepClone();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical()]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base entries are written first, followed by five named entries that the
            // deserialization constructor reads back by the same names.
            base.GetObjectData(info, context);
            info.AddValue("AutoRead", AutoRead);
            info.AddValue("AutoSubscribe", AutoSubscribe);
            info.AddValue("AutoWrite", AutoWrite);
            info.AddValue("ReadEventSource", ReadEventSource);
            info.AddValue("WriteEventSource", WriteEventSource);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals([CanBeNull] object other)
        {
            // The runtime type must match exactly before the typed overload compares the
            // properties.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((PointBindingGroup)other);
        }

        protected override void Construct()
        {
            // This runs from the base parameterless constructor, before any PointBindingGroup
            // constructor body. It uses the same default constants that the XML methods use and
            // gives the group two new event sources through the Reset methods.
            base.Construct();
            AutoRead = DefaultAutoRead;
            AutoSubscribe = DefaultAutoSubscribe;
            AutoWrite = DefaultAutoWrite;
            ResetReadEventSource();
            ResetWriteEventSource();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element is read first, then each property in the same order WriteXmlElement
            // writes it, each with the same default value the writer is given; a new EventSource
            // serves as the default for both sources.
            base.ReadXmlElement(reader);
            AutoRead = reader.ReadElementContentAsBooleanWithDefault("AutoRead", XmlNs, DefaultAutoRead);
            AutoSubscribe = reader.ReadElementContentAsBooleanWithDefault("AutoSubscribe", XmlNs, DefaultAutoSubscribe);
            AutoWrite = reader.ReadElementContentAsBooleanWithDefault("AutoWrite", XmlNs, DefaultAutoWrite);
            ReadEventSource = reader.DeserializeWithDefault("ReadEventSource", XmlNs, new EventSource());
            WriteEventSource = reader.DeserializeWithDefault("WriteEventSource", XmlNs, new EventSource());
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The write order and the defaults must match ReadXmlElement so that a written group
            // reads back with the same values.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("AutoRead", XmlNs, AutoRead, DefaultAutoRead);
            writer.WriteElementStringAsBooleanWithDefault("AutoSubscribe", XmlNs, AutoSubscribe, DefaultAutoSubscribe);
            writer.WriteElementStringAsBooleanWithDefault("AutoWrite", XmlNs, AutoWrite, DefaultAutoWrite);
            writer.SerializeWithDefault("ReadEventSource", XmlNs, ReadEventSource, new EventSource());
            writer.SerializeWithDefault("WriteEventSource", XmlNs, WriteEventSource, new EventSource());
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private PointBindingGroup DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBindingGroup>();
            // The parameterless constructor supplies the defaults, and because this is a
            // PointBindingGroup, the call resolves to the private CopyFrom overload below.
            PointBindingGroup bindingGroup = new PointBindingGroup();
            bindingGroup.CopyFrom(this);
            return bindingGroup;
        }

        /// <summary>
        /// Copies the property values of another point binding group into this one; the event sources are cloned.
        /// </summary>
        /// <param name="pointBindingGroup">The point binding group to copy from.</param>
        private void CopyFrom([NotNull] PointBindingGroup pointBindingGroup)
        {
            // The three flags are copied by value and the event sources are cloned, so later
            // changes to one group's sources do not reach the other; OnlineBinder is left
            // untouched.
            ContractUtils.RequiresNotNull(pointBindingGroup, "pointBindingGroup");

            AutoRead = pointBindingGroup.AutoRead;
            AutoSubscribe = pointBindingGroup.AutoSubscribe;
            AutoWrite = pointBindingGroup.AutoWrite;
            ReadEventSource = (EventSource)pointBindingGroup.ReadEventSource.Clone();
            WriteEventSource = (EventSource)pointBindingGroup.WriteEventSource.Clone();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by Code Contracts after public members run: both event sources must be
            // present, which the constructors and the null-rejecting setters maintain.
            Contract.Invariant(_readEventSource != null);
            Contract.Invariant(_writeEventSource != null);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace comes from the type's data contract, and the read and write
                // methods share it so that their element names match.
                ContractUtils.EnsuresNotNullResult<string>();
                return this.DataContractStaticNamespace();
            }
        }

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This handler is referenced only in MakeLinks, where it is passed to LinkEventSource;
            // it forwards to ExecuteRead, which repeats the binder checks.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.PointBindingGroup_ReadEventHandler_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online,
                "Internal error. Online binder is not online in the Read event handler on the connectivity binding group.");            
            ExecuteRead();
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Like ReadEventHandler, this handler is reached only through the link made in
            // MakeLinks, and it forwards to ExecuteWrite.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.RequiresNotNullState(OnlineBinder, Resource1.PointBindingGroup_WriteEventHandler_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online,
                "Internal error. Online binder is not online in the Write event handler on the connectivity binding group.");
            ExecuteWrite();
        }

        // The binder stands for its default group by null.
        [CanBeNull]
        private PointBindingGroup BindingGroupForBinder => ReferenceEquals(this, OnlineBinder.DefaultBindingGroup) ? null : this;

        /// <summary>
        /// Makes or removes the links of the group with its online binder: the automatic Read when going online, the
        /// automatic Write when going offline, the automatic subscription, and the Read and Write event sources.
        /// </summary>
        protected internal override void MakeLinks(bool make)
        {
            // The base check runs first. For example, attaching with AutoRead true and the default
            // AutoSubscribe true runs Read, then Subscribe(true), then links both sources.
            // Detaching with the defaults skips Write because AutoWrite is false, then runs
            // Subscribe(false) and unlinks both sources. So Read comes before subscribing, and
            // Write comes before unsubscribing.
            base.MakeLinks(make);
            if (make)
            {
                if (AutoRead)
                    ExecuteRead();
            }
            else
            {
                if (AutoWrite)
                    ExecuteWrite();
            }
            if (AutoSubscribe)
                ExecuteSubscribe(make);
            // The same make flag and the same handler methods are used for linking and unlinking,
            // so a detach names the same source and handler pair as the attach did.
            OnlineBinder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            OnlineBinder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        private void ResetReadEventSource()
        {
            // Component-model designers find this method by its Reset-plus-property-name pattern;
            // Construct also uses it to give the group a new, separate source.
            ReadEventSource = new EventSource();
        }

        private void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        private bool ShouldSerializeReadEventSource()
        {
            // Designer serializers find this method by its name pattern; a source whose IsNull is
            // true is left out of the serialized output.
            return !ReadEventSource.IsNull;
        }

        private bool ShouldSerializeWriteEventSource()
        {
            return !WriteEventSource.IsNull;
        }
    }
}
