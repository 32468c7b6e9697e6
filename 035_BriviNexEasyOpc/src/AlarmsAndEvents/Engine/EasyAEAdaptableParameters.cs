using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{

    #region Interface _EasyAEAdaptableParameters

    /// <summary>
    /// _EasyAEAdaptableParameters Interface (internal to this assembly).
    /// </summary>
    [ContractClass(typeof(EasyAEAdaptableParametersContract))]
    [Guid(ProgIds.EasyAEAdaptableParametersInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal interface _EasyAEAdaptableParameters : _Parameters
    {
        // no need to overload
        string DisplayString { get; }

        // no need to overload
        string StandardName { get; set; }

        /// <summary>
        /// Declared on the dual interface so COM clients can reach the managed type; the explicit
        /// implementation below forwards to object.GetType.
        /// </summary>
        Type GetType();
    }

    #endregion



    #region Contract class for _EasyAEAdaptableParameters Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEAdaptableParameters"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEAdaptableParameters))]
    internal abstract class EasyAEAdaptableParametersContract : _EasyAEAdaptableParameters
    {
        #region _EasyAEAdaptableParameters Members

        /// <summary>
        /// These members only satisfy the interface and carry no contract conditions.
        /// </summary>
        public abstract string DisplayString {get;}
        public abstract string StandardName {get; set;}

        #endregion

        #region _EasyParameters Members

        /// <summary>
        /// Forwards to object.GetType so the contract class compiles against the interface.
        /// </summary>
        Type _EasyAEAdaptableParameters.GetType() {return GetType();}

        #endregion
    }

    #endregion



    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEAdaptableParameters))]
    [ComVisible(true)]
    [Guid("26773901-3D62-4F28-9193-7616913F56B1")]
    [Designable]
    [Serializable]
    [Description("Adaptable parameters for non-isolated client objects.")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEAdaptableParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TestOption("UnequalTest", false)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAEAdaptableParameters : Parameters, _EasyAEAdaptableParameters, ICloneable, INotifyPropertyChanged
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEAdaptableParameters"/> class.
        /// </summary>
        public EasyAEAdaptableParameters()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEAdaptableParameters"/> class to values copied from
        /// another instance.
        /// </summary>
        /// <param name="adaptableParameters">Instance to copy values from.</param>
        public EasyAEAdaptableParameters([NotNull] EasyAEAdaptableParameters adaptableParameters)
        {
            // This class declares no fields of its own, so only the null check runs here.
            adaptableParameters.RequiresNotNull("adaptableParameters");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyAEAdaptableParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            info.RequiresNotNull("info");
            // The base constructor has already run, so its part of the state is restored before
            // this helper sees the instance.
            GetObjectDataHelper.Do(this, info);
        }


        /// <summary>
        /// Gets default value of this type.
        /// </summary>
        [NotNull]
        public static EasyAEAdaptableParameters Default
        {
            get
            {
                // Postcondition: the result is never null.
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();

                // Each read returns a new instance, so a caller that changes it does not affect
                // the defaults other callers get.
                return new EasyAEAdaptableParameters();
            }
        }


        /// <summary>
        /// Determines whether specified instances of <see cref="EasyAEAdaptableParameters"/> are equal.
        /// </summary>
        /// <param name="left">
        /// A <see cref="EasyAEAdaptableParameters"/> to compare.
        /// </param>
        /// <param name="right">
        /// A <see cref="EasyAEAdaptableParameters"/> to compare.
        /// </param>
        /// <returns>
        /// True if left and right are equal; false otherwise.
        /// </returns>
        public static bool operator ==
            ([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
        {
            // Static object.Equals returns true for the same reference and false when exactly one
            // side is null, and only otherwise calls the virtual Equals.
            return Equals(left, right);
        }


        /// <summary>
        /// Determines whether specified instances of <see cref="EasyAEAdaptableParameters"/> are not equal.
        /// </summary>
        /// <param name="left">
        /// A <see cref="EasyAEAdaptableParameters"/> to compare.
        /// </param>
        /// <param name="right">
        /// A <see cref="EasyAEAdaptableParameters"/> to compare.
        /// </param>
        /// <returns>
        /// True if left and right are not equal; false otherwise.
        /// </returns>
        public static bool operator !=
            ([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
        {
            // Negates the same check, so == and != always agree.
            return !(Equals(left, right));
        }


        /// <summary>
        /// Determines whether specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="obj"/> is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a derived instance never equals a base one and
            // equality stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((EasyAEAdaptableParameters)obj);
        }


        /// <summary>
        /// Calculates a hash code for the current instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Equality compares no fields, so all instances of one type are equal and must share a
            // hash. Any field added to Equals has to be added here too.
            return 0;
        }


        /// <summary>
        /// Resets properties of this object to default values.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Reset()
        {
        }


        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Equality checks no fields, so an instance of exactly this type always prints
            // "(Default)".
            if (Equals(Default)) return "(Default)";
            return base.ToString();
        }


        #region ICloneable Members Implementation

        /// <summary>
        /// Clones this instance.
        /// </summary>
        object ICloneable.Clone()
        {
            // The explicit implementation keeps an object-typed Clone off the public surface. The
            // copy is shallow.
            return Clone();
        }

        #endregion ICloneable Members Implementation



        #region INotifyPropertyChanged Members Implementation

        /// <summary>
        /// Implements the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members Implementation



        #region _Parameters Members

        /// <summary>
        /// When overridden in a derived class, populates a
        /// <see cref="SerializationInfo"/> object with the data
        /// needed to serialize the target object.
        /// This method fulfills the requirements of <see cref="ISerializable"/> and is also
        /// necessary for COM object (and cannot be overridden).
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // Only base state is written, because this class adds no values.
            base.GetObjectData(info, context);
        }

        #endregion



        #region _EasyAEAdaptableParameters Members


        string _EasyAEAdaptableParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string).AssumeNotNull();
            }
        }

        string _EasyAEAdaptableParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string).AssumeNotNull();
            }
            // The setter delegates to the _Parameters implementation of StandardName.
            set {((_Parameters)this).StandardName = value;}
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Determines whether specified instance is equal to another instance.
        /// </summary>
        /// <param name="other">
        /// Instance to compare to.
        /// </param>
        /// <returns>
        /// True if this instance and the other instance are equal; false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAEAdaptableParameters other)
        {
            // Only null is rejected, and no fields are compared, so any two instances reaching
            // here are equal.
            other.RequiresNotNull("other");

            return true;
        }


        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the changed property.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            // When no argument is passed, CallerMemberName supplies the calling property's name.
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        [NotNull]
        private EasyAEAdaptableParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
            // MemberwiseClone also copies the PropertyChanged backing field, so the clone starts
            // with the same subscribers.
            return (EasyAEAdaptableParameters)MemberwiseClone();
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion


        #region _EasyAEAdaptableParameters Members

        /// <summary>
        /// Explicit implementation for COM clients of the dual interface.
        /// </summary>
        Type _EasyAEAdaptableParameters.GetType()
        {
            return GetType();
        }

        #endregion

    }

}
