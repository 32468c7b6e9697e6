using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    ///   Holds an OPC server and item descriptor, as arguments to some operation.
    /// </summary>
    // Knowing the derived types is needed for [DataContract] attribute to work with the .NET
    // version of Newtonsoft's JSON serializer.
    [Serializable]
    [System.Runtime.Serialization.KnownType(typeof(ServerDescriptor))]
    [System.Runtime.Serialization.KnownType(typeof(DAItemDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [DisplayName(@"OPC-DA Item Arguments")]
    [Description(@"Holds an OPC server and item descriptor, as arguments to some operation.")]
#pragma warning disable IDE0055 // ComEmbedding analyzer doesn't like unusual Guid spacing.
    [ComVisible(true), ComDefaultInterface(typeof(_DAItemArguments)), GuidAttribute("248DDD9E-AAF6-4C38-9554-A5CD1B9CF8BE")]
#pragma warning restore IDE0055
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [MembersFrom(typeof(_OperationArguments))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DAItemArguments: OperationArguments, _DAItemArguments
    {
        #region Private Declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAItemDescriptor _itemDescriptor;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        [ThrowsNothing]
        public DAItemArguments() : this(DefaultServerDescriptor, DefaultItemDescriptor, null)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="itemDescriptor">Descriptor of the OPC item.</param>
        /// <param name="state">Application-defined state object.</param>
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] object state)
          : base(state)
        {
            // Both descriptors are checked before either property is assigned, so a null for the
            // item descriptor throws without leaving a half-set server descriptor observable.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            // Assigned through the property setters, which repeat the non-null rule; the fields
            // therefore hold non-null values after every constructor.
            ServerDescriptor = serverDescriptor;
            ItemDescriptor = itemDescriptor;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the OPC server.</param>
        /// <param name="itemDescriptor">Descriptor of the OPC item.</param>
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), null)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">OPC data type.</param>
        /// <param name="state">Application-defined state object.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public DAItemArguments([NotNull][ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
          [NotNull] string itemId, [NotNull] VarType dataType, [CanBeNull] object state)
            : this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass))),
                new DAItemDescriptor(Always.PassThroughNonNull(itemId, nameof(itemId)), Always.PassThroughNonNull(dataType, nameof(dataType))),
                state)
        {
            // The chained constructor has already built the item descriptor from dataType; this
            // check runs afterwards and throws ArgumentException for an unacceptable type, so no
            // instance escapes with it.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        /// <param name="dataType">OPC data type.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public DAItemArguments([NotNull][ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType)
            : this(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(serverClass, nameof(serverClass)),
              Always.PassThroughNonNull(itemId, nameof(itemId)), Always.PassThroughNonNull(dataType, nameof(dataType)), null)
        {
            // The delegated constructor already validated dataType, so this repeats the same check
            // with the same outcome.
            DAUtilities.ValidateDataType(dataType, nameof(dataType));
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item ID.</param>
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public DAItemArguments([NotNull][ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
            : this(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(serverClass, nameof(serverClass)),
              Always.PassThroughNonNull(itemId, nameof(itemId)), (VarType)VarTypes.Empty)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        /// </summary>
        /// <param name="args">The object to copy the initialization parameters from.</param>
        [Throws(typeof(ArgumentNullException))]
        public DAItemArguments([NotNull] DAItemArguments args)
            : base(Always.PassThroughNonNull(args, nameof(args)))
        {
            // The copy constructor builds new descriptors from the source's descriptors rather
            // than sharing them, so changing a descriptor on the copy never touches the original;
            // Clone relies on this for its shared-nothing result.
            ItemDescriptor = new DAItemDescriptor(args.ItemDescriptor);
            ServerDescriptor = new ServerDescriptor(args.ServerDescriptor);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAItemArguments" /> class.
        ///   This constructor is used at deserialization.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected DAItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Keys are the property names and must match the strings written in GetObjectData;
            // renaming either side breaks reading previously serialized data.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>(nameof(ServerDescriptor));
            ItemDescriptor = info.GetObjectNotNull<DAItemDescriptor>(nameof(ItemDescriptor));
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        ///   Data Access item descriptor for a NULL item.
        /// </summary>
        /// <value>Data Access item descriptor for a NULL item.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAItemDescriptor DefaultItemDescriptor
        {
            // Returns the shared DAItemDescriptor.Null instance; the parameterless constructor
            // uses it, so a default instance holds a null item rather than a null reference.
            [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
            [ThrowsNothing]
            get => DAItemDescriptor.Null;
        }

        /// <summary>
        ///   Default descriptor of the OPC server to be used in the operation
        /// </summary>
        /// <value>Default descriptor of the OPC server to be used in the operation.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            // Qualified through EasyOpc because the instance property of the same name would
            // otherwise be resolved here.
            [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
            [ThrowsNothing]
            get => EasyOpc.ServerDescriptor.Null;
        }

        #endregion

        #region Operators

        /// <summary>
        ///   Returns the result of an equality comparison of two given instances.
        /// </summary>
        /// <param name="itemArguments1">The first instance.</param>
        /// <param name="itemArguments2">The second instance.</param>
        /// <returns>True if the instances are considered equal; otherwise false.</returns>
        [SuppressMessage("ReSharper", "UseNullPropagation")]
        [SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods", Justification="Reviewed. In an operator == overload, it is OK to compare to null; FxCop not smart enough?")]
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAItemArguments itemArguments1, [CanBeNull] DAItemArguments itemArguments2)
        {
            // The reference check handles both-null and same-instance cases before the null test
            // below, so two nulls compare equal and Equals is never called on a null receiver.
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;

            if (itemArguments1 is null || itemArguments2 is null)
                return false;

            return itemArguments1.Equals(itemArguments2);
        }

        /// <summary>
        ///   Returns the result of an inequality comparison of the two given instances.
        /// </summary>
        /// <param name="itemArguments1">The first instance.</param>
        /// <param name="itemArguments2">The second instance.</param>
        /// <returns>True if the instances are not considered equal; otherwise false.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAItemArguments itemArguments1, [CanBeNull] DAItemArguments itemArguments2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(itemArguments1 == itemArguments2);
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Descriptor of the OPC server to be used in the operation
        /// </summary>
        /// <value>OPC Server descriptor.</value>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is null.</exception>
        [DataMember]
        [DisplayName(@"Server Descriptor")]
        [Description(@"Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ServerDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public ServerDescriptor ServerDescriptor
        {
            [ThrowsNothing]
            get => _serverDescriptor;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected so the field invariant holds for callers setting the property
                // directly, including designers.
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
            }
        }

        /// <summary>
        ///   Descriptor of the OPC item to be used in the operation
        /// </summary>
        /// <value>OPC item Descriptor.</value>
        /// <exception cref="ArgumentNullException"><paramref name="value" /> is null.</exception>

        [DataMember]
        [DisplayName(@"Item Descriptor")]
        [Description(@"Gets or sets the OPC item descriptor that is an argument to the operation.")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DAItemDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAItemDescriptor ItemDescriptor
        {
            [ThrowsNothing]
            get => _itemDescriptor;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here for the same reason as for the server descriptor.
                Always.RequiresNotNull(value, nameof(value));
                _itemDescriptor = value;
            }
        }

        #endregion

        #region Overridden Object Methods

        /// <summary>
        ///   Determines whether the specified System.Object is equal to this instance.
        /// </summary>
        /// <param name="obj">The System.Object to compare with this instance.</param>
        /// <returns>
        ///   true if the specified System.Object is equal to this instance;
        ///   otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime type must match, so an instance of a derived type never equals a
            // plain DAItemArguments even when all shared fields agree; this keeps Equals symmetric
            // across the hierarchy.
            if (obj is null || GetType() != obj.GetType())
                return false;

            var other = (DAItemArguments)obj;
            return Equals(other);
        }

        /// <summary>
        ///   Serves as a hash function for the <see cref="System.Object" />.
        /// </summary>
        /// <returns>A hash code for this object.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash combines the base state hash with both descriptor hashes, matching Equals,
            // which also requires base equality and equal descriptors; keep the two in step or
            // equal instances may hash differently.
            return base.GetHashCode() ^ ServerDescriptor.GetHashCode() ^ ItemDescriptor.GetHashCode();
        }

        /// <summary>
        ///   Returns a string that represents the current object. The format may change from version to version; this
        ///   is not meant to produce strings for parsing as a interoperable data.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Design", "CA1065")]
        [SuppressMessage("Microsoft.Design", "CA1031", Justification="No exceptions of interest, so no annotation present.")]
        public override string ToString()
        {
            return $@"{ServerDescriptor}, {ItemDescriptor}";
        }

        /// <summary>
        ///   Creates a copy of the object (with shared-nothing semantics).
        /// </summary>
        /// <returns>
        ///   A copy of the object (with shared-nothing semantics).
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Implementation of the ISerializable interface

        /// <summary>
        ///   Populates a SerializationInfo object with the object&#39;s data.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [SuppressMessage("ReSharper", "RedundantVerbatimStringPrefix")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first so the base class state travels together with the
            // descriptors under one SerializationInfo.
            base.GetObjectData(info, context);

            // These key strings are the ones the deserialization constructor reads back via
            // nameof; keep them identical to the property names.
            info.AddValue(@"ServerDescriptor", ServerDescriptor);
            info.AddValue(@"ItemDescriptor", ItemDescriptor);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// COM clients get the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAItemArguments.DisplayString => ToString();

        /// <summary>
        /// Exposes the base state setter through the COM interface, where it is otherwise not
        /// reachable.
        /// </summary>
        [ThrowsNothing]
        void _DAItemArguments.SetState(object state)
        {
            base.SetState(state);
        }

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] DAItemArguments other)
        {
            // Callers reach this only with a non-null argument of the exact type, after the checks
            // in Equals(object).
            Always.RequiresNotNull(other, nameof(other));

            // Descriptors are compared with their == operators, so equality here follows whatever
            // equality those types define, not reference identity.
            return base.Equals(other) &&
              other.ServerDescriptor == ServerDescriptor && other.ItemDescriptor == ItemDescriptor;
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Base elements are read before the descriptors because the writer emits them in that
            // order.
            base.ReadXmlElement(reader);

            // A missing element falls back to the default descriptor, matching the writer, which
            // omits values equal to the default; the read order follows the write order.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(@"ServerDescriptor", XmlNs, DefaultServerDescriptor);
            ItemDescriptor = reader.DeserializeWithDefault<DAItemDescriptor>(@"ItemDescriptor", XmlNs, DefaultItemDescriptor);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // Values equal to the defaults are omitted from the XML, so reading back relies on the
            // same defaults to restore them.
            writer.SerializeWithDefault(@"ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault(@"ItemDescriptor", XmlNs, ItemDescriptor, DefaultItemDescriptor);
        }

        [ThrowsNothing]
        private void ResetItemDescriptor()
        {
            ItemDescriptor = DefaultItemDescriptor;
        }

        /// <summary>
        /// Used by the designer and serializers to decide persistence: only a descriptor differing
        /// from the default is persisted, and ResetItemDescriptor restores that default.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeItemDescriptor()
        {
            return ItemDescriptor != DefaultItemDescriptor;
        }

        [ThrowsNothing]
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// Same rule as for the item descriptor: persist only when different from the default, with
        /// ResetServerDescriptor restoring it.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeServerDescriptor()
        {
            return ServerDescriptor != DefaultServerDescriptor;
        }

        /// <summary>
        /// The XML namespace comes from the type's data contract, so the element names above are
        /// qualified by it on both read and write.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => this.DataContractStaticNamespace();
        }

        [NotNull]
        [ThrowsNothing]
        private DAItemArguments DeepClone()
        {
            return new DAItemArguments(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Gives COM clients the runtime type through the interface, delegating to the base.
        /// </summary>
        Type _DAItemArguments.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
