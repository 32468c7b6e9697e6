using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.ComTypes;

using _DAReadParameters = BriviNex.EasyOpc.DataAccess.ComTypes._DAReadParameters;
using _Parameters = BriviNex.BaseLib.ComTypes._Parameters;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains parameters for OPC read operations, such as the data source or value age.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAReadParameters))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
    [Designable]
    [DisplayName("OPC-DA Read Parameters")]
    [Guid("7C5D5CC3-C969-4CCC-9CCD-96E0C9D1F293")]
    [Instances(typeof(DAReadParameters))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(DADataSource))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DAReadParameters : Parameters, _DAReadParameters, INotifyPropertyChanged
    {
        /// <summary>
        /// Default value of the <see cref="DataSource"/> property.
        /// </summary>
        public const DADataSource DefaultDataSource = DADataSource.ByValueAge;

        /// <summary>
        /// The default value of the <see cref="ValueAge"/> property.
        /// If this default value is encountered, the property will not be serialized.
        /// </summary>
        public const int DefaultValueAge = 1000;

        /// <summary>
        /// Backing store for the <see cref="DataSource"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DADataSource _dataSource;

        /// <summary>
        /// Backing store for the <see cref="ValueAge"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _valueAge;

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object and initialize it to default values.
        /// </summary>
        [ThrowsNothing]
        public DAReadParameters()
            : this(DefaultDataSource, DefaultValueAge)
        {
        }

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object and initialize it by copying
        /// the instance provided as a parameter.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public DAReadParameters([NotNull] DAReadParameters readParameters)
            : this((Always.PassThroughNonNull(readParameters, nameof(readParameters))).DataSource,
            (Always.PassThroughNonNull(readParameters, nameof(readParameters))).ValueAge)
        {
        }

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object and initialize it with the parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public DAReadParameters(DADataSource dataSource, [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

            DataSource = dataSource;
            ValueAge = valueAge;
        }

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object and initialize it with the parameters provided.
        /// </summary>
        [Throws(typeof(InvalidEnumArgumentException))]
        public DAReadParameters(DADataSource dataSource)
            : this(dataSource, DefaultValueAge)
        {
        }

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object and initialize it
        /// with the <see cref="ValueAge"/> value provided.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAReadParameters([ValueLimits(-1, int.MaxValue)]
            int valueAge)
            : this(DefaultDataSource, valueAge)
        {
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
        }

        /// <summary>
        /// Instantiate a <see cref="DAReadParameters"/> object from serialized data.
        /// For internal use only.
        /// </summary>
        /// <param name="info">
        /// Object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// Contextual information about the source or destination of the serialized stream.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected DAReadParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Notes: No missing member check is present, so that the de-serialization can succeed
            // on the default current data member population.

            DataSource = info.GetObject<DADataSource>("DataSource");
            ValueAge = info.GetInt32("ValueAge");
        }

        /// <summary>
        /// Returns a <see cref="DAReadParameters"/> object that holds parameters for cache read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAReadParameters CacheSource
        {
            [ThrowsNothing]
            get
            {
                return new DAReadParameters(DADataSource.Cache);
            }
        }

        /// <summary>
        /// Returns a <see cref="DAReadParameters"/> object that holds the default values of its properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAReadParameters Default
        {
            [ThrowsNothing]
            get
            {
                return new DAReadParameters();
            }
        }

        /// <summary>
        /// Returns a <see cref="DAReadParameters"/> object that holds parameters for device read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAReadParameters DeviceSource
        {
            [ThrowsNothing]
            get
            {
                return new DAReadParameters(DADataSource.Device);
            }
        }

        /// <summary>
        /// Indicates whether the left value is equal to the right value.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
        {
            if ((object)left == (object)right)
                return true;

            if ((object)left == null || (object)right == null)
                return false;

            return left.Equals(right);
        }

        /// <summary>
        /// Indicates whether the left value is not equal to the right value.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Creates a <see cref="DAReadParameters"/> object from a <see cref="DADataSource"/> value.
        /// </summary>
        [NotNull]
        public static implicit operator DAReadParameters(DADataSource dataSource)
        {
            return FromDADataSource(dataSource);
        }

        /// <summary>
        /// Creates a <see cref="DAReadParameters"/> object from a 32-bit integer.
        /// </summary>
        [NotNull]
        public static implicit operator DAReadParameters(int valueAge)
        {
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

            return FromInt32(valueAge);
        }

        /// <summary>
        /// Instantiates a <see cref="DAReadParameters"/> object then initializes it
        /// with the <see cref="DADataSource"/> value provided.
        /// </summary>
        /// <param name="dataSource">
        /// A <see cref="DADataSource"/> value to initialize the object with.
        /// </param>
        /// <returns>
        /// The initialized object.
        /// </returns>
        [NotNull]
        public static DAReadParameters FromDADataSource(DADataSource dataSource)
        {
            return new DAReadParameters(dataSource);
        }

        /// <summary>
        /// Instantiates a <see cref="DAReadParameters"/> object then initializes it
        /// with the <see cref="ValueAge"/> value provided.
        /// </summary>
        /// <returns>
        /// The initialized object.
        /// </returns>
        [NotNull]
        public static DAReadParameters FromInt32(int valueAge)
        {
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

            return new DAReadParameters(valueAge);
        }

        /// <summary>
        /// The data source for OPC reads (from device, from OPC cache, or dynamically determined).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultDataSource)]
        [Description("The data source for OPC reads (from device, from OPC cache, or dynamically determined).")]
        [Display(AutoGenerateField = true, Order = 2001, ShortName = "Data Source")]
        [DisplayName("Data Source")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(DADataSource.ByValueAge)]
        [ValidValue(DADataSource.Cache)]
        [ValidValue(DADataSource.Device)]
        public DADataSource DataSource
        {
            [ThrowsNothing]
            get
            {
                return _dataSource;
            }

            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                DADataSource oldValue = _dataSource;
                _dataSource = value;
                if (DataSource != oldValue)
                {
                    OnPropertyChanged();
#               if DEBUG
                    ObjectInvariant();
#               endif
                }
            }
        }

        /// <summary>
        /// Determines the age of value you would like to obtain (in milliseconds).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultValueAge)]
        [Description("Determines the age of value you would like to obtain (in milliseconds).")]
        [Display(AutoGenerateField = true, Order = 2002, ShortName = "Value Age")]
        [DisplayName("Value Age")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(-1, int.MaxValue)]
        public int ValueAge
        {
            [ThrowsNothing]
            get
            {
                return _valueAge;
            }

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                DAUtilities.ValidateValueAge(value, nameof(value));
                int oldValue = _valueAge;
                _valueAge = value;
                if (ValueAge != oldValue)
                {
                    OnPropertyChanged();
#               if DEBUG
                    ObjectInvariant();
#               endif
                }
            }
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">The DAReadParameters value to compare with the current instance.</param>
        /// <returns>true if this instance and value have equal values; otherwise false.</returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] DAReadParameters other)
        {
            if ((object)other == null)
                return false;
            return
                other.DataSource == DataSource &&
                other.ValueAge == ValueAge;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">The object (<see cref="DAReadParameters"/>) to compare with the current instance.</param>
        /// <returns>true if this instance and value have equal values; otherwise false.</returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            DAReadParameters other = (DAReadParameters)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for the value.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                return
                    DataSource.GetHashCode() ^
                    ValueAge.GetHashCode() ^ 0;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            string format = (DataSource == DADataSource.ByValueAge) ? "{0}({1} ms)" : "{0}";
            return String.Format(CultureInfo.CurrentCulture, format, DataSource, ValueAge);
        }

        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        // ReSharper disable once EventNeverSubscribedTo.Global
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue("DataSource", DataSource);
            info.AddValue("ValueAge", ValueAge);
        }

        /// <summary>
        /// A string to be used in debugger display.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _DAReadParameters.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// The name of the object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _DAReadParameters.StandardName
        {
            [ThrowsNothing]
            get
            {
                return ((_Parameters)this).StandardName;
            }

            [Throws(typeof(ArgumentException))]
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        Type _DAReadParameters.GetType()
        {
            return base.GetType();
        }

        #region Private Methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        [ThrowsNothing]
        protected void OnPropertyChanged([CanBeNull, CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Read the child elements first (all "away-from-root" instance data members)
            base.ReadXmlElement(reader);

            DataSource = reader.ReadElementContentAsEnumWithDefault("DataSource", XmlNs, DefaultDataSource);
            ValueAge = reader.ReadElementContentAsIntWithDefault("ValueAge", XmlNs, DefaultValueAge);
#           if DEBUG
            ObjectInvariant();
#           endif
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Write the child elements first (all "away-from-root" instance data members)
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsEnumWithDefault("DataSource", XmlNs, DataSource, DefaultDataSource);
            writer.WriteElementStringAsIntWithDefault("ValueAge", XmlNs, ValueAge, DefaultValueAge);
        }

#endregion

#region Internal methods

        /// <summary>
        /// Returns the effective value age, based on <see cref="DADataSource"/>
        /// and <see cref="ValueAge"/>.
        /// </summary>
        /// <returns>
        /// The effective value age.
        /// </returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int EffectiveValueAge
        {
            [ThrowsNothing]
            get
            {
                switch (DataSource)
                {
                    case DADataSource.ByValueAge:
                        return ValueAge;
                    case DADataSource.Device:
                        return 0;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// XML namespace to use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get
            {
                return ObjectUtilities.DataContractStaticNamespace<DAReadParameters>(this);
            }
        }


#endregion

#region Auxiliary operations

        /// <summary>
        /// Returns an object with the same effective state as this one, but such that modifying
        /// the return value will never affect any object known previously.
        /// </summary>
        /// <returns>
        /// The deep clone of this object.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private DAReadParameters DeepClone()
        {
            return new DAReadParameters(this);
        }

#endregion

#region Object invariant

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

#endregion
    }
}
