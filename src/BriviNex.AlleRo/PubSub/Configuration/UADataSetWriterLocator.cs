using System;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary><p>
    /// Specifies a location of a dataset writer in the PubSub knowledge configuration.
    /// </p></summary>

    [Serializable]
    [DesignableAttribute]
    [System.ComponentModel.Description("Contains names of objects that specify the location of the dataset in the PubSub configuration.")]
    [System.ComponentModel.DisplayName("OPC UA DataSet Writer Locator")]
    [System.ComponentModel.TypeConverter(typeof(ThisTypeConverter))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.
        ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UADataSetWriterLocator))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C999F2DB-0B73-4D60-9A65-DAC6F244FF80")]
    [CLSCompliant(true)]
    public class UADataSetWriterLocator : BriviNex.BaseLib.Info, ComTypes._UADataSetWriterLocator
    {
        #region ' Properties '
        /// <summary>
        /// Gets the PubSub connection name.
        /// </summary>
        /// <value>
        /// The PubSub connection name.
        /// </value>

        [System.ComponentModel.DataAnnotations.Display(Order= 1, AutoGenerateField = true, ShortName = "PubSub Connection Name")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Name of the PubSub connection.")]
        [System.ComponentModel.DisplayName("PubSub Connection Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string PubSubConnectionName
        {
            get { return _pubSubConnectionName; }
            // Null is rejected, which matches the InvalidValue and NotNull attributes. An empty
            // string is allowed and is the default.
            set { _pubSubConnectionName = Always.PassThroughNonNull(value, "value"); }
        }

        /// <summary>
        /// Gets the writer group name.
        /// </summary>
        /// <value>
        /// The writer group name.
        /// </value>
        [System.ComponentModel.DataAnnotations.Display(Order = 2, AutoGenerateField = true, ShortName = "Writer Group Name")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Name of the writer group.")]
        [System.ComponentModel.DisplayName("Writer Group Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string WriterGroupName
        {
            get { return _writerGroupName; }
            // Null is rejected and an empty string is allowed, as for the connection name.
            set { _writerGroupName = Always.PassThroughNonNull(value, "value"); }
        }

        /// <summary>
        /// Gets the dataset writer name.
        /// </summary>
        /// <value>
        /// The dataset writer name.
        /// </value>

        [System.ComponentModel.DataAnnotations.Display(Order = 3, AutoGenerateField = true, ShortName = "DataSet Writer Name")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Name of the dataset writer.")]
        [System.ComponentModel.DisplayName("DataSet Writer Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string DataSetWriterName
        {
            get { return _dataSetWriterName; }
            // Null is rejected and an empty string is allowed, as for the connection name.
            set { _dataSetWriterName = Always.PassThroughNonNull(value, "value"); }
        }
        #endregion

        #region ' Constructors '
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataSetWriterLocator"/> class.
        /// </summary>

        public UADataSetWriterLocator()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UADataSetWriterLocator" /> class.
        /// </summary>
        /// <param name="pubSubConnectionName">The PubSub connection name.</param>
        /// <param name="writerGroupName">The writer group name.</param>
        /// <param name="dataSetWriterName">The dataset writer name.</param>


        public UADataSetWriterLocator([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName, [NotNull] string dataSetWriterName)
        {
            // All three names are checked before any field is assigned, so a rejected call never
            // leaves a half-initialized instance.
            Always.RequiresNotNull(pubSubConnectionName, "pubSubConnectionName");
            Always.RequiresNotNull(writerGroupName, "writerGroupName");
            Always.RequiresNotNull(dataSetWriterName, "dataSetWriterName");

            // Strings are immutable, so sharing the same references with the caller or a source
            // instance needs no defensive copy.
            _dataSetWriterName = dataSetWriterName;
            _pubSubConnectionName = pubSubConnectionName;
            _writerGroupName = writerGroupName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataSetWriterLocator"/> class.
        /// </summary>
        /// <param name="dataSetWriterLocator">The other <see cref="UADataSetWriterLocator"/> instance to initialize this instance from.</param>

        public UADataSetWriterLocator([NotNull] UADataSetWriterLocator dataSetWriterLocator)
            : this(Always.PassThroughNonNull(dataSetWriterLocator, "dataSetWriterLocator").PubSubConnectionName, Always.PassThroughNonNull(dataSetWriterLocator, "dataSetWriterLocator").WriterGroupName, Always.PassThroughNonNull(dataSetWriterLocator, "dataSetWriterLocator").DataSetWriterName)
        {
        }
        #endregion

        #region ' Member Variables '
        /// <summary>
        /// Initializing to an empty string makes the parameterless constructor produce an instance
        /// whose getters never return null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.
            DebuggerBrowsableState.Never)]
        [NotNull]
        private string _dataSetWriterName = string.Empty;

        /// <summary>
        /// Starts as an empty string for the same reason: the getter never returns null after
        /// default construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.
            DebuggerBrowsableState.Never)]
        [NotNull]
        private string _pubSubConnectionName = string.Empty;

        /// <summary>
        /// Starts as an empty string for the same reason: the getter never returns null after
        /// default construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.
            DebuggerBrowsableState.Never)]
        [NotNull]
        private string _writerGroupName = string.Empty;
        #endregion

        #region ' Operators '
        /// <summary>
        /// Determines where two specified <see cref="UADataSetWriterLocator"/> instances are equal.
        /// </summary>
        /// <param name="left">The first item to compare.</param>
        /// <param name="right">The second item to compare.</param>

        public static bool operator ==([CanBeNull] UADataSetWriterLocator left,
            [CanBeNull] UADataSetWriterLocator right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals, so these operators never dereference
            // null.
            return Equals(left, right);
        }


        /// <summary>
        /// Determines where two specified <see cref="UADataSetWriterLocator"/> instances are not equal.
        /// </summary>
        /// <param name="left">The first item to compare.</param>
        /// <param name="right">The second item to compare.</param>

        public static bool operator !=([CanBeNull] UADataSetWriterLocator left,
            [CanBeNull] UADataSetWriterLocator right)
        {
            // This is the exact negation of ==, which keeps the two operators consistent for null
            // operands.
            return !Equals(left, right);
        }
        #endregion

        #region ' Object Model '
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>

        public override object Clone()
        {
            // Cloning goes through the copy constructor, so a clone has the same exact type only
            // when this class is not derived. For a derived instance, the clone is a plain
            // UADataSetWriterLocator and is not equal to the original.
            return DeepClone();
        }


        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so a derived instance with the same three
            // names is never equal to a base instance. This keeps Equals symmetric in both
            // directions.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail after the type check. The null check above satisfies the
            // precondition of the protected Equals.
            return Equals((UADataSetWriterLocator)obj);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>

        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash is mixed in because Equals also requires base.Equals. Equal
                // instances must produce equal hashes, so both methods must keep using the same
                // fields.
                int hashCode = base.GetHashCode();
                // Multiplication by 397 can overflow; the unchecked block lets it wrap instead of
                // throwing. The fields are mixed in the same order as in Equals, but any fixed
                // order works as long as it never changes between calls.
                hashCode = (hashCode * 397) ^ _dataSetWriterName.GetHashCode();
                hashCode = (hashCode * 397) ^ _pubSubConnectionName.GetHashCode();
                hashCode = (hashCode * 397) ^ _writerGroupName.GetHashCode();
                return hashCode;
            }
        }


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterLocator.DisplayString
        {
            // The COM display text is whatever ToString returns for this instance.
            get { return ToString(); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterLocator.DataSetWriterName
        {
            get { return DataSetWriterName; }
            // COM clients can pass null for a string. Null is mapped to an empty string here,
            // because the public setter rejects null.
            set { DataSetWriterName = value ?? ""; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterLocator.PubSubConnectionName
        {
            get { return PubSubConnectionName; }
            // Null from COM becomes an empty string, so the non-null rule of the public property
            // holds.
            set { PubSubConnectionName = value ?? ""; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterLocator.WriterGroupName
        {
            get { return WriterGroupName; }
            // Null from COM becomes an empty string, so the non-null rule of the public property
            // holds.
            set { WriterGroupName = value ?? ""; }
        }
        #endregion

        #region ' Equality Members'
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>

        protected bool Equals([NotNull] UADataSetWriterLocator other)
        {
            Always.RequiresNotNull(other, "other");
            // string.Equals compares ordinally and case-sensitively, so "Conn1" and "conn1" name
            // different locators. Any field added to the class must be added here and to
            // GetHashCode together.
            return base.Equals(other) &&
                string.Equals(_dataSetWriterName, other._dataSetWriterName) &&
                string.Equals(_pubSubConnectionName, other._pubSubConnectionName) &&
                string.Equals(_writerGroupName, other._writerGroupName)
                ;
        }
        #endregion

        #region ' Support '
        [NotNull]
        private UADataSetWriterLocator DeepClone()
        {
            return new UADataSetWriterLocator(this);
        }
        #endregion

        #region ' Validation '
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region ' ComTypes._UADataSetWriterLocator '
        /// <summary>
        /// The explicit COM member returns the runtime type of the object, the same as
        /// object.GetType.
        /// </summary>
        System.Type ComTypes._UADataSetWriterLocator.GetType()
        {
            // No explicit implementation intended
            return base.GetType();
        }
        #endregion

        /// <summary>
        /// The ExpandableObjectConverter lets property editors show the three names as child rows
        /// of this object.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new System.ComponentModel.ExpandableObjectConverter(), typeof(UADataSetWriterLocator))
            {
            }
        }
    }
}
