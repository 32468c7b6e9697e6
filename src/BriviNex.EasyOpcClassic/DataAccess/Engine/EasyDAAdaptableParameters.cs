using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [Serializable]
    [Designable]
    [ComVisible(true)]
    [Guid("61E463D7-E66B-429C-89FC-C8EEAA086A73")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAAdaptableParameters))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAAdaptableParameters))]
    [Description("Adaptable parameters for non-isolated client objects.")]
    [MembersFrom(typeof(_Parameters))]
    [TestOption("UnequalTest", false)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAAdaptableParameters : Parameters, _EasyDAAdaptableParameters, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters"/> class.
        /// </summary>
        public EasyDAAdaptableParameters()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters"/> class.
        /// </summary>
        /// <param name="adaptableParameters">An existing instance to copy the values from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="adaptableParameters"/> is a null reference (Nothing in Visual Basic).</exception>
        public EasyDAAdaptableParameters([NotNull] EasyDAAdaptableParameters adaptableParameters)
        {
            // Rejects a null source through the contract helper.
            ContractUtils.RequiresNotNull(adaptableParameters, nameof(adaptableParameters));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAAdaptableParameters"/> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAAdaptableParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }


        /// <summary>
        /// Gets the instance with default property values.
        /// </summary>
        [NotNull]
        public static EasyDAAdaptableParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                // Each access builds a new instance, so callers never share one Default object.
                return new EasyDAAdaptableParameters();
            }
        }


        /// <summary>
        /// Indicates whether the two instances are equivalent.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are equivalent, False otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyDAAdaptableParameters left, [CanBeNull] EasyDAAdaptableParameters right)
        {
            // Static object.Equals returns true for the same reference or two nulls and false when
            // exactly one is null. Otherwise it calls the virtual Equals(object) on left.
            return Equals(left, right);
        }


        /// <summary>
        /// Indicates whether the two instances are different.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are different, False otherwise.</returns>
        public static bool operator !=([CanBeNull] EasyDAAdaptableParameters left, [CanBeNull] EasyDAAdaptableParameters right)
        {
            // Negates the same static comparison, so == and != always agree.
            return !Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>True if the specified <see cref="object"/> is equal to this instance; otherwise, False.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The null check comes first, so the GetType call below never runs on null.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match, so a derived instance never equals a base instance and equality
            // stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyDAAdaptableParameters)obj);
        }


        /// <summary>
        /// Serves as a hash function for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // A constant hash keeps every instance consistent with Equals, which treats all
            // same-type instances as equal.
            return 0;
        }


        /// <summary>
        /// Resets the all properties of this instance to default values.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Reset()
        {
        }


        /// <summary>
        /// Returns a <see cref="String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // For an instance of exactly this type, this comparison is true because Equals checks
            // no properties. A derived instance fails the exact type check and falls through to
            // the base text. Each call allocates a new Default instance.
            if (this == Default)
            {
                return "(Default)";
            }

            return base.ToString();
        }


#pragma warning disable 0067
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067


        // Explicit interface property implementations

        string _EasyDAAdaptableParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ToString();
            }
        }


        #region Implementation of ISerializable

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        #endregion


        #region Interoperability with base class implementation

        string _EasyDAAdaptableParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            // Casting to _Parameters forwards to the inherited implementation, so both interfaces
            // read and write the same StandardName.
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion


        #region Private and Protected Members

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        // ReSharper disable once ParameterHidesMember
        protected bool Equals([NotNull] EasyDAAdaptableParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // No property is compared here, so any two instances of exactly this type are equal.
            return true;
        }


        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        // ReSharper disable once ExplicitCallerInfoArgument
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            // The event args are allocated only when a handler is attached, and the delegate is
            // read once.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        [NotNull]
        private EasyDAAdaptableParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
            // MemberwiseClone also copies the PropertyChanged delegate, so the clone shares the
            // original's subscribers.
            return (EasyDAAdaptableParameters)MemberwiseClone();
        }


        #endregion


        #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion


        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion


        Type _EasyDAAdaptableParameters.GetType()
        {
            // Returns the runtime type, so a derived instance reports its own type through the COM
            // interface.
            return base.GetType();
        }
    }
}
