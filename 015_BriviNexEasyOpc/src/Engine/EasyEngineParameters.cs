using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of engine objects.
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Parameters" />
    /// <seealso cref="ComTypes._EasyEngineParameters" />
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyEngineParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
    [DisplayName("Easy OPC Engine Parameters")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("1194FFB4-8AFB-42C6-8BE0-B9043662B41B")]
    [Instances("BriviNex.EasyOpcFactory.Engine.EasyEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyEngineParameters))]
    [MembersFrom(typeof(_Parameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyEngineParameters : Parameters, ComTypes._EasyEngineParameters, INotifyPropertyChanged
    {
        // Constants

        /// <summary>
        /// The default value of the <see cref="DefaultEventQueueSize" /> property.
        /// </summary>
        public const int DefaultDefaultEventQueueSize = 100000;

        /// <summary>
        /// The default value of the <see cref="GarbageCollectionPeriod" /> property.
        /// </summary>
        public const int DefaultGarbageCollectionPeriod = 2000;

        /// <summary>
        /// The default value of the <see cref="WorkerSleepDelay" /> property.
        /// </summary>
        // Note that this is used in a DefaultValue attribute.
        public const int DefaultWorkerSleepDelay = 100;

        // Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _defaultEventQueueSize = DefaultDefaultEventQueueSize;

        // Field initializers hold the defaults, so the default constructor needs no body and
        // matches the DefaultValue attributes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _garbageCollectionPeriod = DefaultGarbageCollectionPeriod;

        // Stays equal to DefaultWorkerSleepDelay, which the DefaultValue attribute on
        // WorkerSleepDelay also uses.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _workerSleepDelay = DefaultWorkerSleepDelay;

        // Construction and destruction


        /// <summary>
        /// Constructs a default instance - with default parameter values.
        /// </summary>
        public EasyEngineParameters()
        {
        }


        /// <summary>
        /// Constructs a copy of an existing instance.
        /// </summary>
        /// <param name="engineParameters">The existing instance.</param>
        public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(Always.PassThroughNonNull(engineParameters, nameof(engineParameters)))
        {
            // The base copy constructor copies the base values; this class's own values follow.
            Always.RequiresNotNull(engineParameters, nameof(engineParameters));

            // Copies the fields directly, bypassing the setters. The source already passed
            // validation, so no check is needed, and no PropertyChanged is raised while the object
            // is being built.
            _defaultEventQueueSize = engineParameters.DefaultEventQueueSize;
            _garbageCollectionPeriod = engineParameters.GarbageCollectionPeriod;
            _workerSleepDelay = engineParameters.WorkerSleepDelay;
        }


        /// <summary>
        /// [Serialization support - not to be called by users]
        /// Constructs from serialization information.
        /// </summary>
        protected EasyEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base constructor already received info through PassThroughNonNull, so a null has
            // thrown before this point. This check keeps the precondition visible in this body.
            Always.RequiresNotNull(info, nameof(info));

            // These go through the public setters, so a stream with an out-of-range value throws
            // ArgumentOutOfRangeException instead of creating an invalid instance. Any
            // PropertyChanged raised here reaches no one, because the event field is NonSerialized
            // and starts empty.
            GarbageCollectionPeriod = info.GetInt32(nameof(GarbageCollectionPeriod));
            WorkerSleepDelay = info.GetInt32(nameof(WorkerSleepDelay));
            DefaultEventQueueSize = info.GetInt32(nameof(DefaultEventQueueSize));
        }

        /// <summary>
        /// Provides the default instance of this class - with default parameter values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyEngineParameters Default
        {
            // A new instance is returned on every call, so a caller that changes it cannot alter
            // the defaults seen by other callers.
            get { return new EasyEngineParameters(); }
        }


        /// <summary>
        /// Tests if two instances have equal values.
        /// </summary>
        /// <param name="engineParameters1">First instance to test; can be <c>null</c>.</param>
        /// <param name="engineParameters2">Second instance to test; can be <c>null</c>.</param>
        /// <returns>
        /// True if the instances have equal values; otherwise false.
        /// </returns>
        public static Boolean operator ==([CanBeNull] EasyEngineParameters engineParameters1,
            [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // Casting to object below and using ReferenceEquals here avoid calling this operator
            // recursively. Two nulls count as equal.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                return true;

            // Exactly one side is null at this point, so the instances cannot be equal.
            if (((object)engineParameters1 == null) || ((object)engineParameters2 == null))
                return false;

            return engineParameters1.Equals(engineParameters2);
        }


        /// <summary>
        /// Tests if two instances have non-equal values.
        /// </summary>
        /// <param name="engineParameters1">First instance to test; can be <c>null</c>.</param>
        /// <param name="engineParameters2">Second instance to test; can be <c>null</c>.</param>
        /// <returns>
        /// True if the instances have non-equal values; otherwise false.
        /// </returns>
        public static Boolean operator !=([CanBeNull] EasyEngineParameters engineParameters1,
            [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // Defined through == so the two operators can never disagree.
            return !(engineParameters1 == engineParameters2);
        }

        // Public methods

        /// <summary>
        /// Serialization support - from <see cref="T:System.Runtime.Serialization.ISerializable" />.
        /// </summary>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base writes its values first. The keys below are the property names the
            // deserialization constructor reads, so a renamed property changes the stored key and
            // breaks old streams.
            base.GetObjectData(info, context);

            // Write all properties
            info.AddValue(nameof(GarbageCollectionPeriod), GarbageCollectionPeriod);
            // Key order does not matter to SerializationInfo, but each key must match one GetInt32
            // call in the constructor.
            info.AddValue(nameof(WorkerSleepDelay), WorkerSleepDelay);
            info.AddValue(nameof(DefaultEventQueueSize), DefaultEventQueueSize);
        }

        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [Description("Garbage collection period. Number of milliseconds.")]
        [DisplayName("Garbage Collection Period")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int GarbageCollectionPeriod
        {
            get { return _garbageCollectionPeriod; }
            set
            {
                // IsNonzeroTimeout accepts -1 and any positive value, and rejects 0 and
                // int.MinValue, matching the ValidValue and InvalidValue attributes above. Unlike
                // the other two properties, -1 is a legal period here, so don't tighten this to
                // value > 0 without updating those attributes.
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));

                // Assigning the current value returns early, so PropertyChanged fires only on a
                // real change and binding loops do not repeat.
                if (value == _garbageCollectionPeriod)
                    return;

                _garbageCollectionPeriod = value;
                OnPropertyChanged(nameof(GarbageCollectionPeriod));
            }
        }

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultWorkerSleepDelay)]
        // Note that a constant is used in the attribute.
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [Description("Worker sleep delay. Number of milliseconds.")]
        [DisplayName("Worker Sleep Delay")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int WorkerSleepDelay
        {
            get { return _workerSleepDelay; }
            set
            {
                // Strictly positive. -1 is rejected here, unlike GarbageCollectionPeriod, and the
                // InvalidValue(-1) attribute relies on that.
                Always.Requires<ArgumentOutOfRangeException>(value > 0);

                if (value == _workerSleepDelay)
                    return;

                _workerSleepDelay = value;
                OnPropertyChanged(nameof(WorkerSleepDelay));
            }
        }

        /// <summary>
        /// Default event queue size.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultDefaultEventQueueSize)]
        [Description("Default event queue size.")]
        [DisplayName("Default Event Queue Size")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int DefaultEventQueueSize
        {
            get { return _defaultEventQueueSize; }
            set
            {
                // Same range as value > 0. A queue size must hold at least one event, and
                // int.MaxValue is accepted.
                Always.Requires<ArgumentOutOfRangeException>(value >= 1);

                if (value == _defaultEventQueueSize)
                    return;

                _defaultEventQueueSize = value;
                OnPropertyChanged(nameof(DefaultEventQueueSize));
            }
        }

        /// <summary>
        /// Tests for value equality - from <see cref="Object" />.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            // Comparing exact runtime types rather than using "is" keeps Equals symmetric. A
            // derived instance never equals a base instance even when all shared values match.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            return Equals((EasyEngineParameters)obj);
        }

        /// <summary>
        /// Returns a hash code - from <see cref="Object" />.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // XOR of the three values. Values that compare equal always give equal hashes, as
            // Equals requires. Swapped values collide, for example 100 and 2000 in either order,
            // which is acceptable for a hash. The trailing 0 has no effect on the result.
            return DefaultEventQueueSize.GetHashCode() ^
                GarbageCollectionPeriod.GetHashCode() ^
                WorkerSleepDelay.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Creates an exact copy of this object - from <see cref="ICloneable" />.
        /// </summary>
        public override Object Clone()
        {
            // Returns a new independent instance, never this one.
            return DeepClone();
        }

        // Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged;

        // Explicit interface implementations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyEngineParameters.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyEngineParameters.StandardName
        {
            get
            {
                // The cast reaches the explicit _Parameters implementation on the base, which this
                // class cannot call by its member name.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        // Protected methods

        /// <summary>
        /// Tests for value equality with another object.
        /// </summary>
        /// <param name="other">Another object to test; cannot be null.</param>
        /// <returns>
        /// True if the instance is equal to another instance; otherwise false.
        /// </returns>
        protected Boolean Equals([NotNull] EasyEngineParameters other)
        {
            // Public callers reach this only through Equals(object) or ==, which have already
            // excluded null.
            Always.RequiresNotNull(other, nameof(other));

            // Any property added to this class must also be added here, in GetHashCode, in the
            // copy constructor, in GetObjectData and in the XML methods.
            return
                (base.Equals(other)) &&
                (other.DefaultEventQueueSize == DefaultEventQueueSize) &&
                (other.GarbageCollectionPeriod == GarbageCollectionPeriod) &&
                (other.WorkerSleepDelay == WorkerSleepDelay);
        }
        // CallerMemberName supplies the property name when a setter calls this without an
        // argument. Overrides should still raise the event.
        protected virtual void OnPropertyChanged([CanBeNull][CallerMemberName] String propertyName = null)
        {
            // Copying the delegate into a local means a handler removed on another thread cannot
            // leave a null to be invoked between the test and the call.
            if (this.PropertyChanged is { } propertyChanged)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads one XML element in a custom format - from <see cref="Parameters" />.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base elements come first in the stream, so the base must read them before this
            // class reads its own.
            base.ReadXmlElement(reader);

            // The read order must follow the write order in WriteXmlElement, because the reader
            // moves forward element by element. The matching Default constant is passed as the
            // fallback value.
            DefaultEventQueueSize = reader.ReadElementContentAsIntWithDefault("DefaultEventQueueSize", XmlNs,
                DefaultDefaultEventQueueSize);
            // Assigning through the setter applies the same range check as code does, so invalid
            // XML content throws.
            GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", XmlNs,
                DefaultGarbageCollectionPeriod);
            WorkerSleepDelay = reader.ReadElementContentAsIntWithDefault("WorkerSleepDelay", XmlNs,
                DefaultWorkerSleepDelay);
        }

        /// <summary>
        /// Writes one XML element in a custom format - from <see cref="Parameters" />.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // Each default constant is passed along with the current value. Keep the element names
            // identical to those in ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("DefaultEventQueueSize", XmlNs, DefaultEventQueueSize,
                DefaultDefaultEventQueueSize);
            writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", XmlNs, GarbageCollectionPeriod,
                DefaultGarbageCollectionPeriod);
            writer.WriteElementStringAsIntWithDefault("WorkerSleepDelay", XmlNs, WorkerSleepDelay,
                DefaultWorkerSleepDelay);
        }

        // Private properties

        /// <summary>
        /// XML namespace of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private String XmlNs
        {
            // Both XML methods use this namespace, so elements are written and read under the same
            // data-contract namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<EasyEngineParameters>(this); }
        }

        // Private methods

        /// <summary>
        /// Performs a local deep copy of this instance.
        /// </summary>
        [NotNull]
        private EasyEngineParameters DeepClone()
        {
            // The copy constructor copies all three int fields, so the clone shares no state with
            // this instance that later changes could affect.
            return new EasyEngineParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Exposes the runtime type to COM clients through the interface.
        Type ComTypes._EasyEngineParameters.GetType()
        {
            return GetType();
        }
    }
}
