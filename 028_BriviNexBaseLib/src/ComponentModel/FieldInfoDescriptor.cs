using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
/// <summary>
///  Provides a (read-only) way to access <see cref="FieldInfo"/>s as <see cref="PropertyDescriptor"/>s.
/// </summary>
/// <remarks>
/// <para>Instances of this class are descriptors of constant (const) .NET fields, which cannot be modified. In
/// extreme cases (the underlying field is static with an initializer or not), giving the avaialbility to "modify"
/// them and getting a runtime exception would be undesirable.</para>
/// </remarks>
internal class FieldInfoDescriptor : PropertyDescriptor
{
    [NotNull]
    private readonly FieldInfo _fieldInfo;
    /// <summary>
    /// When true, the field is reported and treated as read-only even if it is writable.
    /// </summary>
    private readonly bool _asReadOnly;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fieldInfo">A <strong>FieldInfo</strong> for which property descriptor is created.</param>
    /// <param name="addedAttributes">A set of attributes to add.</param>
    /// <param name="setReadOnly">
    /// If set to <strong>true</strong>, then the field will be reported as read-only even though it is not a constant underneath; if it is a constant, then it will always be read-only.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public FieldInfoDescriptor([NotNull] FieldInfo fieldInfo, [CanBeNull] Attribute[] addedAttributes, bool setReadOnly)
        : base(fieldInfo.Name,
               AttributeUtilities.AddAttributes((Attribute[])fieldInfo.GetCustomAttributes(typeof(Attribute), true), addedAttributes))
    {
        // Runs after the base constructor call, which merges the field's own inherited attributes
        // with addedAttributes and has already read fieldInfo.Name.
        ContractUtils.RequiresNotNull(fieldInfo, "fieldInfo");
        _fieldInfo = fieldInfo;
        _asReadOnly = setReadOnly;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <strong>true</strong> if the specified object is equal to the current object; otherwise, <strong>false</strong>.
    /// </returns>
    public override bool Equals(object obj)
    {
        var fieldInfoDescriptor = obj as FieldInfoDescriptor;
        // Equality depends only on the underlying FieldInfo. Two descriptors for one field are
        // equal even if their read-only flag or added attributes differ.
        return fieldInfoDescriptor != null && fieldInfoDescriptor._fieldInfo.Equals(_fieldInfo);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <strong>Object</strong>.
    /// </returns>
    public override int GetHashCode()
    {
        // Hashes the same FieldInfo that Equals compares, so equal descriptors hash alike.
        return _fieldInfo.GetHashCode();
    }

    /// <summary>
    /// Always returns <strong>false</strong>. This is because property can never be reseted.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override bool CanResetValue(object component)
    {
        // The value can never be reset, so ResetValue is a no-op.
        return false;
    }

    /// <summary>
    /// Gets the value of a field provided by this descriptor instance.
    /// </summary>
    /// <param name="component">The component with the property for which to retrieve the value.</param>
    /// <returns>
    /// The value of a property for a given component.
    /// </returns>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override object GetValue(object component)
    {
        // Static fields ignore the component and pass a null target. Instance fields need a
        // component of ComponentType.
        return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
    }

    /// <summary>
    /// Always does nothing. This is because property can never be reseted.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override void ResetValue(object component)
    {
        // Do nothing
    }

    /// <summary>
    /// Sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be set.</param>
    /// <param name="value">The new value.</param>
    [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override void SetValue(object component, [CanBeNull] object value)
    {
        // A read-only descriptor silently ignores the set. It neither throws nor raises
        // ValueChanged.
        if (_asReadOnly)
            return;

        // IsReadOnly already reports const fields as read-only, so callers that honor it never
        // reach this line for a constant.
        _fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
        // Raised only after the write, so handlers see the new value.
        OnValueChanged(component, EventArgs.Empty);
    }

    /// <summary>
    /// Returns always false. This is because dependency properties can never persist their values.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override bool ShouldSerializeValue(object component)
    {
        // Always false, so designers never persist this value.
        return false;
    }

    /// <summary>
    /// Gets the type of the component this <strong>PropertyDescriptor</strong> is bound to.
    /// </summary>
    /// <value>
    /// A <strong>Type</strong> that represents the type of component this <strong>PropertyDescriptor</strong> is bound to.
    /// </value>
    [CanBeNull]
    public override Type ComponentType
    {
        // Can be null for a field declared at module level rather than on a type.
        get { return _fieldInfo.DeclaringType; }
    }

    /// <summary>
    /// When overridden in a derived class, this property gets a value indicating whether this property is read-only.
    /// </summary>
    /// <value>true if the property is read-only; otherwise, false.</value>
    public override bool IsReadOnly
    {
        // A const field is always read-only, whatever setReadOnly was given.
        get { return _fieldInfo.GetIsConstant() || _asReadOnly; }
    }

    /// <summary>
    /// Gets the type of the property.
    /// </summary>
    /// <value>A <strong>Type</strong> that represents the type of the property.</value>
    [NotNull]
    public override Type PropertyType
    {
        get
        {
            // Never returns null.
            ContractUtils.EnsuresNotNullResult<Type>();
            var result = default(Type);
            return result;
        }
    }

    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The wrapped FieldInfo must never be null.
        System.Diagnostics.Contracts.Contract.Invariant(_fieldInfo != null);
    }
}
}
