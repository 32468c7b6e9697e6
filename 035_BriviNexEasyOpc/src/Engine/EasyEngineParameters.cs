using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;

using Contract = System.Diagnostics.Contracts.Contract;
// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared
    /// among all instances of engine objects.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyEngineParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
    [Designable]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // Tests
    [Guid("1194FFB4-8AFB-42C6-8BE0-B9043662B41B")]
    [Instances(typeof(EasyEngineParameters))]
    [Instances("BriviNex.EasyOpcClassicFactory.Engine.EasyEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof(_Parameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class EasyEngineParameters : Parameters, _EasyEngineParameters, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Default default event queue size.
        /// </summary>
        public const int DefaultDefaultEventQueueSize = 100000;

        /// <summary>
        /// Default auto adjustment period.
        /// </summary>
        public const int DefaultAutoAdjustmentPeriod = 500;

        /// <summary>
        /// Default garbage collection period.
        /// </summary>
        public const int DefaultGarbageCollectionPeriod = 2000;

        /// <summary>
        /// Default worker sleep delay.
        /// </summary>
        public const int DefaultWorkerSleepDelay = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyEngineParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SecuritySafeCritical]
        public EasyEngineParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyEngineParameters"/> class from another instance.
        /// </summary>
        /// <param name="engineParameters">The other <see cref="EasyEngineParameters"/> instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : this()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
        }

        /// <summary>
        /// Special constructor used by serialization.
        /// </summary>
        /// <param name="info">The serialization information provided by the serialization formatter.</param>
        /// <param name="context">The serialization context provided by the serialization formatter.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyEngineParameters(
            // ReSharper disable NotNullMemberIsNotInitialized
            [NotNull] SerializationInfo info, StreamingContext context)
            // ReSharper restore NotNullMemberIsNotInitialized
            : base(info, context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyEngineParameters"/> objects are equal.
        ///
        /// </summary>
        /// <param name="engineParameters1">The first engine parameters.</param>
        /// <param name="engineParameters2">The second engine parameters.</param>
        /// <returns>
        /// 	<c>true</c> if <paramref name="engineParameters1"/> equals <paramref name="engineParameters2"/>; otherwise, <c>false</c>.
        /// </returns>
        // ReSharper disable once InconsistentNaming
        public static bool operator ==([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // This also covers both operands being null, which count as equal.
            if (ReferenceEquals(engineParameters1, engineParameters2))
            {
                return true;
            }

            // The casts to object make these comparisons plain reference checks. Without them they
            // would call this operator again and recurse without end. Both-null was already
            // handled above, so exactly one side is null here.
            if ((object) engineParameters1 == null || (object) engineParameters2 == null)
            {
                return false;
            }

            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyEngineParameters"/> objects are different.
        /// </summary>
        /// <param name="engineParameters1">The first engine parameters.</param>
        /// <param name="engineParameters2">The second engine parameters.</param>
        /// <returns>
        /// 	<c>true</c> if <paramref name="engineParameters1"/> does not equal <paramref name="engineParameters2"/>; otherwise, <c>false</c>.
        /// </returns>
        // ReSharper disable InconsistentNaming
        public static bool operator !=([CanBeNull] EasyEngineParameters engineParameters1, [CanBeNull] EasyEngineParameters engineParameters2)
        // ReSharper restore InconsistentNaming
        {
            // Defined as the negation of == so that the two operators can never disagree.
            return !(engineParameters1 == engineParameters2);
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/>
        /// with the data needed to serialize this object.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, nameof(info));

            // The base data goes in before this class's own values.
            base.GetObjectData(info, context);

            // Own data
            info.AddValue("GarbageCollectionPeriod", this.GarbageCollectionPeriod);
            // SerializationInfo.AddValue throws if a name is already present. These keys must not
            // collide with any name added by base.GetObjectData above, and each must stay unique
            // here.
            info.AddValue("AutoAdjustmentPeriod", this.AutoAdjustmentPeriod);
            info.AddValue("WorkerSleepDelay", this.WorkerSleepDelay);
            info.AddValue("DefaultEventQueueSize", this.DefaultEventQueueSize);
        }

        /// <summary>
        /// Auto adjustment period. Number of milliseconds.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DataMember]
        [DefaultValue(DefaultAutoAdjustmentPeriod)]
        [Description("Auto adjustment period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Tests
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int AutoAdjustmentPeriod
        {
            get => this._autoAdjustmentPeriod;
            set
            {
                // Assigning the current value returns early, so PropertyChanged fires only on a
                // real change. Re-reading XML that holds the same values raises no notifications.
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be a nonzero timeout.");
                }

                if (value == this._autoAdjustmentPeriod)
                {
                    return;
                }

                this._autoAdjustmentPeriod = value;
                // The property name reaches OnPropertyChanged through CallerMemberName, so
                // renaming the property also renames the notification.
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        [Description("Garbage collection period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Tests
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int GarbageCollectionPeriod
        {
            get => this._garbageCollectionPeriod;
            set
            {
                // An unchanged value raises no notification, as in AutoAdjustmentPeriod.
                if (!TimeoutUtilities.IsNonzeroTimeout(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be a nonzero timeout.");
                }

                if (value == this._garbageCollectionPeriod)
                {
                    return;
                }

                this._garbageCollectionPeriod = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultWorkerSleepDelay)]
        [Description("Worker sleep delay. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        // Tests
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int WorkerSleepDelay
        {
            get => this._workerSleepDelay;
            set
            {
                // An unchanged value raises no notification. Unlike the two periods, the invariant
                // requires this value to be greater than zero.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be greater than zero.");
                }

                if (value == this._workerSleepDelay)
                {
                    return;
                }

                this._workerSleepDelay = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Default event queue size.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultDefaultEventQueueSize)]
        [Description("Default event queue size.")]
        // Tests
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int DefaultEventQueueSize
        {
            get => this._defaultEventQueueSize;
            set
            {
                // An unchanged value raises no notification. The invariant requires this value to
                // be at least 1.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be at least 1.");
                }

                if (value == this._defaultEventQueueSize)
                {
                    return;
                }

                this._defaultEventQueueSize = value;
                this.OnPropertyChanged();
            }
        }

        #region // CopyTo() tier, partially customized

        /// <summary>
        /// Copies this instance's values to the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyEngineParameters target)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(target, nameof(target));
        }

        #endregion

        #region // Object.Equals(), partially customized

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Comparing exact runtime types means a derived instance never equals a base instance,
            // even with the same values. This keeps the check symmetric whichever side is the
            // receiver.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            return this.Equals((EasyEngineParameters) obj);
        }

        #endregion

        #region // Object.GetHashCode() tier, partially customized

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Int32.GetHashCode returns the value itself, so the result is the XOR of the four
            // values. With the defaults: 500 ^ 100000 ^ 2000 ^ 100 = 98528. XOR ignores order, and
            // two properties holding the same value cancel each other out. For example,
            // AutoAdjustmentPeriod = GarbageCollectionPeriod = 500 contribute nothing. The
            // trailing "^ 0" leaves the result unchanged.
            return
                this.AutoAdjustmentPeriod.GetHashCode()
                ^
                this.DefaultEventQueueSize.GetHashCode()
                ^
                this.GarbageCollectionPeriod.GetHashCode()
                ^
                this.WorkerSleepDelay.GetHashCode()
                ^
                0;
        }

        #endregion

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            // Explicit implementation keeps Clone off the public surface of the class. Callers
            // reach it only through ICloneable.
            return this.Clone();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        // ReSharper disable once InconsistentNaming
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Textual representation suitable for display in the UI.
        /// </summary>
        string _EasyEngineParameters.DisplayString
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        /// <summary>
        /// Standard name of the description.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>StandardName</b> property may be used to load a specific instance of the description from predefined contents.
        /// </para>
        /// </remarks>
        string _EasyEngineParameters.StandardName
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            // The value is assigned through the _Parameters interface, so whichever implementation
            // that interface maps to stores it. Assigning through _EasyEngineParameters here would
            // call this same setter again.
            set
            {
                ((_Parameters) this).StandardName = value;
            }
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        Type _EasyEngineParameters.GetType()
        {
            // Object.GetType is non-virtual, so base.GetType() returns the exact runtime type,
            // including for derived classes. This member exposes the type through the
            // _EasyEngineParameters interface.
            return base.GetType();
        }

        /// <summary>
        /// Determines whether this instance equals the specified engine parameters.
        /// </summary>
        /// <param name="engineParameters">The other instance to compare to.</param>
        /// <returns>
        /// 	<c>true</c> if the engine parameters are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyEngineParameters engineParameters)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
            return default;
        }

        /// <summary>
        /// Called when a property is changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The null-conditional reads the delegate once, so an unsubscribe between the check
            // and the call cannot cause a null call. The event's backing field is marked
            // NonSerialized, so subscribers are never written out and a deserialized instance
            // starts with no handlers.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads additional Xml element contents from the specified XML reader.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // XmlReader is forward-only, so these reads must follow the order the writes below
            // use: AutoAdjustmentPeriod, DefaultEventQueueSize, GarbageCollectionPeriod,
            // WorkerSleepDelay. The base class reads its own elements first, matching the write
            // side. Each value goes through its property setter, so a changed value raises
            // PropertyChanged.
            this.AutoAdjustmentPeriod = reader.ReadElementContentAsIntWithDefault("AutoAdjustmentPeriod", this.XmlNs, DefaultAutoAdjustmentPeriod);
            this.DefaultEventQueueSize = reader.ReadElementContentAsIntWithDefault("DefaultEventQueueSize", this.XmlNs, DefaultDefaultEventQueueSize);
            this.GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", this.XmlNs, DefaultGarbageCollectionPeriod);
            this.WorkerSleepDelay = reader.ReadElementContentAsIntWithDefault("WorkerSleepDelay", this.XmlNs, DefaultWorkerSleepDelay);
        }

        /// <summary>
        /// Writes the element contents to the specified XML writer.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Each write passes the same default constant as the matching read in ReadXmlElement,
            // and the element order must stay the same as there. Add, rename or reorder an element
            // on both sides together.
            writer.WriteElementStringAsIntWithDefault("AutoAdjustmentPeriod", this.XmlNs, this.AutoAdjustmentPeriod, DefaultAutoAdjustmentPeriod);
            writer.WriteElementStringAsIntWithDefault("DefaultEventQueueSize", this.XmlNs, this.DefaultEventQueueSize, DefaultDefaultEventQueueSize);
            writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", this.XmlNs, this.GarbageCollectionPeriod, DefaultGarbageCollectionPeriod);
            // WorkerSleepDelay is written last; it must also be read last.
            writer.WriteElementStringAsIntWithDefault("WorkerSleepDelay", this.XmlNs, this.WorkerSleepDelay, DefaultWorkerSleepDelay);
        }

        #region Private Methods

        /// <summary>
        /// XML namespace designation.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        /// <summary>
        /// Creates and returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyEngineParameters Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyEngineParameters>();
            return default;
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks these conditions after each public member when runtime
            // contract checking is on. DefaultEventQueueSize must be at least 1 and
            // WorkerSleepDelay strictly positive, so -1 is out of range for both. The two periods
            // only need to pass TimeoutUtilities.IsNonzeroTimeout. Their test attributes list -1
            // as valid and 0 as invalid.
            Contract.Invariant(this._defaultEventQueueSize >= 1);
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(this._autoAdjustmentPeriod));
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(this._garbageCollectionPeriod));
            Contract.Invariant(this._workerSleepDelay > 0);
        }

        #endregion

        #region Private Fields

        // ReSharper disable InconsistentNaming
        private int _defaultEventQueueSize = DefaultDefaultEventQueueSize;
        // These initializers use the same public constants that the DefaultValue attributes and
        // the XML read/write defaults use. Changing one constant moves all of them together. Every
        // default satisfies ObjectInvariant: 100000 >= 1 and 100 > 0.
        private int _autoAdjustmentPeriod = DefaultAutoAdjustmentPeriod;
        private int _garbageCollectionPeriod = DefaultGarbageCollectionPeriod;
        private int _workerSleepDelay = DefaultWorkerSleepDelay;
        // ReSharper restore InconsistentNaming

        #endregion
    }
}
