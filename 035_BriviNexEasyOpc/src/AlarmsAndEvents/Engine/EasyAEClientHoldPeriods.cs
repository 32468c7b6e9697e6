using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComInterop;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using System.Security.Policy;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
#pragma warning disable 618

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Interface _EasyAEClientHoldPeriods

    /// <summary>
    /// _EasyAEClientHoldPeriods Interface (internal to this assembly).
    /// </summary>
    [ContractClass(typeof(EasyAEClientHoldPeriodsContract))]
    [Guid(ProgIds.EasyAEClientHoldPeriodsInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal interface _EasyAEClientHoldPeriods : _Parameters
    {
        // no need to overload
        string DisplayString { get; }

        // no need to overload
        string StandardName { get; set; }

        /// <summary>
        /// Declared on the dual interface so COM clients can reach the managed type; the explicit
        /// implementation below forwards to object.GetType.
        /// </summary>
        Type GetType();
    }

    #endregion



    #region Contract class for _EasyAEClientHoldPeriods Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEClientHoldPeriods"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEClientHoldPeriods))]
    internal abstract class EasyAEClientHoldPeriodsContract : _EasyAEClientHoldPeriods
    {
        #region _EasyAEClientHoldPeriods Members

        /// <summary>
        /// These members only satisfy the interface and carry no contract conditions.
        /// </summary>
        public abstract string DisplayString {get;}

        public abstract string StandardName
        {
            get;
            set;
        }

        #endregion


        #region Public Interface
        /// <summary>
        /// After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.
        /// </summary>
        public int ServerDetach { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); } }
        #endregion

        #region _EasyAEClientHoldPeriods Members

        /// <summary>
        /// Forwards to object.GetType so the contract class compiles against the interface.
        /// </summary>
        Type _EasyAEClientHoldPeriods.GetType() {return GetType();}

        #endregion
    }

    #endregion



    /// <summary>
    /// Contains optimization parameters that reduce the load on the OPC server
    /// by keeping the connections open should they be soon needed again.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEClientHoldPeriods))]
    [ComVisible(true)]
    [Guid("B0E4C376-C155-4431-94D1-C6E822E173AE")]
    [Designable]
    [Serializable]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEClientHoldPeriods))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAEClientHoldPeriods : Parameters, _EasyAEClientHoldPeriods, ICloneable, INotifyPropertyChanged
    {

        #region Public Static Fields

        /// <summary>Default value of the <see cref="ServerDetach"/> property.</summary>
        public const int DefaultServerDetach = 10000;

        #endregion


        #region Fields

        /// <summary>
        /// The field is initialised here, so a new instance and Default both hold
        /// DefaultServerDetach without constructor code. The editor treats the value as
        /// milliseconds, so 10000 is 10 seconds. The invariant requires the value to stay at or
        /// above 0.
        /// </summary>
        private int _serverDetach = DefaultServerDetach;

        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClientHoldPeriods()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class to values copied from
        /// another instance.
        /// </summary>
        /// <param name="holdPeriods">Instance to copy values from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEClientHoldPeriods([NotNull] EasyAEClientHoldPeriods holdPeriods)
        {
            holdPeriods.RequiresNotNull("holdPeriods");
            // holdPeriods is passed first as the source; this instance is the target.
            CopyFromHelper.Do(holdPeriods, this);
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyAEClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            info.RequiresNotNull("info");
            // The base constructor has already restored its part of the state before this helper
            // sees the instance.
            GetObjectDataHelper.Do(this, info);
        }


        /// <summary>
        /// Determines whether specified instances of <see cref="EasyAEClientHoldPeriods"/> are equal.
        /// </summary>
        /// <param name="clientHoldPeriods1">
        /// An <see cref="EasyAEClientHoldPeriods"/> to compare.
        /// </param>
        /// <param name="clientHoldPeriods2">
        /// An <see cref="EasyAEClientHoldPeriods"/> to compare.
        /// </param>
        /// <returns>
        /// True if client hold periodss are equal; false otherwise.
        /// </returns>
        public static bool operator ==
            ([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // The same reference, including both sides null, counts as equal.
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
                return true;

            // Casting to object avoids calling this operator recursively. Exactly one null side
            // means unequal.
            if (((object)clientHoldPeriods1 == null) || ((object)clientHoldPeriods2 == null))
                return false;

            // The virtual Equals also requires matching runtime types, so a derived instance is
            // never equal.
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }


        /// <summary>
        /// Determines whether specified instances of <see cref="EasyAEClientHoldPeriods"/> are not equal.
        /// </summary>
        /// <param name="clientHoldPeriods1">
        /// An <see cref="EasyAEClientHoldPeriods"/> to compare.
        /// </param>
        /// <param name="clientHoldPeriods2">
        /// An <see cref="EasyAEClientHoldPeriods"/> to compare.
        /// </param>
        /// <returns>
        /// True if client hold periodss are not equal; false otherwise.
        /// </returns>
        public static bool operator !=
            ([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // Defined through ==, so the two operators always agree.
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }


        /// <summary>
        /// Gets default value of this type.
        /// </summary>
        [NotNull]
        public static EasyAEClientHoldPeriods Default
        {
            get
            {
                // Postcondition: the result is never null.
                ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();

                // Each read returns a new instance, so changing it does not affect other callers.
                return new EasyAEClientHoldPeriods();
            }
        }


        /// <summary>
        /// After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.
        /// </summary>
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [DataMember, DefaultValue(DefaultServerDetach)]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
        [PropertyBehavior(true)]
        public int ServerDetach
        {
            get {return _serverDetach;}
            // The attributes list 0 to Int32.MaxValue as accepted values, and -1 and
            // Int32.MinValue as expected to throw ArgumentOutOfRangeException.
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                // Assigning the current value raises no PropertyChanged event.
                if (value == _serverDetach) return;
                _serverDetach = value;
                // The field is set before the event is raised, so handlers read the new value.
                // CallerMemberName supplies "ServerDetach".
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Copies values of this instance to another instance.
        /// </summary>
        /// <param name="target">
        /// Target instance to copy values to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientHoldPeriods target)
        {
            target.RequiresNotNull("target");
            // The copy goes through the setter, so the target raises PropertyChanged only when its
            // value actually changes.
            target.ServerDetach = ServerDetach;
        }


        /// <summary>
        /// Determines whether specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="obj"/> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type, so a derived instance never equals this type and
            // equality stays symmetric.
            if (obj == null || GetType() != obj.GetType()) return false;
            var clientHoldPeriods = (EasyAEClientHoldPeriods)obj;
            return Equals(clientHoldPeriods);
        }


        /// <summary>
        /// Calculates a hash code for the current instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only ServerDetach, the same field Equals compares, so equal instances
            // hash alike. A field added to Equals must be added here too.
            return (ServerDetach.GetHashCode());
        }



        #region ICloneable Members Implementation

        /// <summary>
        /// Clones this instance.
        /// </summary>
        object ICloneable.Clone()
        {
            // The explicit implementation keeps an object-typed Clone off the public surface. The
            // copy is shallow.
            return Clone();
        }

        #endregion ICloneable Members Implementation



        #region INotifyPropertyChanged Members Implementation

        /// <summary>
        /// Implements the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members Implementation



        #region _Parameters Members


        /// <summary>
        /// When overridden in a derived class, populates a
        /// <see cref="SerializationInfo"/> object with the data
        /// needed to serialize the target object.
        /// This method fulfills the requirements of <see cref="ISerializable"/> and is also
        /// necessary for COM object (and cannot be overridden).
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Written after the base data under the key "ServerDetach". The key must match the one
            // the deserializing side reads, or saved streams stop loading.
            info.AddValue("ServerDetach", ServerDetach);
        }

        #endregion


        #region _EasyAEClientHoldPeriods Members


        string _EasyAEClientHoldPeriods.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string).AssumeNotNull();
            }
        }

        string _EasyAEClientHoldPeriods.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string).AssumeNotNull();
            }
            // The setter delegates to the _Parameters implementation of StandardName.
            set {((_Parameters)this).StandardName = value;}
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Determines whether specified instance is equal to another instance.
        /// </summary>
        /// <param name="other">
        /// Instance to compare to.
        /// </param>
        /// <returns>
        /// True if this instance and the other instance are equal; false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAEClientHoldPeriods other)
        {
            other.RequiresNotNull("other");

            // ServerDetach is the only value compared. Keep this in step with GetHashCode and
            // CopyTo.
            if (ServerDetach != other.ServerDetach) return false;
            return true;
        }


        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the changed property.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads XML element representing this instance.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);
            // XmlReader is forward-only, so base content is read first, in the order
            // WriteXmlElement writes it. A missing element falls back to DefaultServerDetach.
            ServerDetach = reader.ReadElementContentAsIntWithDefault("ServerDetach", XmlNs, DefaultServerDetach);
        }


        /// <summary>
        /// Writes an XML element representing this instance.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> to write to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Written after base content, matching the order ReadXmlElement reads it. The same
            // default is passed on both sides.
            writer.WriteElementStringAsIntWithDefault("ServerDetach", XmlNs, ServerDetach, DefaultServerDetach);
        }

        /// <summary>
        /// Gets XML namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Reading and writing share this namespace, so changing any part of it stops
                // previously written XML from matching on read.
                return BriviNexNs.Top + "EasyOpc/" + XmlTypeName;
            }
        }

        [NotNull]
        private EasyAEClientHoldPeriods Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();
            // The copy is shallow: the int is copied, and the clone starts with the same
            // PropertyChanged subscribers.
            return (EasyAEClientHoldPeriods)MemberwiseClone();
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // When runtime contract checking is on, Code Contracts checks this invariant at the
            // exit of public members.
            Contract.Invariant(_serverDetach >= 0);
        }

        #endregion



        #region _EasyAEClientHoldPeriods Members

        /// <summary>
        /// Explicit implementation for COM clients of the dual interface.
        /// </summary>
        Type _EasyAEClientHoldPeriods.GetType()
        {
            return GetType();
        }

        #endregion

    }

}
#pragma warning restore 618
