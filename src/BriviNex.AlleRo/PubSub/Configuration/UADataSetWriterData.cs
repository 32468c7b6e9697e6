using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents the dataset writer parameters.
    /// </summary>
    [Description("Represents the dataset writer parameters.")]
    [Designable]
    [DisplayName("OPC UA DataSet Writer Data")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [PublicAPI]
    [Guid("F65540FA-7B52-42F1-A571-25072BB31CFE")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetWriterData))]
    [CLSCompliant(true)]
    public class UADataSetWriterData : UADataSetWriterElement, ComTypes._UADataSetWriterData
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UADataSetWriterData()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name to initialize the <see cref="UADataSetWriterElement.Name" /> property from.</param>
        public UADataSetWriterData([NotNull] string name)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetWriterData">The instance to copy from.</param>
        public UADataSetWriterData([NotNull] UADataSetWriterData dataSetWriterData)
            : base(Always.PassThroughNonNull(dataSetWriterData, nameof(dataSetWriterData)))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetWriterElement">The instance to copy from.</param>
        public UADataSetWriterData([NotNull] UADataSetWriterElement dataSetWriterElement)
            : base(Always.PassThroughNonNull(dataSetWriterElement, nameof(dataSetWriterElement)))
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Indicates whether the argument objects are the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] UADataSetWriterData left, [CanBeNull] UADataSetWriterData right)
        {
            // object.Equals handles null on either side (two nulls are equal, one null is not)
            // before calling the virtual Equals, so the operator never throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the argument objects are not the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are not in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] UADataSetWriterData left, [CanBeNull] UADataSetWriterData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj" /> and this instance have the same state, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly rather than by "is", so an instance never equals a
            // derived-type instance even when their base state matches.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the exact type was checked above.
            return Equals((UADataSetWriterData) obj);
        }

        /// <summary>
        /// Returns a hash code for the object.
        /// </summary>
        /// <returns>
        /// A <see cref="int" /> containing the hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Equality adds no state beyond the base, so the base hash keeps equal instances
            // hashing alike. A field added to Equals here must also be added to the hash.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the private copy constructor, so unless a subclass overrides
            // Clone, the copy is always exactly UADataSetWriterData, even when called on a derived
            // instance.
            return this.DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterData.DisplayString
        {
            get
            {
                return this.ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterData.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                // COM clients may pass null; it is stored as an empty string so a null is never
                // forwarded to the Name setter.
                this.Name = value ?? "";
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ComTypes._UADataSetWriterMessageParameters ComTypes._UADataSetWriterData.MessageParameters
        {
            get
            {
                return this.MessageParameters;
            }
            set
            {
                // The cast throws InvalidCastException when a COM client passes some other
                // implementation of the interface; only UADataSetWriterMessageParameters instances
                // are accepted.
                this.MessageParameters = (UADataSetWriterMessageParameters) value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ComTypes._UADataSetWriterTransportParameters ComTypes._UADataSetWriterData.TransportParameters
        {
            get
            {
                return this.TransportParameters;
            }
            set
            {
                // The same cast rule applies: only UADataSetWriterTransportParameters instances
                // are accepted.
                this.TransportParameters = (UADataSetWriterTransportParameters) value;
            }
        }

        [NotNull]
        private UADataSetWriterData DeepClone()
        {
            return new UADataSetWriterData(this);
        }

        /// <summary>
        /// Callers must pass a non-null instance of the exact type; the public Equals ensures both
        /// before calling.
        /// </summary>
        protected bool Equals([NotNull] UADataSetWriterData other)
        {
            Always.RequiresNotNull(other, "other");

            // This class has no fields of its own, so equality is the base state alone.
            return base.Equals(other);
        }

        #endregion

        /// <summary>
        /// This gives COM clients the runtime type through the interface, where object.GetType is
        /// not reachable.
        /// </summary>
        Type ComTypes._UADataSetWriterData.GetType()
        {
            return this.GetType();
        }
    }
}
