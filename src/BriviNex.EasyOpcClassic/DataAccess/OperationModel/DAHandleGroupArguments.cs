using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.InformationModel;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region Class

    /// <summary>
    /// Holds an integer handle, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAHandleGroupArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [DisplayName("OPC-DA Handle Group Arguments")]
    [Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
    [KnownType(typeof(DAGroupParameters))]
    [CLSCompliant(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAHandleGroupArguments))]
    [ComVisible(true)]
    [Guid("6F5E62C6-3C77-4229-AF01-B27E90F88688")]
    public sealed class DAHandleGroupArguments : HandleArguments, _DAHandleGroupArguments
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public DAHandleGroupArguments()
            : this(0, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">
        /// The <see cref="BriviNex.BaseLib.OperationModel.HandleArguments.Handle"/> is set to this value.
        /// </param>
        /// <param name="groupParameters">
        /// The <see cref="GroupParameters"/> is set to this value.
        /// </param>
        /// <param name="state">
        /// The <see cref="BriviNex.BaseLib.OperationModel.DataArguments.State"/> is set to this value.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : base(handle, state)
        {
            // The base constructor has already stored the handle and state; a null group makes
            // construction fail here.
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // The instance is stored without copying it, so the caller's later changes remain
            // visible through this object.
            GroupParameters = groupParameters;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">
        /// The <see cref="BriviNex.BaseLib.OperationModel.HandleArguments.Handle"/> is set to this value.
        /// </param>
        /// <param name="groupParameters">
        /// The <see cref="GroupParameters"/> is set to this value.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters)
            : this(handle, Always.PassThroughNonNull(groupParameters, nameof(groupParameters)), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">
        /// The <see cref="BriviNex.BaseLib.OperationModel.HandleArguments.Handle"/> is set to this value.
        /// </param>
        /// <param name="requestedUpdateRate">
        /// The <see cref="DAGroupParameters.RequestedUpdateRate"/> property of the <see cref="GroupParameters"/> object is set to this value.
        /// </param>
        /// <param name="percentDeadband">
        /// The <see cref="DAGroupParameters.PercentDeadband"/> property of the <see cref="GroupParameters"/> object is set to this value.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAHandleGroupArguments(int handle, [ValueLimits(-1, Int32.MaxValue)] int requestedUpdateRate,
            [ValueLimits(0f, 100f)] float percentDeadband)
            : this(handle, new DAGroupParameters(requestedUpdateRate, percentDeadband))
        {
            // Validation of values.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            // Validation runs after the group parameters have been built from these values, so an
            // out-of-range rate or deadband throws at this point and the object is never returned.
            // The accepted rate range is -1 to Int32.MaxValue, and the deadband range is 0 to 100.
            DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle">
        /// The <see cref="BriviNex.BaseLib.OperationModel.HandleArguments.Handle"/> is set to this value.
        /// </param>
        /// <param name="requestedUpdateRate">
        /// The <see cref="DAGroupParameters.RequestedUpdateRate"/> property of the <see cref="GroupParameters"/> object is set to this value.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public DAHandleGroupArguments(int handle, [ValueLimits(-1, Int32.MaxValue)] int requestedUpdateRate)
            : this(handle, requestedUpdateRate, 0.0f)
        {
            // The same rate check has already run in the delegated constructor; the deadband is
            // fixed at 0, which lies within range.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public DAHandleGroupArguments([NotNull] DAHandleGroupArguments args)
            : base(Always.PassThroughNonNull(args, nameof(args)))
        {
            // Cloned so that the copy and the source never share a mutable group-parameters
            // instance.
            GroupParameters = new DAGroupParameters(args.GroupParameters);
        }

        /// <summary>
        /// Deserializing constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private DAHandleGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one in GetObjectData, and a missing or null entry fails
            // instead of leaving the field null.
            GroupParameters = info.GetObjectNotNull<DAGroupParameters>("GroupParameters");
        }

        #endregion


        #region Utilities

        /// <summary>
        /// Default value for the <see cref="GroupParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Not needed for debugging.
        public static DAGroupParameters DefaultGroupParameters
        {
            [ThrowsNothing]
            get { return DAGroupParameters.Default; }
        }

        #endregion


        #region Operators

        /// <summary>
        /// The "equal" operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            // Checking for the same reference first makes null == null true and skips the field
            // comparison for identical objects.
            if (ReferenceEquals(args1, args2))
                return true;
            if (args1 is null || args2 is null)
                return false;
            // Neither side is null at this point, so the instance Equals can be called safely.
            return args1.Equals(args2);
        }

        /// <summary>
        /// The "not equal" operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            return !(args1 == args2);
        }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// <para>
        /// Returns or sets the "groupParameters" parameter of this object.
        /// </para>
        /// <para>
        /// Gets or sets the OPC group parameters that are an argument to the operation.
        /// </para>
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(DAGroupParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [DisplayName("Group Parameters")]
        [DataMember]
        public DAGroupParameters GroupParameters
        {
            [ThrowsNothing]
            get { return _groupParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // The field is kept non-null, so Equals, GetHashCode and ToString can dereference
                // it directly.
                _groupParameters = value;
            }
        }

        #endregion


        #region Public Instance Methods

        #region IEquatable Members

        /// <summary>
        /// <para>Checks whether this object equals other.</para>
        /// </summary>
        /// <param name="other">
        /// The other object.
        /// </param>
        /// <returns><para><span class="keyword"><span class="languageSpecificText"><span class="cs">true</span><span class="vb">True</span><span class="cpp">true</span></span></span><span class="languageNeutralText">Exception!</span> if this object
        /// is logically equal to other; <span class="keyword"><span class="languageSpecificText"><span class="cs">false</span><span class="vb">False</span><span class="cpp">false</span></span></span><span class="languageNeutralText">Exception!</span> otherwise.
        /// </para>
        /// </returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] DAHandleGroupArguments other)
        {
            // Group parameters are compared with their == operator, which may be value or
            // reference equality depending on that type.
            return !(other is null)
                   && base.Equals(other)
                   && other.GroupParameters == GroupParameters;
        }

        #endregion

        #region Overriden Base Class Members

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">
        /// The Object to compare with the current Object.
        /// </param>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // A null argument or a different runtime type returns false, which makes the cast
            // below succeed.
            if (obj is null || obj.GetType() != GetType())
                return false;
            var c = (DAHandleGroupArguments)obj;
            return Equals(c);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // A plain XOR is used, so equal component hashes cancel to zero; this is still
                // consistent with Equals because equal objects give equal hashes.
                return base.GetHashCode() ^ GroupParameters.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a human readable string that represents this structure.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // An example of the format is "<base text>; <group parameters text>".
            return $"{base.ToString()}; {GroupParameters}";
        }

        /// <summary>
        /// <para>Creates a deep copy of the <see cref="DAHandleGroupArguments"/> object.</para>
        /// </summary>
        /// <returns>A deep copy of the <see cref="DAHandleGroupArguments"/> object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #region ISerializable Implementation

        /// <summary>
        /// Implementatin of the <see cref="ISerializable.GetObjectData"/> interface method.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The key is shared with the deserializing constructor.
            info.AddValue("GroupParameters", GroupParameters);
        }

        #endregion

        #endregion

        #endregion


        #region Explicit Interface Implementation

        #region _DAHandleGroupArguments Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // For an early-bound Automation client, this would show nonsense.
        string _DAHandleGroupArguments.DisplayString
        {
            [ThrowsNothing]
            get { return ToString(); }
        }

        [ThrowsNothing]
        void _DAHandleGroupArguments.SetState(object state)
        {
            // This is exposed for COM clients through the default interface.
            base.SetState(state);
        }

        #endregion

        #endregion


        #region Protected Instance Methods

        #region Serialization

        /// <summary>
        /// Constructs an object from its XML representation.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> instance from which to construct the object.
        /// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read first, in the same order the writer uses.
            base.ReadXmlElement(reader);

            // A missing element gives the default group parameters, which mirrors the writer
            // leaving the element out when the value is the default.
            GroupParameters = reader.DeserializeWithDefault<DAGroupParameters>("GroupParameters", XmlNs, DefaultGroupParameters);
        }

        /// <summary>
        /// Writes an XML representation of this object.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> instance to which the object's XML representation will be written.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Nothing is written when the value equals the default, and the reader restores it.
            writer.SerializeWithDefault("GroupParameters", XmlNs, GroupParameters, DefaultGroupParameters);
        }

        #endregion

        #endregion

        #region XML-Related

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Not needed for debugging.
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        #region Private Instance Methods

        #region Utilities

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>
        /// A deep clone of this object.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private DAHandleGroupArguments DeepClone()
        {
            return new DAHandleGroupArguments(this);
        }

        #endregion

        #region Invariant

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Reset/Should Serialize Methods for Property GroupParameters

        [ThrowsNothing]
        private void ResetGroupParameters()
        {
            // The assignment goes through the setter, so the non-null rule still holds.
            GroupParameters = DefaultGroupParameters;
        }

        [ThrowsNothing]
        private bool ShouldSerializeGroupParameters()
        {
            // This uses the DAGroupParameters != operator to compare against the shared default.
            return GroupParameters != DefaultGroupParameters;
        }

        #endregion

        #endregion


        #region Private instance fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Accessed through a property.
        [NotNull]
        private DAGroupParameters _groupParameters;

        #endregion
    }

    #endregion
}
