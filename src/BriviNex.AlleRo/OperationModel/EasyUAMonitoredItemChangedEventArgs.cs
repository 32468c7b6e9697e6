using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="IEasyUAClient.MonitoredItemChanged"/> event.
    /// </summary>
    [ComVisible(false)]
    [Guid("36712BB9-EBAE-4F5A-897A-2EA4FA344E58")]
    [ComDefaultInterface(typeof(_EasyUAMonitoredItemChangedEventArgs))]
    [ClassInterface(ClassInterfaceType.None)]
    // ReSharper disable once RedundantAttributeUsageProperty
    [CLSCompliant(true)]
    [Description("Provides data for the IEasyUAClient.MonitoredItemChanged event.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper disable RedundantNameQualifier
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper restore RedundantNameQualifier

    [Serializable]
    // Note: Class intentionally left mutable. It cannot derive from SealableObject.
    public abstract class EasyUAMonitoredItemChangedEventArgs : OperationEventArgs
    {
        /// <summary>
        /// Never null: every constructor and the setter enforce this, so members read it without
        /// checking.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAMonitoredItemArguments _arguments;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        [ThrowsNothing]
        protected EasyUAMonitoredItemChangedEventArgs()
            : this(DefaultArguments)
        {
        }

        /// <summary>
        /// Creates an instance with the supplied arguments.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
        {
            // Rejects null before the field is assigned, so the non-null invariant holds from
            // construction.
            Always.RequiresNotNull(arguments, nameof(arguments));

            _arguments = arguments;
        }

        /// <summary>
        /// Creates an instance copying the values from another one.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // The arguments are copied rather than shared, so changing the copy's arguments leaves
            // the source untouched.
            _arguments = new EasyUAMonitoredItemArguments(eventArgs.Arguments);
        }

        /// <summary>
        /// Used for deserialization in the binary serialization format.
        /// </summary>
        // ReSharper disable once UnusedParameter.Local
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAMonitoredItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the key written by GetObjectData under nameof(Arguments) and fails if the
            // stored value is null, which keeps the field non-null.
            _arguments = info.GetObjectNotNull<EasyUAMonitoredItemArguments>(nameof(Arguments));
        }

        /// <summary>
        /// Overloads the equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
        {
            // Goes through object.Equals, which handles null on either side and then calls the
            // virtual override.
            return Equals(left, right);
        }

        /// <summary>
        /// Overloads the inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasyUAMonitoredItemChangedEventArgs left, [CanBeNull] EasyUAMonitoredItemChangedEventArgs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// A default instance of the <see cref="Arguments"/> property.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        protected static EasyUAMonitoredItemArguments DefaultArguments
        {
            // Returns a new instance on every call, so no caller can change a shared default.
            [ThrowsNothing]
            get => new();
        }

        #region Public Properties

        /// <summary>
        /// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
        /// </summary>
        // ReSharper disable RedundantNameQualifier
        [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
        [DisplayName("Arguments")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public EasyUAMonitoredItemArguments Arguments
        {
            [Pure]
            [ThrowsNothing]
            get => _arguments;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected, matching the InvalidValue attribute and the field invariant.
                Always.RequiresNotNull(value, nameof(value));

                _arguments = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // The exact type match makes instances of different subclasses unequal even when they
            // hold the same Arguments.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyUAMonitoredItemChangedEventArgs)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance, suitable for use in hashing algorithms and data structures
        /// such as a hash table.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash is multiplied by 397 before the XOR, which spreads its bits;
                // overflow wraps because the block is unchecked.
                return (base.GetHashCode() * 397) ^ Arguments.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // A non-null State is shown as a "[state] " prefix in front of the base text. A null
            // State adds nothing.
            return
                (Arguments.State is null ? "" : $"[{Arguments.State}] ") +
                base.ToString();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Stored under nameof(Arguments); the deserialization constructor reads the same key.
            info.AddValue(nameof(Arguments), Arguments);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Validates the specified attribute data.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        // ReSharper disable once VirtualMemberNeverOverridden.Global
        protected virtual void ValidateAttributeData([CanBeNull] UAAttributeData attributeData)
        {
        }

        /// <summary>
        /// Compares this instance for equality with an instance of the same type.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        // ReSharper disable once UnusedMethodReturnValue.Local
        protected bool Equals([NotNull] EasyUAMonitoredItemChangedEventArgs other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The base is compared first; Arguments is never null here, so calling Equals on it
            // directly is fine.
            return base.Equals(other) && Arguments.Equals(other.Arguments);
        }

        /// <summary>
        /// Reads an XML element from the specified reading stream, populating the target object.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read before Arguments, matching the order in WriteXmlElement.
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // A missing element gives a new default instance, so Arguments never becomes null.
            Arguments = reader.DeserializeWithDefault<EasyUAMonitoredItemArguments>(nameof(Arguments), XmlNs, DefaultArguments);
        }

        /// <summary>
        /// Writes an XML element to the specified writing stream, writing out the contents of the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // A value equal to DefaultArguments is left out, and the reader then restores the
            // default.
            writer.SerializeWithDefault(nameof(Arguments), XmlNs, Arguments, DefaultArguments);
        }

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Util

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetArguments()
        {
            // Each reset assigns a new default instance.
            Arguments = DefaultArguments;
        }

        /// <summary>
        /// Determines whether the property should be serialized, and hence has non-default value.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeArguments() => Arguments != DefaultArguments;

        #endregion
    }
}
