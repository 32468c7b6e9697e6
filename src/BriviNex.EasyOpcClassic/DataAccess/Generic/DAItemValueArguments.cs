/*
 * Wraps the untyped DAItemValueArguments base so that the argument value is exposed and checked as
 * TValue. Constructors null-check descriptors, names and the copy source through
 * Always.PassThroughNonNull before handing them to the base, and TypedValue reads and writes the
 * base Value, casting on read. The ValidateValue override adds a type check, so a non-null value
 * of another type is refused with an ArgumentException. Cloning and serialization are left to the
 * base through the copy and serialization constructors. ResetTypedValue and
 * ShouldSerializeTypedValue follow the Reset/ShouldSerialize naming pattern that component-model
 * designers find by reflection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
// Represents the combination of an OPC server, OPC element, and a typed data value, as an argument to an operation. 
[Serializable]
[DisplayName("OPC-DA Item Value Arguments")]
[Description("Holds an OPC server and item descriptor, and a typed data value, as arguments to some operation.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DAItemValueArguments<TValue> : DAItemValueArguments
{
    /// <summary>
    /// Parameterless constructor leaves all state at the base class defaults.
    /// </summary>
    public DAItemValueArguments()
    {
    }

    /// <summary>
    /// The descriptors are null-checked inside the base-constructor argument list, so a null fails
    /// before the base constructor runs; value and state may be null.
    /// </summary>
    public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull]TValue value, [CanBeNull] object state)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), value, state)
    {
    }

    public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull]TValue value)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), value)
    {
    }

    public DAItemValueArguments([NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, [CanBeNull]TValue value, [CanBeNull] object state)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(machineName, nameof(machineName)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(serverClass, nameof(serverClass)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(itemId, nameof(itemId)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(dataType, nameof(dataType)), value, state)
    {
        // This check runs only after the base constructor has already received dataType, so an
        // invalid type surfaces here as a throw and the object is never returned to the caller.
        BriviNex.BaseLib.Diagnostics.Always.Requires(DAUtilities.IsValidDataType(dataType), nameof(dataType));
    }

    /// <summary>
    /// Unlike the six-argument overload, no data type or state is taken, so no data type validation
    /// happens here.
    /// </summary>
    public DAItemValueArguments([NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [CanBeNull]TValue value)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(machineName, nameof(machineName)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(serverClass, nameof(serverClass)), BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(itemId, nameof(itemId)), value)
    {
    }

    /// <summary>
    /// Copy constructor; the base does all copying, and DeepClone relies on it.
    /// </summary>
    public DAItemValueArguments([NotNull] DAItemValueArguments<TValue> args)
        : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(args, nameof(args)))
    {
    }

    /// <summary>
    /// This class keeps no fields of its own, so the base restores the whole state, matching
    /// GetObjectData, which adds nothing.
    /// </summary>
    private DAItemValueArguments([NotNull] SerializationInfo info, StreamingContext context) : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    // This is a simple wrapper over the base property.
    [CanBeNull]
    [PropertyBehavior(true)]
    [Description("Gets or sets the data value that is an argument to the operation.")]
    [DisplayName("Typed Value")]
    public TValue TypedValue
    {
        get
        {
            // A null Value yields default(TValue), e.g. 0 for TValue int, instead of unboxing
            // null, which would throw.
            if (this.Value != null)
                return (TValue)this.Value;
            return default;
        }
        set
        {
            // Stores into the untyped base property; a value-type TValue is boxed here.
            this.Value = value;
        }
    }

    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
    }

    protected override void ValidateValue(object value)
    {
        base.ValidateValue(value);

        // Null passes for any TValue; with TValue int, a boxed 5 passes but the string "5" throws.
        if (value != null && !(value is TValue))
        {
            // Exception message that says that the type of the value is incompatible with what this instance represents. 
            throw new ArgumentException(Resource1.DAItemValueArguments_CheckValue_IncompatibleType, nameof(value)).SetErrorId("BriviNex.{FB2EE007}");
        }
    }

    [NotNull]
    private DAItemValueArguments<TValue> DeepClone()
    {
        return new DAItemValueArguments<TValue>(this);
    }

    /// <summary>
    /// Reset half of the designer pair: restores default(TValue) through the setter.
    /// </summary>
    private void ResetTypedValue()
    {
        this.TypedValue = default;
    }

    /// <summary>
    /// The value is not serialized when it equals the default, so with TValue int a value of 0
    /// counts as unset.
    /// </summary>
    private bool ShouldSerializeTypedValue()
    {
        // Determine by value
        return !Equals(this.TypedValue, default(TValue));
    }
}
}
