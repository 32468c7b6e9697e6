/*
 * Represents one integer handle passed as an argument to an operation, layered on top of the
 * shared OperationArguments data. Every constructor sets Handle, either to DefaultHandle through
 * Construct or to a given or copied value, after the base constructor has run. Equality, hashing,
 * binary serialization and XML reading and writing all call the base class first and then add
 * Handle, so base and derived data travel together. Cloning goes through the copy constructor. The
 * explicit _HandleArguments members expose the display text and runtime type to COM callers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using System.Runtime.Serialization;
using BriviNex.BaseLib.OperationModel.ComTypes;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds an integer handle as an argument to some operation.
    /// </summary>
    [Serializable]
    [Instances("BriviNex.BaseLibFactory.OperationModel.HandleArgumentsInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("Holds an integer handle as an argument to some operation.")]
    [Designable]
    [DisplayName("Handle Arguments")]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("66385469-0CB3-4E2A-B17C-F11971F96BA7")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_HandleArguments))]
    public class HandleArguments : OperationArguments, _HandleArguments
    {
        /// <summary>
        /// The default value of the <see cref="Handle"/> property.
        /// </summary>
        public const int DefaultHandle = 0;

        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public HandleArguments()
        {
            // The implicit base default constructor runs first, so only Handle needs setting here.
            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public HandleArguments([NotNull] HandleArguments handleArguments)
            : base(Always.PassThroughNonNull(handleArguments))
        {
            // The base copy constructor has already copied the shared argument data; this adds the
            // one field the subclass owns.
            this.Handle = handleArguments.Handle;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public HandleArguments(int handle)
        {
            // The base default constructor runs implicitly; Construct is not needed because the
            // caller supplies the handle.
            this.Handle = handle;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public HandleArguments(int handle, [CanBeNull] object? state)
            : base(state)
        {
            // The state object goes to the base constructor; this class does not read it.
            this.Handle = handle;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public HandleArguments([NotNull] OperationArguments operationArguments)
            : base(Always.PassThroughNonNull(operationArguments))
        {
            // Base data comes from operationArguments, but a plain OperationArguments has no
            // handle, so Handle falls back to DefaultHandle (0).
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public HandleArguments([NotNull] OperationArguments operationArguments, int handle)
            : base(Always.PassThroughNonNull(operationArguments))
        {
            // Copies the base data from operationArguments and takes the handle from the separate
            // parameter, not from the source object.
            this.Handle = handle;
        }

        /// <summary>
        /// Constructor used in deserialization.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected HandleArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info), context)
        {
            // The key "Handle" must match what GetObjectData writes with nameof(this.Handle),
            // otherwise GetInt32 throws SerializationException.
            this.Handle = info.GetInt32("Handle");
        }

        #endregion // Constructors and destructor

        #region Operators
        /// <summary>
        /// Compares two handle arguments for equality.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] HandleArguments? args1, [CanBeNull] HandleArguments? args2)
        {
            // The casts to object force reference comparison; using == on HandleArguments here
            // would call this operator again and recurse. Also covers both sides being null.
            if ((object?)args1 == (object?)args2) return true;
            // Exactly one side is null at this point, so they cannot be equal.
            if (((object?)args1 == null) || ((object?)args2 == null)) return false;
            // Goes through the virtual Equals(object), so a derived type's override and its type
            // check apply.
            return args1.Equals(args2);
        }
        /// <summary>
        /// Compares two handle arguments for inequality.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] HandleArguments? args1, [CanBeNull] HandleArguments? args2)
        {
            // Defined through == so the two operators can never disagree.
            return !(args1 == args2);
        }
        #endregion // Operators
        #region Properties

        /// <summary>
        /// Gets or sets the integer handle that is used as an argument to the operation.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultHandle)]
        [Description("Gets or sets the integer handle that is an argument to the operation.")]
        [DisplayName("Handle")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(-2)]
        [ValidValue(DefaultHandle)]
        [ValidValue(2)]
        [ValidValues(typeof(int))]
        public int Handle { get; set; }
        #endregion // Properties
        #region Public methods
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Comparing exact runtime types means a HandleArguments and a subclass instance are
            // never equal, even with the same handle and base data.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The cast cannot fail because the runtime types matched above.
            var args1 = (HandleArguments)obj;
            return this.Equals(args1);
        }
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Combines the base hash with the handle by XOR. For example, base hash 16 and Handle
            // 3 give 19; Handle 0 leaves the base hash unchanged, so all default handles hash like
            // the base.
            return base.GetHashCode() ^ this.Handle;
        }
        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Only the handle appears; the base data is not included. Formatting uses the current
            // culture, so the negative sign of a value such as -2 follows that culture.
            return this.Handle.ToString(CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Clones the instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Returns a new instance built by the copy constructor, so base and handle data are
            // both copied.
            return this.DeepClone();
        }
        #endregion // Public methods

        /// <summary>
        /// Populates a serialization information with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The destination to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked here because info is used directly below as well as in the base call.
            Always.RequiresNotNull(info);

            // Base data is written first, then the handle, the same order the deserialization
            // constructor reads them in.
            base.GetObjectData(info, context);

            // nameof gives "Handle", the key the deserialization constructor reads.
            info.AddValue(nameof(this.Handle), this.Handle);
        }

        #region Private methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ThrowsNothing]
        private string XmlNs
        {
            // The namespace is computed for this type and is shared by ReadXmlElement and
            // WriteXmlElement, so both use the same namespace for the Handle element.
            get { return ObjectUtilities.DataContractStaticNamespace<HandleArguments>(this); }
        }

        [NotNull, ThrowsNothing]
        private HandleArguments DeepClone()
        {
            // Deep copy means a new object built by the copy constructor, not a member-wise copy.
            return new HandleArguments(this);
        }

        [ThrowsNothing]
        private void Construct()
        {
            // Keeps the default-constructed value equal to the DefaultHandle constant that the
            // DefaultValue attribute and the XML default also use.
            this.Handle = DefaultHandle;
        }
        #endregion // Private methods
        #region Protected methods
        /// <summary>
        /// Compares with another object of the same type.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] HandleArguments other)
        {
            // Throws ArgumentNullException; Equals(object) never passes null because it returns
            // false first.
            Always.RequiresNotNull(other);
            // Base data is compared before the handle, and the call short-circuits when the base
            // data differs.
            return base.Equals(other) && other.Handle == this.Handle;
        }
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            // The base elements come first in the stream, so they must be consumed before the
            // Handle element; this order mirrors WriteXmlElement.
            base.ReadXmlElement(reader);

            // DefaultHandle is handed to the reader helper as the fallback value for the Handle
            // element.
            this.Handle = reader.ReadElementContentAsIntWithDefault(nameof(this.Handle), this.XmlNs, DefaultHandle);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);

            // Writes the base elements first so ReadXmlElement finds them in the same order.
            base.WriteXmlElement(writer);

            // Passes both the current handle and DefaultHandle to the writer helper, the
            // counterpart of the read above.
            writer.WriteElementStringAsIntWithDefault(nameof(this.Handle), this.XmlNs, this.Handle, DefaultHandle);
        }
        #endregion // Protected methods

        #region ComTypes._HandleArguments interface implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _HandleArguments.DisplayString
        {
            get
            {
                // COM clients get the same text as ToString, which is only the handle number.
                return this.ToString();
            }
        }

        Type _HandleArguments.GetType()
        {
            // Exposes the runtime type, so a subclass instance reports the subclass and not
            // HandleArguments.
            return this.GetType();
        }

        #endregion // ComTypes._HandleArguments interface implementation
    }
}
