using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

using InstancesAttribute = BriviNex.BaseLib.Testing.InstancesAttribute;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [Description("Adaptable parameters for non-isolated client objects.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAAdaptableParameters))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TestOption("UnequalTest", false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyDAAdaptableParameters))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("61E463D7-E66B-429C-89FC-C8EEAA086A73")]
    public sealed class EasyDAAdaptableParameters : Parameters, ComTypes._EasyDAAdaptableParameters, INotifyPropertyChanged
    {
        // C r e a t o r

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters" /> class.
        /// </summary>
        public EasyDAAdaptableParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters" /> class.
        /// </summary>
        /// <param name="adaptableParameters">Source to copy properties from.
        /// </param>
        public EasyDAAdaptableParameters([NotNull] EasyDAAdaptableParameters adaptableParameters)
        {
            ContractUtils.RequiresNotNull(adaptableParameters, "adaptableParameters");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context for this operation.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAAdaptableParameters([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        // P r o p e r t i e s

        /// <summary>
        /// Gets the default value of this type.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        [NotNull]
        public static EasyDAAdaptableParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                // A new instance on every call, so changes made by one caller never reach another.
                return new EasyDAAdaptableParameters();
            }
        }

        // O p e r a t o r s

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAAdaptableParameters left, [CanBeNull] EasyDAAdaptableParameters right)
        {
            // Object.Equals handles identical references and nulls before calling left.Equals, so
            // neither operator dereferences null.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAAdaptableParameters left, [CanBeNull] EasyDAAdaptableParameters right)
        {
            // Defined as the exact negation of ==, so the two operators cannot disagree.
            return !Object.Equals(left, right);
        }

        // M e t h o d s

        /// <summary>
        /// Determines whether the specified <see cref="EasyDAAdaptableParameters" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="EasyDAAdaptableParameters" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="EasyDAAdaptableParameters" /> is equal to this instance;
        /// otherwise, <see langword="false" />.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool Equals([CanBeNull] EasyDAAdaptableParameters other)
        {
            // Check for null
            if ((object)other == null)
            {
                return false;
            }

            // The class has no fields of its own, so any non-null instance counts as equal to this
            // one.
            return true;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals([CanBeNull] Object obj)
        {
            // Check for null
            if (obj == null)
            {
                return false;
            }

            // Same reference?
            if (ReferenceEquals(this, obj))
            {
                // Shortcut only; the typed Equals would also return true here.
                return true;
            }

            // Be sure the types match
            if (obj.GetType() != GetType())
            {
                // An exact type match is required; the class is sealed, so this rejects only
                // objects of other types.
                return false;
            }

            return Equals((EasyDAAdaptableParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // A constant hash is consistent with Equals, because all non-null instances compare
            // equal.
            return 0;
        }

        /// <summary>
        /// Restores the <see cref="EasyDAAdaptableParameters"/> instance to its default state (all fields set to default values).
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Reset()
        {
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
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Unlike EasyDAClientUpdateRates, this method adds no entries to info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        // C O M    i n t e r f a c e

        string ComTypes._EasyDAAdaptableParameters.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        string ComTypes._EasyDAAdaptableParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Always an empty string, whatever the setter received.
                return String.Empty;
            }

            // Forwards to the StandardName implementation in Parameters through its COM interface.
            set
            {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// Performs a "deep" clone of the current object.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private EasyDAAdaptableParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
            // With no fields of its own, the copy differs only by identity. The event's backing
            // field is copied as well, so existing PropertyChanged subscribers carry over to the
            // clone.
            var result = (EasyDAAdaptableParameters) MemberwiseClone();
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
        /// Notifies about a change of the property value by raising the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        // ReSharper disable once OptionalParameterHierarchyMismatch
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The delegate is read once, so a concurrent unsubscribe cannot turn it null between
            // the check and the call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // IComTypeHelper

        // ReSharper disable once OptionalParameterHierarchyMismatch
        Type ComTypes._EasyDAAdaptableParameters.GetType()
        {
            // Gives COM callers the runtime type, which they cannot get through Object.GetType.
            return GetType();
        }
    }
}
