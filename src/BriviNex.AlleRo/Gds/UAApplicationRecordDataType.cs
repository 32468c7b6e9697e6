using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using ApiReflectionDataType = BriviNex.EasyOpc.UA.Gds.ComTypes._UAApplicationRecordDataType;

namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// Represents a record in the GDS (OPC UA Global Discovery Server).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ApiReflectionDataType))]
[ComVisible(true)]
[Description("Represents a record in the GDS (OPC UA Global Discovery Server).")]
[DisplayName("OPC-UA Application Record Data Type")]
[Guid("AB1CDCCB-61EF-4664-A46D-002CF9686DAE")]
[System.Drawing.ToolboxBitmap(typeof(UAApplicationRecordDataType), "application-detail.png")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#region Value control attribute
[ValueControl(
    "BriviNex.EasyOpc.UA.Forms.Implementation.UAApplicationRecordDataTypeControl, BriviNex.EasyOpcForms, Version=5.84.374.1," +
    " Culture=neutral, PublicKeyToken=6faddca41dacb409",
    CanChangeReadWrite = true
    )]
#endregion
public class UAApplicationRecordDataType : UAApplicationElement, ApiReflectionDataType
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class.
    /// </summary>
    public UAApplicationRecordDataType()
        : this(new UAApplicationElement())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, with the specified values.
    /// </summary>
    /// <param name="applicationElement">
    /// Client's own data to include in the application record. Other items are copied from this object.
    /// </param>
    public UAApplicationRecordDataType([NotNull] UAApplicationElement applicationElement)
        : this(UANodeId.Null, Always.PassThroughNonNull(applicationElement))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, with the specified values.
    /// </summary>
    /// <param name="applicationRecord"><see cref="UAApplicationRecordDataType"/> to clone.</param>
    public UAApplicationRecordDataType([NotNull] UAApplicationRecordDataType applicationRecord)
        : base(Always.PassThroughNonNull(applicationRecord))
    {
        // The base copies the application element fields; only the GDS-assigned identifier is
        // copied here.
        _applicationId = applicationRecord.ApplicationId;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, with the specified values.
    /// </summary>
    /// <param name="applicationElement">
    /// Client's own data to include in the application record. Other items are copied from this object.
    /// </param>
    /// <param name="applicationId">Identifies the recoord in the GDS server.</param>
    public UAApplicationRecordDataType
        ([NotNull] UANodeId applicationId, [NotNull] UAApplicationElement applicationElement)
        : base(Always.PassThroughNonNull(applicationElement))
    {
        // The base constructor runs first, so a null applicationElement is rejected before a null
        // applicationId is.
        Always.RequiresNotNull(applicationId);

        _applicationId = applicationId;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, with the specified values.
    /// </summary>
    /// <param name="applicationId">Identifies the recoord in the GDS server.</param>
    /// <param name="applicationType">Cleint's application type.</param>
    /// <param name="discoveryUriStrings">Client's discovery URL string(s).</param>
    /// <param name="applicationName">Client's application name.</param>
    /// <param name="productUriString">Client's product URI string.</param>
    /// <param name="applicationUriString">Client's application URI string.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public UAApplicationRecordDataType
    (
        [NotNull] UANodeId applicationId,
        UAApplicationTypes applicationType,
        [NotNull] IEnumerable<string> discoveryUriStrings,
        [NotNull] string applicationName,
        [NotNull] string productUriString,
        [NotNull] string applicationUriString
    )
        : this
              (
              Always.PassThroughNonNull(applicationId),
              applicationType,
              Always.PassThroughNonNull(discoveryUriStrings),
              Always.PassThroughNonNull(applicationName),
              Always.PassThroughNonNull(productUriString),
              Always.PassThroughNonNull(applicationUriString),
              Array.Empty<string>()
              )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, with the specified values.
    /// </summary>
    /// <param name="applicationId">Identifies the recoord in the GDS server.</param>
    /// <param name="applicationType">Cleint's application type.</param>
    /// <param name="discoveryUriStrings">Client's discovery URL string(s).</param>
    /// <param name="applicationName">Client's application name.</param>
    /// <param name="productUriString">Client's product URI string.</param>
    /// <param name="applicationUriString">Client's application URI string.</param>
    /// <param name="serverCapabilities">Server's capability identifier(s).</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public UAApplicationRecordDataType
    (
        [NotNull] UANodeId applicationId,
        UAApplicationTypes applicationType,
        [NotNull] IEnumerable<string> discoveryUriStrings,
        [NotNull] string applicationName,
        [NotNull] string productUriString,
        [NotNull] string applicationUriString,
        [NotNull] IEnumerable<string> serverCapabilities
    )
        : base
              (
              applicationType,
              Always.PassThroughNonNull(discoveryUriStrings),
              Always.PassThroughNonNull(applicationName),
              Always.PassThroughNonNull(productUriString),
              Always.PassThroughNonNull(applicationUriString),
              Always.PassThroughNonNull(serverCapabilities)
              )
    {
        // Checked after the base constructor has validated and stored the other arguments.
        Always.RequiresNotNull(applicationId);

        _applicationId = applicationId;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationRecordDataType"/> class, using
    /// the specified serialization information.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">
    /// The destination (see <see cref="StreamingContext"/>) for this serialization.
    /// </param>
    /// <seealso cref="GetObjectData"/>
    protected UAApplicationRecordDataType(
        [NotNull] SerializationInfo info,
        StreamingContext context
        )
        : base(Always.PassThroughNonNull(info), context)
    {
        // Reads the value under the same key GetObjectData writes; renaming either one breaks
        // round-tripping of existing data.
        _applicationId = info.GetObjectNotNull<UANodeId>("ApplicationId");
    }

    #endregion

    #region Equality operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    /// <returns>
    /// True if the operator condition holds. (Both are not null and equal.)
    /// </returns>
    public static bool operator ==([CanBeNull] UAApplicationRecordDataType? left, [CanBeNull] UAApplicationRecordDataType? right)
    {
        // Static Object.Equals returns true for two nulls and false for one null, then defers to
        // the virtual Equals below.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    /// <returns>
    /// True if the operator condition holds. (Not both are not null and equal.)
    /// </returns>
    public static bool operator !=([CanBeNull] UAApplicationRecordDataType? left, [CanBeNull] UAApplicationRecordDataType? right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the unique identifier assigned by the GDS to the record.
    /// </summary>
    [NotNull]
    [Category("Identification"), Description("The unique identifier assigned by the GDS to the record.")]
    [DisplayName("Application ID")]
    #region Tester attributes
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    #endregion
    public UANodeId ApplicationId
    {
        // Never null: every constructor and the setter reject null. An unassigned record holds
        // UANodeId.Null instead.
        get => _applicationId;
        set
        {
            Always.RequiresNotNull(value);

            _applicationId = value;
        }
    }

    #endregion

    #region Public and internal methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Requires an exact type match, so a derived record never equals a base record holding the
        // same values, which keeps equality symmetric.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UAApplicationRecordDataType)obj);
    }

    /// <summary>
    /// Determines whether the specified application record is equal to the current one.
    /// </summary>
    public bool Equals([CanBeNull] UAApplicationRecordDataType? other)
    {
        if (other is null)
            return false;

        // The identifier is compared after the base fields, so two records describing the same
        // application still differ when the GDS assigned them different IDs.
        return
            base.Equals(other) &&
                ApplicationId == other.ApplicationId
            ;
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms
    /// and data structures like a hash table.
    /// </summary>
    public override int GetHashCode()
    {
        // Multiplying by 397 and then XOR-ing spreads the base hash; unchecked lets the product
        // wrap around instead of throwing on overflow.
        unchecked
        {
            return
                base.GetHashCode() * 397 ^
                    ApplicationId.GetHashCode()
                ;
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // A Null identifier is shown as the word "Null", for example "Null. " followed by the base
        // text.
        return (ApplicationId.IsNull ? "Null" : ApplicationId.ToString()) + ". " + base.ToString();
    }

    /// <summary>
    /// Creates a new application record that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new application record that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Launching <b>GetObjectData</b> causes the values of the current instance to be serialized.
    /// This allows the caller to easily persist the object beyond the lifetime
    /// of the running instance.
    /// When the object is passed back into the constructor when <b>BinaryFormatter</b> or
    /// <b>SoapFormatter</b> serialization is used, all of this internal information is again
    /// available,
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> instance, that will receive
    /// the serialized values of this instance.
    /// </param>
    /// <param name="context">
    /// A <see cref="StreamingContext"/> instance, that describes the context of the serialization,
    /// notably the target of the serialization.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);
        // Written after the base values; the key name must match the one read by the serialization
        // constructor.
        info.AddValue("ApplicationId", ApplicationId);
    }
    #endregion

    #region _UAApplicationRecordDataType Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ApiReflectionDataType.DisplayString => ToString();

    Type ApiReflectionDataType.GetType()
    {
        return GetType();
    }

    #region Write properties
    /// <summary>
    /// Gives COM clients a setter for ApplicationName through the interface, forwarding to the base
    /// property.
    /// </summary>
    string ApiReflectionDataType.ApplicationName
    {
        get => base.ApplicationName;
        set => base.ApplicationName = value;
    }
    #endregion
    #endregion

    #region Private methods

    [NotNull]
    internal UAApplicationRecordDataType Sanitize()
    {
        // Works on a copy, so the record the caller holds is never changed.
        var cloneExcemptReadOnlyList = DeepClone();

        // Remove extra "NA" if required
        if (cloneExcemptReadOnlyList.ServerCapabilities.Any(s => s != "NA"))
        {
            // When any real capability is present, every "NA" placeholder is removed. For example
            // {"NA", "DA"} becomes {"DA"}.
            cloneExcemptReadOnlyList.ServerCapabilities.RemoveAll("NA");
        }
        // Add "NA" if empty
        if (cloneExcemptReadOnlyList.ServerCapabilities.Count == 0)
        {
            // Ensures the list is never empty: an empty list becomes {"NA"}, and a list holding
            // only "NA" entries is left unchanged.
            cloneExcemptReadOnlyList.ServerCapabilities.Add("NA");
        }
        return cloneExcemptReadOnlyList;
    }

    /// <summary>
    /// Returns a deep copy of the present application record object.
    /// </summary>
    [NotNull]
    private UAApplicationRecordDataType DeepClone()
    {
        return new UAApplicationRecordDataType(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Matched by name by component-model property grids as the Reset action for ApplicationId.
    /// </summary>
    private void ResetApplicationId()
    {
        ApplicationId = UANodeId.Null;
    }

    /// <summary>
    /// Matched by name by the designer; the identifier is persisted only when it differs from
    /// UANodeId.Null.
    /// </summary>
    private bool ShouldSerializeApplicationId()
    {
        return ApplicationId != UANodeId.Null;
    }

    #endregion

    #region Private fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UANodeId _applicationId;
    #endregion
}
