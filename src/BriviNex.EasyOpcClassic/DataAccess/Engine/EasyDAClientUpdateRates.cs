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
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains "hints" for OPC update rates used when other explicit information is missing.
    /// </summary>
    [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_EasyDAClientUpdateRates))]
    [ComVisible(true)]
    [Designable]
    [DisplayName("Easy OPC-DA Client Update Rates")]
    [Guid("AC0F1DB9-D131-4642-8BCC-A517AC81149E")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcFactory, Version=5.58.451.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyDAClientUpdateRates))]
    [MembersFrom(typeof(_Parameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.58.451.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyDAClientUpdateRates : Parameters, _EasyDAClientUpdateRates, INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// Default constructor. Initializes the new instance to its default state.
        /// </summary>
        public EasyDAClientUpdateRates()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="updateRates">Object to copy from.</param>
        public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates)
        {
            // The copy constructor assigns fields directly, bypassing the nonzero check and
            // PropertyChanged. The source values have already passed the setters. The base part
            // comes from the base default constructor, not from the source.
            Always.RequiresNotNull(updateRates, nameof(updateRates));
            _readAutomatic = updateRates.ReadAutomatic;
            _writeAutomatic = updateRates.WriteAutomatic;
        }

        /// <summary>
        /// The setters are used here, so a zero in the stream throws ArgumentOutOfRangeException.
        /// The key names must match those written in GetObjectData.
        /// </summary>
        private EasyDAClientUpdateRates([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            ReadAutomatic = info.GetInt32("ReadAutomatic");
            WriteAutomatic = info.GetInt32("WriteAutomatic");
        }
        #endregion

        #region Public Fields

        /// <summary>
        /// 10000 ms is 10 seconds. This constant also feeds [DefaultValue] and the XML defaults, so
        /// changing it changes what those treat as default.
        /// </summary>
        public const int DefaultReadAutomatic = 10000;
        /// <summary>
        /// -1 is documented as "off". It is nonzero, so the setter's check does not reject it by
        /// itself.
        /// </summary>
        public const int DefaultWriteAutomatic = -1;

        /// <summary>
        /// Default object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyDAClientUpdateRates Default { get { return new EasyDAClientUpdateRates(); } }
        #endregion

        #region Operators
        /// <summary>
        /// Value equality operator.
        /// </summary>
        /// <param name="clientUpdateRates1">Operand 1.</param>
        /// <param name="clientUpdateRates2">Operand 2.</param>
        /// <returns>True if operands are equal to each other; false otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1,
            [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // ReSharper disable once RedundantArgumentNameForLiteralExpression
            if (ReferenceEquals(clientUpdateRates1, clientUpdateRates2)) return true;
            // ReSharper disable once RedundantArgumentNameForLiteralExpression
            if (ReferenceEquals(clientUpdateRates1, null)) return false;
            // ReSharper disable once RedundantArgumentNameForLiteralExpression
            if (ReferenceEquals(clientUpdateRates2, null)) return false;

            return clientUpdateRates1.Equals(clientUpdateRates2);
        }

        /// <summary>
        /// Value inequality operator.
        /// </summary>
        /// <param name="clientUpdateRates1">Operand 1.</param>
        /// <param name="clientUpdateRates2">Operand 2.</param>
        /// <returns>True if operands are equal to each other; false otherwise.</returns>
        public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1,
            [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // Defined through == so that null operands are handled the same way in both operators.
            return !(clientUpdateRates1 == clientUpdateRates2);
        }
        #endregion

        #region Public properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _readAutomatic = DefaultReadAutomatic;

        /// <summary>
        /// Gets or sets the read automatic update rate.
        /// </summary>
        /// <value>
        /// The read automatic update rate. The default value is <c>10000</c>. Must be nonzero.
        /// </value>
        /// <remarks>
        /// After an item read call, the initial update rate of the item is set to this value
        /// (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.
        /// </remarks>
        [DataMember]
        [Description("After an item read call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.58.451.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [DisplayName("Read Automatic")]
        [DefaultValue(DefaultReadAutomatic)]
        public int ReadAutomatic
        {
            get { return _readAutomatic; }
            set
            {
                // Check
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));

                // Operate
                if (value == _readAutomatic) return;
                // The field is stored before the event is raised, so handlers read the new value.
                _readAutomatic = value;
                OnPropertyChanged();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _writeAutomatic = DefaultWriteAutomatic;

        /// <summary>
        /// Gets or sets the write automatic update rate.
        /// </summary>
        /// <value>
        /// The write automatic update rate. The default value is <c>-1</c> (off). Must be nonzero.
        /// </value>
        /// <remarks>
        /// After an item write call, the initial update rate of the item is set to this value (for new items),
        /// or the current update rate is lowered to this value (for existing items). In milliseconds.
        /// </remarks>
        [DataMember]
        [Description("After an item write call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.58.451.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [DisplayName("Write Automatic")]
        [DefaultValue(DefaultWriteAutomatic)]
        public int WriteAutomatic
        {
            get { return _writeAutomatic; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                if (value == _writeAutomatic) return;
                _writeAutomatic = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether another <see cref="EasyDAClientUpdateRates"/> object has the same value as this one.
        /// </summary>
        /// <param name="other">Another <see cref="EasyDAClientUpdateRates"/> object to compare. May be <b>null</b>.</param>
        /// <returns>true if the objects have the same value; otherwise, false.</returns>
        public bool Equals([CanBeNull] EasyDAClientUpdateRates other)
        {
            // ReSharper disable once RedundantArgumentNameForLiteralExpression
            if (ReferenceEquals(other, null))
                return false;
            // Only the two rates take part in equality. State held by Parameters, such as
            // StandardName, is not compared.
            return other.ReadAutomatic == ReadAutomatic &&
                   other.WriteAutomatic == WriteAutomatic;
        }

        /// <summary>
        /// Determines whether the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">Other object to compare. May be <b>null</b>.</param>
        /// <returns>true if the value of the object is the same as the value of the current instance; otherwise, false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The class is sealed, so this exact type check accepts the same objects as a plain
            // type test.
            if (obj is null || GetType() != obj.GetType()) return false;
            var typedObj = (EasyDAClientUpdateRates) obj;
            return Equals(typedObj);
        }

        /// <summary>
        /// Returns the hash code of this object.
        /// </summary>
        /// <returns>This object's hash code.</returns>
        public override int GetHashCode()
        {
            // Consistent with Equals because it uses the same two rates. Example with the
            // defaults: 10000 ^ -1 = -10001.
            return ReadAutomatic.GetHashCode() ^
                   WriteAutomatic.GetHashCode() ^
                   0;
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Reference to the new object that is a deep copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The copy goes through the copy constructor, so no PropertyChanged subscribers are
            // carried over.
            return DeepClone();
        }
        #endregion

        #region Public events
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Serialization
        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for. this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is added before this class's values. The key names here must match the
            // deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("ReadAutomatic", ReadAutomatic);
            info.AddValue("WriteAutomatic", WriteAutomatic);
        }
        #endregion

        #region _EasyDAClientUpdateRates (ECOM) Interface

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClientUpdateRates.DisplayString
        {
            // Exposes ToString to COM clients through the default interface.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClientUpdateRates.StandardName
        {
            // Forwards to the _Parameters implementation so both COM interfaces share one
            // StandardName.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Inside the class the simple name GetType binds to object.GetType, because explicit
        /// interface members are not reachable that way. This does not recurse.
        /// </summary>
        Type _EasyDAClientUpdateRates.GetType()
        {
            return GetType();
        }
        #endregion

        #region XML Serialization

        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Reads through the setters, so a stored zero throws. The order must match
            // WriteXmlElement. The default constant is passed for use when an element is absent.
            ReadAutomatic = reader.ReadElementContentAsIntWithDefault("ReadAutomatic", XmlNs, DefaultReadAutomatic);
            WriteAutomatic = reader.ReadElementContentAsIntWithDefault("WriteAutomatic", XmlNs, DefaultWriteAutomatic);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The defaults passed here must stay equal to those in ReadXmlElement, or a round trip
            // can change values.
            writer.WriteElementStringAsIntWithDefault("ReadAutomatic", XmlNs, ReadAutomatic, DefaultReadAutomatic);
            writer.WriteElementStringAsIntWithDefault("WriteAutomatic", XmlNs, WriteAutomatic, DefaultWriteAutomatic);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace<EasyDAClientUpdateRates>(this); }
        }
        #endregion

        #region Helpers

        [NotNull]
        private EasyDAClientUpdateRates DeepClone()
        {
            return new EasyDAClientUpdateRates(this);
        }
        #endregion

        #region Object Invariant
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Private

        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The ?. operator reads the event once, so a handler unsubscribing between the check
            // and the call cannot cause a null invoke.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
