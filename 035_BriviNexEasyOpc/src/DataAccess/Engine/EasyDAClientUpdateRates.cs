/*
 * Holds two millisecond values, one for reads and one for writes, each starting at its class
 * constant, and raises PropertyChanged only when a setter actually changes a value. The same pair
 * of values moves through several channels: CopyTo (also used by the copy constructor), binary
 * serialization under the keys "ReadAutomatic" and "WriteAutomatic", and XML elements that are
 * read and written after the base class has handled its own part. Value equality is defined by
 * Equals, GetHashCode and the == and != operators, all over these two values. A short display
 * string lists only the values that differ from their defaults, and cloning makes a memberwise
 * copy.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains "hints" for OPC update rates used when other explicit information is missing.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAClientUpdateRates))]
    [ComVisible(true)]
    [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
    [Designable]
    [Guid("AC0F1DB9-D131-4642-8BCC-A517AC81149E")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientUpdateRates))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientUpdateRates : Parameters, _EasyDAClientUpdateRates, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// The default update rate, in ms, for synchronous reads.
        /// </summary>
        public const int DefaultReadAutomatic = 10000;
        /// <summary>
        /// The default update rate, in ms, for synchronous writes.
        /// </summary>
        public const int DefaultWriteAutomatic = -1;

        /// <summary>
        /// The field initializers give every new instance the default pair (10000 for reads, -1 for
        /// writes); the serialization constructor then overwrites both values.
        /// </summary>
        private int _readAutomatic = DefaultReadAutomatic;
        private int _writeAutomatic = DefaultWriteAutomatic;


        /// <summary>
        /// Leaves both values at their field initializers, so a new instance equals Default and
        /// displays as "(default)".
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientUpdateRates()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once PossibleNullReferenceException
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates)
        {
            // The argument is checked before CopyTo is called on it.
            ContractUtils.RequiresNotNull(updateRates, "updateRates");
            // CopyTo goes through the public setters, which call the virtual OnPropertyChanged, so
            // an override in a derived class runs before that class's own constructor body.
            updateRates.CopyTo(this);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientUpdateRates([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The two keys read here must match the ones GetObjectData writes;
            // SerializationInfo.GetInt32 throws SerializationException when a key is absent.
            ContractUtils.RequiresNotNull(info, "info");
            // The fields are assigned directly, so no PropertyChanged event is raised during
            // deserialization.
            _readAutomatic = info.GetInt32("ReadAutomatic");
            _writeAutomatic = info.GetInt32("WriteAutomatic");
        }


        /// <summary>
        /// Returns an instance with default property values.
        /// </summary>
        [NotNull]
        public static EasyDAClientUpdateRates Default
        {
            get
            {
                // Each get builds a new instance, so changing the returned object never affects
                // later reads of Default.
                ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();

                return new EasyDAClientUpdateRates();
            }
        }

        public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // Reference equality covers the same object and the case where both sides are null.
            if (ReferenceEquals(clientUpdateRates1, clientUpdateRates2))
                return true;

            // Exactly one side is null here, so the two cannot be equal.
            if (ReferenceEquals(clientUpdateRates1, null) || ReferenceEquals(clientUpdateRates2, null))
                return false;

            // This binds to the protected Equals(EasyDAClientUpdateRates) overload, which compares
            // only the two values and skips the exact-type check that Equals(object) makes.
            return clientUpdateRates1.Equals(clientUpdateRates2);
        }

        public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // Defined through == so the two operators always give opposite results.
            return !(clientUpdateRates1 == clientUpdateRates2);
        }


        /// <summary>
        /// After an item read call, the initial update rate of the item is set to this value (for new items), 
        /// or the current update rate is lowered to this value (for existing items).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultReadAutomatic)]
        [Description(
            "After an item read call, the initial update rate of the item is set to this value (for new items), " +
            "or the current update rate is lowered to this value (for existing items). In milliseconds."
        )]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int ReadAutomatic
        {
            get
            {
                return _readAutomatic;
            }
            set
            {
                // Assigning the current value returns early, so subscribers hear only about real
                // changes; any int is stored, including negatives such as the write default of -1.
                if (value == _readAutomatic) return;
                _readAutomatic = value;
                // The compiler fills in the caller name, so subscribers receive "ReadAutomatic".
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After an item write call, the initial update rate of the item is set to this value (for new items), 
        /// or the current update rate is lowered to this value (for existing items).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultWriteAutomatic)]
        [Description(
            "After an item write call, the initial update rate of the item is set to this value (for new items), " +
            "or the current update rate is lowered to this value (for existing items). In milliseconds."
        )]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int WriteAutomatic
        {
            get
            {
                return _writeAutomatic;
            }
            set
            {
                // Same no-change guard as ReadAutomatic; the name "WriteAutomatic" reaches
                // subscribers through the caller-name parameter.
                if (value == _writeAutomatic) return;
                _writeAutomatic = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Copies only the two values declared in this class, through the target's setters, so the
        /// target raises PropertyChanged once for each value that actually differs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientUpdateRates target)
        {
            ContractUtils.RequiresNotNull(target, "target");

            target.ReadAutomatic = ReadAutomatic;
            target.WriteAutomatic = WriteAutomatic;
        }

        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so an instance of a derived type never equals a
            // base instance through this overload.
            if (obj == null || GetType() != obj.GetType())
                return false;
            EasyDAClientUpdateRates obj2 = (EasyDAClientUpdateRates)obj;
            return Equals(obj2);
        }

        public override int GetHashCode()
        {
            // int.GetHashCode returns the value itself, so the defaults give 10000 ^ -1 = -10001;
            // equal pairs always hash alike because the same two values decide Equals.
            return 0
                ^ ReadAutomatic.GetHashCode()
                ^ WriteAutomatic.GetHashCode()
            ;
        }


        /// <summary>
        /// Exposes the private Clone through ICloneable, returning a memberwise copy typed as
        /// object.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }


        /// <summary>
        /// Keeps subscriber delegates out of binary serialization, so a deserialized instance
        /// starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;


        // CX: Recommended workaround. No suppression is recognized.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its data first, then this class adds its two keys, which are
            // the names the serialization constructor reads back.
            NoContract.RequiresNotNull(info, "info");
            
            base.GetObjectData(info, context);

            info.AddValue("ReadAutomatic", ReadAutomatic);
            info.AddValue("WriteAutomatic", WriteAutomatic);
        }


        string _EasyDAClientUpdateRates.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Tracks whether a part has been written yet, so the "&" separator appears only
                // between parts.
                bool specifiedAtLeastOneAttribute = false;
                string displayString = "";

                // Only values that differ from their defaults appear; for example, read 5000 with
                // write -1 gives "ra=5000".
                if (ReadAutomatic != DefaultReadAutomatic)
                {
                    displayString += "ra=" + ReadAutomatic;
                    specifiedAtLeastOneAttribute = true;
                }

                if (WriteAutomatic != DefaultWriteAutomatic)
                {
                    // With read 5000 and write 2000 the result becomes "ra=5000&wa=2000".
                    if (specifiedAtLeastOneAttribute) displayString += "&";
                    displayString += "wa=" + WriteAutomatic;
                    specifiedAtLeastOneAttribute = true;
                }

                // When both values equal their defaults, the string would be empty, so "(default)"
                // is used instead.
                if (!specifiedAtLeastOneAttribute)
                    displayString = "(default)";

                return displayString;
            }
        }

        // CXtemp: ReSharper adds shadowing "new" modifier, but doing so causes CC error.
        string _EasyDAClientUpdateRates.StandardName
        {
            // Forwards to the _Parameters implementation, so both interfaces read and write one
            // shared name.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // ReSharper disable once PossibleNullReferenceException
                return ((_Parameters)this).StandardName;
            }
            set
            {
                // ReSharper disable once PossibleNullReferenceException
                ((_Parameters)this).StandardName = value;
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDAClientUpdateRates other)
        {
            // The argument must not be null; the public entry points (Equals(object) and ==)
            // screen out null before calling this.
            ContractUtils.RequiresNotNull(other, "other");

            // The leading true only lets the comparisons line up; the result is true only when
            // both values match.
            return true
                && (ReadAutomatic == other.ReadAutomatic)
                && (WriteAutomatic == other.WriteAutomatic)
            ;
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // ReSharper disable once UseNullPropagation
            PropertyChangedEventHandler handler = PropertyChanged;
            // The delegate is copied to a local first, so a subscriber removed between the null
            // check and the call cannot turn the call into a null dereference.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class reads its elements first, then this class reads its own; the order
            // ReadAutomatic then WriteAutomatic must match WriteXmlElement.
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);

            ReadAutomatic = reader.ReadElementContentAsIntWithDefault("ReadAutomatic", XmlNs, DefaultReadAutomatic);
            // The default constant is passed alongside each element name as the fallback value.
            WriteAutomatic = reader.ReadElementContentAsIntWithDefault("WriteAutomatic", XmlNs, DefaultWriteAutomatic);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes base elements first, then these two in the same order ReadXmlElement expects;
            // each value is passed with its default constant.
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsIntWithDefault("ReadAutomatic", XmlNs, ReadAutomatic, DefaultReadAutomatic);
            writer.WriteElementStringAsIntWithDefault("WriteAutomatic", XmlNs, WriteAutomatic, DefaultWriteAutomatic);
        }


        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Both ReadXmlElement and WriteXmlElement use this namespace, so changing it makes
                // earlier XML unreadable by this class.
                return @"http://BriviNex.com/OpcStudio/V5/EasyDAClientUpdateRates";
            }
        }


        [NotNull]
        private EasyDAClientUpdateRates Clone()
        {
            // MemberwiseClone also copies the PropertyChanged backing field, so the clone starts
            // with the same subscribers as the original.
            ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();

            // ReSharper disable once ExceptionNotDocumented
            return (EasyDAClientUpdateRates)MemberwiseClone();
        }

        /// <summary>
        /// Declares no invariants, so any int is accepted for both values.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Returns the runtime type through object.GetType, so a derived instance reports its own
        /// type.
        /// </summary>
        Type _EasyDAClientUpdateRates.GetType()
        {
            return GetType();
        }
    }
}
