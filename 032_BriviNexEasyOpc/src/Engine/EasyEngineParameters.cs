using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of engine objects.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyEngineParameters))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
    [BaseLib.Annotations.Designable]
    [Guid("1194FFB4-8AFB-42C6-8BE0-B9043662B41B")]
    [BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.Engine.EasyEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyEngineParameters))]
    [BaseLib.Annotations.MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class EasyEngineParameters : Parameters, INotifyPropertyChanged, ComTypes._EasyEngineParameters
    {
        #region Constants
        /// <summary>Default default event queue size (100000).</summary>
        public const int DefaultDefaultEventQueueSize = 100000;
        /// <summary>Default auto adjustment period (500 milliseconds).</summary>
        public const int DefaultAutoAdjustmentPeriod = 500;
        /// <summary>Default garbage collection period (2000 milliseconds).</summary>
        public const int DefaultGarbageCollectionPeriod = 2000;
        /// <summary>Default worker sleep delay (100 milliseconds).</summary>
        public const int DefaultWorkerSleepDelay = 100;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SecuritySafeCritical]
        public EasyEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters"> The object to copy from. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : this()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

        }
        #endregion

        #region Protected constructors
        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
            _garbageCollectionPeriod = info.GetInt32("GarbageCollectionPeriod");
            _autoAdjustmentPeriod = info.GetInt32("AutoAdjustmentPeriod");
            _workerSleepDelay = info.GetInt32("WorkerSleepDelay");
            _defaultEventQueueSize = info.GetInt32("DefaultEventQueueSize");
        }

        #endregion

        #region Operators
        /// <summary>
        /// Compare two objects for equality.
        /// </summary>
        /// <param name="engineParameters1"> The first object to compare; <c>null</c> is allowed. </param>
        /// <param name="engineParameters2"> The second object to compare; <c>null</c> is allowed. </param>
        /// <returns> <c>true</c> if the values of its operands are equal; <c>false</c> otherwise. </returns>
        public static bool operator ==([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // This covers both operands being null and both being the same instance, without
            // calling Equals.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                return true;
            // Exactly one operand is null here. Returning early keeps Equals from being called on
            // a null reference.
            if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null))
                return false;
            // This goes through Equals(object), so the exact-type rule applies to the operator as
            // well.
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Compare two objects for equality.
        /// </summary>
        /// <param name="engineParameters1"> The first object to compare; <c>null</c> is allowed. </param>
        /// <param name="engineParameters2"> The second object to compare; <c>null</c> is allowed. </param>
        /// <returns> <c>false</c> if the values of its operands are equal; <c>true</c> otherwise. </returns>
        public static bool operator !=([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // Defining != through == keeps the two operators from ever disagreeing.
            return !(engineParameters1 == engineParameters2);
        }

        #endregion

        #region ISerializable Members
        /// <summary>
        /// Populates a <c>SerializationInfo</c> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"> The <c>SerializationInfo</c> to populate with data. </param>
        /// <param name="context"> The destination (see <c>StreamingContext</c>) for this serialization. </param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
            // The base class adds its entries before this class adds its own.
            base.GetObjectData(info, context);

            // Own properties
            info.AddValue("GarbageCollectionPeriod", GarbageCollectionPeriod);
            // The entry names act as keys in stored binary streams, so renaming one separates it
            // from data written earlier.
            info.AddValue("AutoAdjustmentPeriod", AutoAdjustmentPeriod);
            info.AddValue("WorkerSleepDelay", WorkerSleepDelay);
            info.AddValue("DefaultEventQueueSize", DefaultEventQueueSize);
        }

        #endregion

        #region Public properties
        // The initializers take the public constants, so the default constructor and DeepClone
        // start from the defaults. Each DefaultValue attribute names the same constant.
        private int _autoAdjustmentPeriod = DefaultAutoAdjustmentPeriod;

        /// <summary>
        /// Auto adjustment period. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAutoAdjustmentPeriod)]
        [Description("Auto adjustment period. Number of milliseconds.")]
        [DisplayName("Auto Adjustment Period")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int AutoAdjustmentPeriod
        {
            get { return _autoAdjustmentPeriod; }
            set 
            {
                // An assignment of the current value is ignored and raises no event. This includes
                // an XML read that yields a value equal to the current one.
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                if (value == _autoAdjustmentPeriod)
                    return;

                _autoAdjustmentPeriod = value;
                // CallerMemberName fills in "AutoAdjustmentPeriod", so the event names the
                // property without a string literal.
                OnPropertyChanged();
            }
        }

        private int _garbageCollectionPeriod = DefaultGarbageCollectionPeriod;

        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        [Description("Garbage collection period. Number of milliseconds.")]
        [DisplayName("Garbage Collection Period")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int GarbageCollectionPeriod
        {
            get { return _garbageCollectionPeriod; }
            set 
            {
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                    throw new ArgumentOutOfRangeException("value");
                if (value == _garbageCollectionPeriod)
                    return;

                _garbageCollectionPeriod = value;
                // CallerMemberName fills in "GarbageCollectionPeriod".
                OnPropertyChanged();
            }
        }

        private int _workerSleepDelay = DefaultWorkerSleepDelay;

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultWorkerSleepDelay)]
        [Description("Worker sleep delay. Number of milliseconds.")]
        [DisplayName("Worker Sleep Delay")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int WorkerSleepDelay
        {
            get { return _workerSleepDelay; }
            set 
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _workerSleepDelay)
                    return;

                _workerSleepDelay = value;
                // CallerMemberName fills in "WorkerSleepDelay".
                OnPropertyChanged();
            }
        }

        // Unlike the periods, -1 is listed as invalid for the queue size, and the invariant
        // requires at least 1.
        private int _defaultEventQueueSize = DefaultDefaultEventQueueSize;

        /// <summary>
        /// Default event queue size.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultDefaultEventQueueSize)]
        [Description("Default event queue size.")]
        [DisplayName("Event Queue Size")]
        [PropertyBehavior(true)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int DefaultEventQueueSize
        {
            get { return _defaultEventQueueSize; }
            set 
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _defaultEventQueueSize)
                    return;

                _defaultEventQueueSize = value;
                // CallerMemberName fills in "DefaultEventQueueSize".
                OnPropertyChanged();
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Copies values of this object’s properties to the target object.
        /// </summary>
        /// <param name="target"> The target object. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyEngineParameters target)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(target, "target");

            // The parameter validity is guaranteed by compiler/runtime. No further argument checking needed.

        }

        /// <summary>
        /// Compares this object with another object for value equality.
        /// </summary>
        /// <param name="obj"> The object to compare with this instance </param>
        /// <returns> <c>true</c> if this instance is value-equal to <c>value</c>, <c>false</c> otherwise. </returns>
        /// <remarks>
        /// If the <c>obj</c> argument is <c>null</c> or is not of exactly the same type as this instance, this method
        /// returns <c>false</c>.
        /// </remarks>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so a derived instance is never equal to a base
            // instance. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj == null  ||  GetType() != obj.GetType())
                return false;

            return Equals((EasyEngineParameters) obj);
        }

        /// <summary>
        /// Returns the hash code of this object, for use in hashing algorithms and data structures.  
        /// </summary>
        /// <returns> Hash code of this object. </returns>
        public override int GetHashCode()
        {
            // This uses exactly the four properties that Equals compares, so equal objects always
            // hash alike. XOR lets values cancel or swap. For example, AutoAdjustmentPeriod 500
            // with WorkerSleepDelay 100, and the same two values swapped, give the same hash,
            // although the objects are not equal.
            return AutoAdjustmentPeriod.GetHashCode() ^ DefaultEventQueueSize.GetHashCode() ^ GarbageCollectionPeriod.GetHashCode() ^ WorkerSleepDelay.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns> Cloned object. </returns>
        public override object Clone()
        {
            // The result equals this instance by value through Equals and ==, but it is a
            // different reference.
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ComTypes._EasyEngineParameters interface implementation
        string ComTypes._EasyEngineParameters.DisplayString
        {
            // This forwards to ToString, so COM clients see the same text as .NET callers.
            get { return ToString(); }
        }

        string ComTypes._EasyEngineParameters.StandardName
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

                return Name;
            }
            // The cast routes the setter through the base class's implementation of the base COM
            // interface, so its handling applies here too. The getter above returns Name.
            set { ((BaseLib.ComTypes._Parameters) this).StandardName = value; }
        }

        // This explicit COM member needs no extra qualifier: inside the class a plain GetType()
        // binds to object.GetType, never to this interface member, so there is no recursion. It
        // returns the runtime type, which may be a derived class.
        System.Type ComTypes._EasyEngineParameters.GetType()
        {
            return GetType();
        }
        #endregion

        #region Non-public methods
        /// <summary>
        /// Compares this object with another object for value equality.
        /// </summary>
        /// <param name="engineParameters"> The object to compare with this instance; it must not be <c>null</c> </param>
        /// <returns> <c>true</c> if this instance is value-equal to <c>value</c>, <c>false</c> otherwise. </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyEngineParameters engineParameters)
        {
            // The same four properties appear in GetHashCode, DeepClone, GetObjectData and both
            // XML methods. A new property has to be added to all of them together, or copies and
            // round trips will stop comparing equal.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

            // (When references are equal, values are automatically equal.)
            return
                AutoAdjustmentPeriod == engineParameters.AutoAdjustmentPeriod
                && DefaultEventQueueSize == engineParameters.DefaultEventQueueSize
                && GarbageCollectionPeriod == engineParameters.GarbageCollectionPeriod
                && WorkerSleepDelay == engineParameters.WorkerSleepDelay
                && true;
        }

        /// <summary>
        /// Called on any change in any property value.
        /// </summary>
        /// <param name="propertyName"> Name of property. </param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged(
            // ReSharper disable once InconsistentNaming
            [CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // Copying to a local first means a handler removed on another thread, between the null
            // check and the call, cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reader on this element, positioned on its start tag.
        /// </summary>
        /// <param name="reader"> The reader to read from. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(reader, "reader");

            // The base class reads its elements first, because WriteXmlElement writes them first.
            // The four reads then follow in the same order as the writes. Each value goes through
            // its property setter, so a value that differs from the current one raises
            // PropertyChanged.
            base.ReadXmlElement(reader);

            // Properties in Xml element
            AutoAdjustmentPeriod = reader.ReadElementContentAsIntWithDefault("AutoAdjustmentPeriod", XmlNs, DefaultAutoAdjustmentPeriod);
            DefaultEventQueueSize = reader.ReadElementContentAsIntWithDefault("DefaultEventQueueSize", XmlNs, DefaultDefaultEventQueueSize);
            GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", XmlNs, DefaultGarbageCollectionPeriod);
            WorkerSleepDelay = reader.ReadElementContentAsIntWithDefault("WorkerSleepDelay", XmlNs, DefaultWorkerSleepDelay);
        }

        /// <summary>
        /// Writer on the element, positioned where the start tag of the element should be written.
        /// </summary>
        /// <param name="writer"> The writer to write to. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            // Properties in Xml element
            writer.WriteElementStringAsIntWithDefault("AutoAdjustmentPeriod", XmlNs, AutoAdjustmentPeriod, DefaultAutoAdjustmentPeriod);
            // The element order here must stay the same as the read order in ReadXmlElement. The
            // reader goes forward only.
            writer.WriteElementStringAsIntWithDefault("DefaultEventQueueSize", XmlNs, DefaultEventQueueSize, DefaultDefaultEventQueueSize);
            writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", XmlNs, GarbageCollectionPeriod, DefaultGarbageCollectionPeriod);
            writer.WriteElementStringAsIntWithDefault("WorkerSleepDelay", XmlNs, WorkerSleepDelay, DefaultWorkerSleepDelay);
        }

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private EasyEngineParameters DeepClone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyEngineParameters>();

            // (Don't copy PropertyChanged delegates.)
            EasyEngineParameters result = new EasyEngineParameters();
            // Fields are assigned directly, bypassing the setters, so building the copy raises no
            // events. The new object starts with no PropertyChanged subscribers, so the original's
            // listeners never hear about changes to the clone.
            result._defaultEventQueueSize = _defaultEventQueueSize;
            result._autoAdjustmentPeriod = _autoAdjustmentPeriod;
            result._garbageCollectionPeriod = _garbageCollectionPeriod;
            result._workerSleepDelay = _workerSleepDelay;
            return result;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

                // Every element of this type is read and written under this one namespace. If it
                // changes, XML written earlier no longer matches the names being read.
                return Schema.Nc.Any.NamespaceName;
            }
        }

        #endregion

        #region Object invariant
        // ReSharper disable once InconsistentNaming
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // A queue size of 1 is the smallest allowed value. Contract.Invariant takes effect
            // only when the Code Contracts rewriter processes the assembly.
            System.Diagnostics.Contracts.Contract.Invariant(_defaultEventQueueSize >= 1);
            // The two periods go through the nonzero-timeout check, and their ValidValue
            // attributes list -1 as accepted. Zero and Int32.MinValue are listed as invalid.
            System.Diagnostics.Contracts.Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_autoAdjustmentPeriod));
            System.Diagnostics.Contracts.Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_garbageCollectionPeriod));
            // Unlike the periods, the worker sleep delay must be strictly positive, so -1 is
            // listed as invalid here.
            System.Diagnostics.Contracts.Contract.Invariant(_workerSleepDelay > 0);
        }

        #endregion
    }
}
