using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an integer handle, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAHandleGroupArguments))]
    [Guid("6F5E62C6-3C77-4229-AF01-B27E90F88688")]
    [DisplayName("OPC-DA Handle Group Arguments")]
    [Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [KnownType(typeof(DAGroupParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAHandleGroupArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DAHandleGroupArguments : HandleArguments, _DAHandleGroupArguments
    {
        #region Auxiliary declarations

        /// <summary>
        /// Default OPC group parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAGroupParameters DefaultGroupParameters => DAGroupParameters.Default;
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAHandleGroupArguments()
            : this(0, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Constructor with specified arguments, all specifiable properties.
        /// </summary>
        /// <param name="handle">Handle to an OPC group in OPC server.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="state">Generic state of the object, typically used by client. Can be null reference.</param>
        /// <exception cref="ArgumentNullException"><paramref name="groupParameters" /> is a <see langword="null"/> reference.</exception>
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : base(handle, state)
        {
            // Because the base constructor runs first, the handle and state are already set when a
            // null parameters value throws here.
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // The property setter is used, not the field, so its null check also applies here.
            GroupParameters = groupParameters;
        }

        /// <summary>
        /// Constructor with specified handle and OPC group parameters arguments.
        /// </summary>
        /// <param name="handle">Handle to an OPC group in OPC server.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="groupParameters" /> is a <see langword="null"/> reference.</exception>
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters)
            : this(handle, Always.PassThroughNonNull(groupParameters, nameof(groupParameters)), null)
        {
        }

        /// <summary>
        /// Constructor with specified handle, requested update rate and percentage deadband.
        /// </summary>
        /// <param name="handle">Handle to an OPC group in OPC server.</param>
        /// <param name="requestedUpdateRate">Requested update rate, in milliseconds.</param>
        /// <param name="percentDeadband">Percent deadband.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="requestedUpdateRate" /> is less than <see cref="DAUtilities.MinUpdateRate"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="percentDeadband" /> is out of range.</exception>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate, float percentDeadband)
            : this(handle, new DAGroupParameters(requestedUpdateRate, percentDeadband))
        {
            // These checks run only after the DAGroupParameters constructor, called in the chained
            // initializer, has already consumed the values. They still give the rate and deadband
            // argument names in the exception.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
        }

        /// <summary>
        /// Constructor with specified handle and requested update rate.
        /// </summary>
        /// <param name="handle">Handle to an OPC group in OPC server.</param>
        /// <param name="requestedUpdateRate">Requested update rate, in milliseconds.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="requestedUpdateRate" /> is less than <see cref="DAUtilities.MinUpdateRate"/>.</exception>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate)
            : this(handle, requestedUpdateRate, 0)
        {
            // The deadband is fixed at 0 here, so only the update rate needs checking; the chained
            // constructor also checks it.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        }

        /// <summary>
        /// Constructor with specified arguments, all specifiable properties.
        /// </summary>
        /// <param name="args">The DAHandleGroupArguments to copy the properties from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="args" /> is a <see langword="null"/> reference.</exception>
        public DAHandleGroupArguments([NotNull] DAHandleGroupArguments args)
            : base(Always.PassThroughNonNull(args, nameof(args)))
        {
            // The group parameters are copied so that the copy does not share them with the
            // source; the state reference is handled by the base copy constructor.
            GroupParameters = new DAGroupParameters(args.GroupParameters);
        }

        /// <summary>
        /// SerializationInfo-based protected constructor, required by <see cref="ISerializable" />.
        /// </summary>
        /// <param name="info">Deserialization info.</param>
        /// <param name="context">Streaming context.</param>
        private DAHandleGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one GetObjectData writes, nameof(GroupParameters). The
            // constructor can be private because the class is sealed.
            GroupParameters = info.GetObjectNotNull<DAGroupParameters>(nameof(GroupParameters));
        }
        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        /// <param name="args1">The first object.</param>
        /// <param name="args2">The second object.</param>
        /// <returns><see langword="true"/> if objects are equal, <see langword="false"/> otherwise.</returns>
        public static bool operator ==([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            // Both null, or the same instance, compare equal before any dereference; a single null
            // then returns false.
            if (ReferenceEquals(args1, args2)) { return true; }
            if (args1 is null || args2 is null) { return false; }
            return args1.Equals(args2);
        }

        /// <summary>
        /// Determines whether two objects are not equal.
        /// </summary>
        /// <param name="args1">The first object.</param>
        /// <param name="args2">The second object.</param>
        /// <returns><see langword="true"/> if objects are not equal, <see langword="false"/> otherwise.</returns>
        public static bool operator !=([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
        {
            // Defined through == so the two operators can never disagree.
            return !(args1 == args2);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the OPC group parameters that are an argument to the operation.
        /// </summary>
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [DisplayName("Group Parameters")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DAGroupParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DataMember]
        public DAGroupParameters GroupParameters
        {
            get => _groupParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _groupParameters = value;
            }
        }
        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAGroupParameters _groupParameters;
        #endregion

        #region Public methods

        /// <summary>
        /// Determines equality between this object and the specified DAHandleGroupArguments object.
        /// </summary>
        /// <param name="other">Another DAHandleGroupArguments object to compare to this one.</param>
        /// <returns><see langword="true"/> if objects are equal, <see langword="false"/> otherwise.</returns>
        public bool Equals([CanBeNull] DAHandleGroupArguments other)
        {
            // The base comparison runs first, then the group parameters are compared with
            // DAGroupParameters' own == operator.
            if (other is null) { return false; }
            return
#pragma warning disable 253
                base.Equals(other) &&
#pragma warning restore 253
                other.GroupParameters == GroupParameters;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // An exact type match is required; because the class is sealed, this only rejects
            // unrelated types.
            if (obj is null || GetType() != obj.GetType()) { return false; }
            var other = (DAHandleGroupArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns hash code for this object.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // This is a plain XOR, so it stays consistent with Equals because both use the base
            // values and the group parameters.
            return base.GetHashCode() ^ GroupParameters.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents this object.
        /// </summary>
        /// <returns>String that represents this object.</returns>
        public override string ToString()
        {
            // Builds on the base text, which gives the handle, by appending the group parameters
            // after a semicolon.
            return $"{base.ToString()}; {GroupParameters}";
        }

        /// <summary>
        /// Returns a deep clone of this object. Does not copy the <see cref="State" /> property reference.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            // The clone goes through the copy constructor, so the group parameters are copied, not
            // shared.
            return DeepClone();
        }

        /// <inheritdoc/>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key written here must stay identical to the one the deserialization constructor
            // reads.
            info.AddValue(nameof(GroupParameters), GroupParameters);
        }

        /// <summary>
        /// Implementation of <see cref="_DAHandleGroupArguments.DisplayString"/> property for the COM-visible <see cref="_DAHandleGroupArguments"/> interface.
        /// </summary>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_DisplayString"]/*'/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAHandleGroupArguments.DisplayString => ToString();

        /// <summary>
        /// Implementation of the <see cref="_DAHandleGroupArguments.SetState"/> method
        /// for the <see cref="_DAHandleGroupArguments"/> COM-visible interface.
        /// </summary>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_SetState_1"]/*'/>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_SetState_2"]/*'/>
        void _DAHandleGroupArguments.SetState(object state)
        {
            // Note: Cannot simply inherit this method since it is implemented *explicitly*
            // in the immediate base class...
            base.SetState(state);
        }
        #endregion

        #region Implementation - protected methods

        /// <inheritdoc/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class reads its elements first, matching the order used in WriteXmlElement.
            base.ReadXmlElement(reader);
            // A missing element falls back to the defaults, so the setter's null check always
            // receives a value.
            GroupParameters = reader.DeserializeWithDefault(nameof(GroupParameters), XmlNs, DefaultGroupParameters);
        }

        /// <inheritdoc/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The defaults are passed so that SerializeWithDefault can compare the value against
            // them; this must match the default used when reading.
            writer.SerializeWithDefault(nameof(GroupParameters), XmlNs, GroupParameters, DefaultGroupParameters);
        }
        #endregion

        #region Implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>Clone of this object.</returns>
        [NotNull]
        private DAHandleGroupArguments DeepClone()
        {
            return new(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetGroupParameters()
        {
            // This assigns whatever DAGroupParameters.Default returns, through the setter.
            GroupParameters = DefaultGroupParameters;
        }

        private bool ShouldSerializeGroupParameters()
        {
            // Serialization is considered needed only when the value differs from the defaults;
            // the KnownType attribute and ShouldSerializeTester depend on this hook's name.
            return GroupParameters != DefaultGroupParameters;
        }

        #endregion

        #region Explicit _DAHandleGroupArguments Members
        /// <summary>
        /// Explicit implementation of the <see cref="_DAHandleGroupArguments.GetType"/> method.
        /// </summary>
        Type
            _DAHandleGroupArguments.GetType()
        {
            // This explicitly implements the COM interface's GetType by returning the real runtime
            // type.
            return base.GetType();
        }
        #endregion
    }
}
