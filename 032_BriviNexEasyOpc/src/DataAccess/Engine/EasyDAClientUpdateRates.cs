using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using InstancesAttribute = BriviNex.BaseLib.Testing.InstancesAttribute;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains "hints" for OPC update rates used when other explicit information is missing.
    /// </summary>
    [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientUpdateRates))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyDAClientUpdateRates))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("AC0F1DB9-D131-4642-8BCC-A517AC81149E")]
    public sealed class EasyDAClientUpdateRates : Parameters, ComTypes._EasyDAClientUpdateRates, INotifyPropertyChanged
    {
        /// <summary>Default value of <see cref="ReadAutomatic" /> property.</summary>
        public const int DefaultReadAutomatic = 10000;

        /// <summary>Default value of <see cref="WriteAutomatic" /> property.</summary>
        public const int DefaultWriteAutomatic = -1;

        /// <summary>
        /// Fields start at the published defaults, so a new instance equals Default and matches the
        /// DefaultValue attributes on the properties.
        /// </summary>
        private int _readAutomatic = DefaultReadAutomatic;
        /// <summary>
        /// The same applies to WriteAutomatic; -1 is simply the declared default and is used as is.
        /// </summary>
        private int _writeAutomatic = DefaultWriteAutomatic;

        // C r e a t o r

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientUpdateRates" /> class.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientUpdateRates()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientUpdateRates" /> class.
        /// </summary>
        /// <param name="updateRates">Source to copy properties from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates)
        {
            ContractUtils.RequiresNotNull(updateRates, "updateRates");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientUpdateRates"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context for this operation.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAClientUpdateRates([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The base constructor has already run with info by this point, because the
            // constructor initializer runs before the body.
            ContractUtils.RequiresNotNull(info, "info");
            _readAutomatic = info.GetInt32("ReadAutomatic");
            _writeAutomatic = info.GetInt32("WriteAutomatic");
        }

        // P r o p e r t i e s

        /// <summary>
        /// Gets the default value of this type.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [NotNull]
        public static EasyDAClientUpdateRates Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();
                // A fresh instance on every call, so a caller that changes the returned object
                // cannot alter what later callers receive.
                return new EasyDAClientUpdateRates();
            }
        }

        // O p e r a t o r s

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="clientUpdateRates1">The first object.</param>
        /// <param name="clientUpdateRates2">The second object.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // The reference check also covers both being null, so two nulls compare equal before
            // the null test below runs.
            if ((object)clientUpdateRates1 == (object)clientUpdateRates2)
            {
                return true;
            }
            // Exactly one side is null here, so they cannot be equal; this also keeps Equals from
            // being called on a null left operand.
            if ((object)clientUpdateRates1 == null || (object)clientUpdateRates2 == null)
            {
                return false;
            }
            // Both are non-null and distinct, so field-by-field comparison decides.
            return clientUpdateRates1.Equals(clientUpdateRates2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="clientUpdateRates1">The first object.</param>
        /// <param name="clientUpdateRates2">The second object.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            return !(clientUpdateRates1 == clientUpdateRates2);
        }

        // P r o p e r t i e s

        /// <summary>
        /// After an item read call, the initial update rate of the item is set to this value (for new items),
        /// or the current update rate is lowered to this value (for existing items).
        /// In milliseconds.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultReadAutomatic)]
        [Description("After an item read call, the initial update rate of the item is set to this value (for new items), " +
            "or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [DisplayName("Read Automatic")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int ReadAutomatic
        {
            get
            {
                return _readAutomatic;
            }
            set
            {
                // Assigning the current value returns early, so PropertyChanged fires only on a
                // real change.
                if (value == _readAutomatic)
                {
                    return;
                }

                _readAutomatic = value;
                // CallerMemberName fills in "ReadAutomatic", so listeners receive the property
                // name without a string literal here.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After an item write call, the initial update rate of the item is set to this value (for new items),
        /// or the current update rate is lowered to this value (for existing items).
        /// In milliseconds.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultWriteAutomatic)]
        [Description("After an item write call, the initial update rate of the item is set to this value (for new items), " +
            "or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [DisplayName("Write Automatic")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int WriteAutomatic
        {
            get
            {
                return _writeAutomatic;
            }
            set
            {
                // Same rule as ReadAutomatic: no notification when the value is unchanged.
                if (value == _writeAutomatic)
                {
                    return;
                }

                _writeAutomatic = value;
                // Raises PropertyChanged with "WriteAutomatic" as the property name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies properties to an existing instance of this class.
        /// </summary>
        /// <param name="target">Target for the copy operation.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientUpdateRates target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        // M e t h o d s

        /// <summary>
        /// Determines whether the specified <see cref="EasyDAClientUpdateRates"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="EasyDAClientUpdateRates"/> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified <see cref="EasyDAClientUpdateRates"/> is equal to this instance;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyDAClientUpdateRates other)
        {
            // Check for null
            if (other == null)
            {
                return false;
            }

            // Only the two update rates take part; the inherited state does not affect equality
            // here. The null test above goes through operator ==, which settles null by reference
            // checks before it calls Equals, so it does not recurse.
            return
                (other.ReadAutomatic == ReadAutomatic) &&
                (other.WriteAutomatic == WriteAutomatic);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified <see cref="Object"/> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(Object obj)
        {
            // Check for null
            if (obj == null)
            {
                return false;
            }

            // Requires the exact runtime type; the class is sealed, so this rejects only objects
            // of other types.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            var other = (EasyDAClientUpdateRates) obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Int32 hash codes are the values themselves, so the defaults give 10000 ^ -1 =
            // -10001. Both fields feed the hash, which keeps equal instances hashing equally, as
            // Equals requires.
            return
                ReadAutomatic.GetHashCode() ^
                WriteAutomatic.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Implements the ICloneable interface.
        /// </summary>
        /// <returns>
        /// An identical copy of the object.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        // C o n s t r u c t i o n / C o m m u n i c a t i o n / e t c . / N o t i f i c a t i o n

        /// <summary>Occurs when a property value is changed.</summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc/>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base entries are added first; the two keys below must stay distinct from any key the
            // base writes.
            base.GetObjectData(info, context);

            // These key names are the only link between the stored values and whatever reads them
            // back, so renaming them breaks existing serialized data.
            info.AddValue("ReadAutomatic", ReadAutomatic);
            info.AddValue("WriteAutomatic", WriteAutomatic);
        }

        // C O M    i n t e r f a c e

        string ComTypes._EasyDAClientUpdateRates.DisplayString
        {
            get
            {
                // Returns whatever ToString the instance has; this class does not override it.
                return ToString();
            }
        }

        string ComTypes._EasyDAClientUpdateRates.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The getter always returns an empty string and never reads the name that the
                // setter passes on.
                return String.Empty;
            }

            // Casting to the base COM interface sends the value to the implementation in
            // Parameters.
            set
            {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        // I n t e r f a c e    w i t h    X M L

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Base elements come first in the XML, so this call has to run before the reader
            // advances to this class's elements.
            base.ReadXmlElement(reader);

            // The read order must mirror WriteXmlElement. Assigning through the property raises
            // PropertyChanged whenever the loaded value differs.
            ReadAutomatic = reader.ReadElementContentAsIntWithDefault("ReadAutomatic", XmlNs, DefaultReadAutomatic);
            WriteAutomatic = reader.ReadElementContentAsIntWithDefault("WriteAutomatic", XmlNs, DefaultWriteAutomatic);
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            // Element order here sets the order ReadXmlElement expects.
            writer.WriteElementStringAsIntWithDefault("ReadAutomatic", XmlNs, ReadAutomatic, DefaultReadAutomatic);
            writer.WriteElementStringAsIntWithDefault("WriteAutomatic", XmlNs, WriteAutomatic, DefaultWriteAutomatic);
        }

        /// <summary>
        /// Namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Read and write use the same namespace, so a value written by one is found by the
                // other.
                return Constants.DataMemberNamespace;
            }
        }

        /// <summary>
        /// Performs a "deep" clone of the current object.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private EasyDAClientUpdateRates DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();
            // MemberwiseClone copies both int fields by value, so the clone is independent for the
            // rates. It also copies the event's backing field, so the clone starts with the same
            // PropertyChanged subscribers.
            var result = (EasyDAClientUpdateRates) MemberwiseClone();
            return result;
        }

        /// <summary>
        /// Represents the class invariant.
        /// </summary>
        // ReSharper disable UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        // ReSharper restore UnusedMember.Local

        /// <summary>
        /// Notifies about a change of the property value by raising the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        // ReSharper disable once OptionalParameterHierarchyMismatch
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The null-conditional reads the delegate once, so a handler removed on another thread
            // between check and call cannot cause a NullReferenceException.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // IComTypeHelper

        // ReSharper disable once OptionalParameterHierarchyMismatch
        Type ComTypes._EasyDAClientUpdateRates.GetType()
        {
            // Lets COM clients reach the runtime type through the interface, since they cannot
            // call Object.GetType directly.
            return GetType();
        }
    }
}
