using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
/// <summary>
/// Adaptable parameters for non-isolated AE client objects.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._EasyAEAdaptableParameters))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Adaptable parameters for non-isolated client objects.")]
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.Guid("26773901-3D62-4F28-9193-7616913F56B1")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAEAdaptableParameters))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TestOption("UnequalTest", false)]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public sealed class EasyAEAdaptableParameters : Parameters, _EasyAEAdaptableParameters, System.ComponentModel.INotifyPropertyChanged
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyAEAdaptableParameters()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="adaptableParameters">Adaptable parameters to copy from.</param>
    public EasyAEAdaptableParameters([NotNull] EasyAEAdaptableParameters adaptableParameters)
    {
        ContractUtils.RequiresNotNull(adaptableParameters, nameof(adaptableParameters));
    }

#region Private Constructor for (De)Serialization

    /// <summary>
    /// Constructor. Automatically called when deserializing (unless serializing via XML or COM-visible serialization).
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private EasyAEAdaptableParameters([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
        // The base constructor restores all serialized state; this class stores nothing extra.
        ContractUtils.RequiresNotNull(info, nameof(info));
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    private void ObjectInvariant()
    {
    }

#endregion

#endregion

    #region Default Instance

    /// <summary>
    /// A default instance.
    /// </summary>
    [NotNull]
    public static EasyAEAdaptableParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
            // A new instance each time, so callers can change the result without affecting others.
            return new EasyAEAdaptableParameters();
        }
    }

    #endregion

    #region Equality Operators

    ///<summary>Equality operator</summary>
    public static bool operator ==([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
    {
        // object.Equals returns true for the same reference or two nulls and false if only one is
        // null. Otherwise it calls the overridden Equals(object) below.
        return object.Equals(left, right);
    }

    ///<summary>Inequality operator</summary>
    public static bool operator !=([CanBeNull] EasyAEAdaptableParameters left, [CanBeNull] EasyAEAdaptableParameters right)
    {
        // Defined as the exact negation of ==, so the two operators can never disagree.
        return !object.Equals(left, right);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <returns>True if objects are equal; otherwise False.</returns>
    /// <param name="other">The object to compare with the current object.</param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool Equals([CanBeNull] EasyAEAdaptableParameters other)
    {
        if (other is null)
            return false;
        // This class declares no state of its own, so any two non-null instances compare equal.
        return true;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <returns>True if objects are equal; otherwise False.</returns>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        // Shortcut for identity; the type check and field comparison are skipped.
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match is required, so the cast below cannot throw.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EasyAEAdaptableParameters)obj);
    }

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    public override int GetHashCode()
    {
        // A constant hash keeps equal objects hashing equal, as Equals requires, since all
        // instances are equal. All instances fall into one hash bucket.
        return 0;
    }

    /// <summary>
    /// Resets this object to default values.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public void Reset()
    {
    }

    #endregion

    #region Cloning Implementation

    /// <summary>
    /// Creates a copy (clone) of this object.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region INotifyPropertyChanged Implementation

    /// <summary>Occurs when a property value changes.</summary>
    [System.ComponentModel.Description("Occurs when a property value changes.")]
    [field:NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Object Overrides

    /// <summary>
    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [System.Security.SecurityCritical]
    public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));
        // The base class writes all inherited state; this class adds no fields of its own.
        base.GetObjectData(info, context);
    }

    #endregion

    #region _EasyAEAdaptableParameters Explicit Interface Implementation

    string ComTypes._EasyAEAdaptableParameters.DisplayString
    {
        get
        {
            // COM clients that cannot call ToString directly get the same text through this
            // property.
            return ToString();
        }
    }

    string ComTypes._EasyAEAdaptableParameters.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Forwards to the _Parameters implementation so both COM interfaces share one
            // StandardName value.
            return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        }
        set
        {
            ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }
    }

    Type ComTypes._EasyAEAdaptableParameters.GetType()
    {
        return GetType();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Raises the PropertyChanged event.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] [CanBeNull] string propertyName = null)
    {
        // The null-conditional operator reads the delegate once, so a handler removed on another
        // thread between the check and the call cannot cause a NullReferenceException.
        // CallerMemberName fills propertyName with the calling member's name when no argument is
        // given.
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    [NotNull]
    private EasyAEAdaptableParameters DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
        var newObject = new EasyAEAdaptableParameters();

        // There are no fields of this class to copy onto the new instance.
        return newObject;
    }

    #endregion
}
}
