using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions.Hosting;

/// <summary>
/// Element metadata.
/// </summary>
/// <remarks>
/// <para>
/// Provides additional information about an item of some component. This is suitable for publishing
/// the information through the <see cref="IObtainFrameworkElements.Get"/> interface.
/// </para>
/// </remarks>
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[Designable(false)]
[DisplayName("Element Metadata")]
public class ElementMetadata : Info
{
    #region Standard Part

    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <tt><see cref="ElementMetadata" /></tt> class.
    /// </summary>
    public ElementMetadata()
    {
    }

    #endregion

    #region Copy Constructor

    /// <summary>
    /// Performs a
    /// <see href="http://en.wikipedia.org/wiki/Double_dispatch"><i>double dispatch</i></see>
    /// construction of a new instance of the <tt>ElementMetadata</tt> class.
    /// </summary>
    /// <param name="elementMetadata">
    /// An instance of the <tt><see cref="ElementMetadata"/></tt> class to be used as a source of information.
    /// </param>
    public ElementMetadata([NotNull] ElementMetadata elementMetadata)
    {
        Always.RequiresNotNull(elementMetadata, nameof(elementMetadata));

        // Every field read by Equals and GetHashCode is copied here, so a clone compares equal to
        // its source. A field added later must be copied here too. Strings are immutable, so
        // copying the references is enough.
        Browsable = elementMetadata.Browsable;
        _description = elementMetadata.Description;
        _displayName = elementMetadata.DisplayName;
    }

    #endregion

    #region De-serialization Constructor

    /// <summary>
    /// Initializes a new instance of the <tt><see cref="ElementMetadata" /></tt> class using deserialized data.
    /// </summary>
    /// <param name="info">
    /// A <tt>SerializationInfo</tt> object containing the information required to serialize the new
    /// <tt><see cref="ElementMetadata" /></tt> instance.
    /// </param>
    /// <param name="context">
    /// A <tt>StreamingContext</tt> object containing the source and destination of the serialized stream
    /// associated with the new <tt><see cref="ElementMetadata" /></tt> instance.
    /// </param>
    /// <remarks>
    /// First, the <tt>GetObjectData</tt> method is called on the object to be serialized, storing all necessary
    /// data in the <tt>info</tt> parameter. Second, the object is serialized using a formatter,
    /// passed the <tt>info</tt> parameter. Finally, a constructor with these same parameter types
    /// is called to deserialize the object.
    /// </remarks>
    protected ElementMetadata([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Each key must match a name written by GetObjectData; renaming a property changes its
        // key, so data saved earlier cannot be read back.
        Browsable = info.GetBoolean(nameof(Browsable));

        // Null is refused here, so a loaded instance keeps the same non-null rule that the
        // Description and DisplayName setters enforce.
        _description = info.GetStringNotNull (nameof(Description));
        _displayName = info.GetStringNotNull (nameof(DisplayName));
    }

    #endregion

    #region Equality Operators

    /// <summary>
    /// Implements the <tt>==</tt> operator for the <tt>ElementMetadata</tt> class.
    /// </summary>
    /// <param name="left">
    /// Left argument of the operator.
    /// </param>
    /// <param name="right">
    /// Right argument of the operator.
    /// </param>
    /// <returns>
    /// True, if the operator evaluates as true; False otherwise.
    /// </returns>
    public static bool operator ==(ElementMetadata? left, ElementMetadata? right)
    {
        // The static Equals returns true when both sides are null and false when only one is.
        // Otherwise it calls the virtual Equals override, so the operators follow value equality.
        return Equals(left, right);
    }

    /// <summary>
    /// Implements the <tt>!=</tt> operator for the <see cref="ElementMetadata" /> class.
    /// </summary>
    /// <param name="left">
    /// Left argument of the operator.
    /// </param>
    /// <param name="right">
    /// Right argument of the operator.
    /// </param>
    /// <returns>
    /// True, if the operator evaluates as true; False otherwise.
    /// </returns>
    public static bool operator !=(ElementMetadata? left, ElementMetadata? right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Description.
    /// </summary>
    [DisplayName("Description")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string Description
    {
        get => _description;
        // Assigning null throws ArgumentNullException, so the field is never null after
        // construction.
        set => _description = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Display name.
    /// </summary>
    [DisplayName("Display Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string DisplayName
    {
        get => _displayName;
        // The same non-null rule applies here as for Description. An empty string is still
        // accepted.
        set => _displayName = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Browsable.
    /// </summary>
    [DisplayName("Browsable")]
    [PropertyBehavior(true)]
    public bool Browsable { get; set; } = true;

    #endregion

    #region Overridden object Methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object, by comparing
    /// the property values.
    /// </summary>
    /// <param name="obj">The object to compare with the current object. </param>
    /// <returns>
    /// <tt>true</tt> if the specified object is equal to the current object; otherwise, <tt>false</tt>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Exact runtime types must match, so a derived instance is never equal to a plain
        // ElementMetadata, even with the same values. This keeps equality symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        // The cast cannot fail, because the types were checked just above. Null and same-reference
        // cases return early, so the typed overload only ever receives a distinct non-null
        // instance.
        return Equals((ElementMetadata) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <tt>ElementMetadata</tt>.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // The hash starts from the base hash, so two instances are equal only when the base
            // part and all three fields match, in step with Equals. Multiplying by 397 before each
            // XOR makes the result depend on field order. Overflow wraps inside unchecked instead
            // of throwing.
            result = (result * 397) ^ _description.GetHashCode();
            result = (result * 397) ^ _displayName.GetHashCode();
            // Any field added to Equals must also be mixed in here, or equal instances could hash
            // differently.
            result = (result * 397) ^ Browsable.GetHashCode();
            return result;
        }
    }

    #endregion

    #region Overridden Info Methods

    /// <summary>
    /// Provides the specialized cloning operation.
    /// </summary>
    /// <returns>
    /// A new instance of @cref[Info] class.
    /// </returns>
    public override object Clone()
    {
        // Clone builds a new instance through the copy constructor, so every field copied there is
        // carried over.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <tt>SerializationInfo</tt> object with the data necessary to serialize the
    /// target object.
    /// </summary>
    /// <param name="info">
    /// The object to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination for this serialization, this parameter can have any value.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first under its own keys. Field keys must not clash with the base
        // keys, or AddValue would reject the duplicate.
        base.GetObjectData(info, context);

        info.AddValue(nameof(Browsable), Browsable);
        // The three keys written here are the same names the deserialization constructor reads
        // back.
        info.AddValue(nameof(Description), Description);
        info.AddValue(nameof(DisplayName), DisplayName);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Determines whether the specified <tt>ElementMetadata</tt> is equal to the current <tt>ElementMetadata</tt>,
    /// by comparing the property values.
    /// </summary>
    /// <param name="other">
    /// The <tt><see cref="ElementMetadata" /></tt> to compare with the current <tt>ElementMetadata</tt>.
    /// </param>
    /// <returns>
    /// <tt>true</tt> if the specified <tt>ElementMetadata</tt> is equal to the current <tt>ElementMetadata</tt>;
    /// otherwise, <tt>false</tt>.
    /// </returns>
    protected bool Equals([NotNull] ElementMetadata other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Base state is compared first, so base fields count toward equality as well. String
        // comparison here is ordinal by value.
        return base.Equals(other) &&
               _description == other._description &&
               _displayName == other._displayName &&
               Browsable == other.Browsable;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A deep copy of the object.
    /// </summary>
    /// <returns>
    /// A new copy of the <tt>ElementMetadata</tt> instance.
    /// </returns>
    [NotNull]
    private ElementMetadata DeepClone()
    {
        return new ElementMetadata(this);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Nothing calls this method directly. It is marked as used so it is kept for the
    /// code-contracts invariant checks.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable NotResolvedInText
        System.Diagnostics.Contracts.Contract.Invariant(_description != null, "Description != null");
        System.Diagnostics.Contracts.Contract.Invariant(_displayName != null, "DisplayName != null");
        // ReSharper restore NotResolvedInText
    }

    #endregion

    /// <summary>
    /// The backing fields are hidden in the debugger, and the matching properties show their
    /// values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _description = "";

    /// <summary>
    /// This field starts empty, so a default instance already meets the non-null invariant before
    /// any setter runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _displayName = "";

    #endregion
}
