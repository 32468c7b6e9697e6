using System;
using System.ComponentModel;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
/// <summary>
/// A typed description of an OPC item change event.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName("Easy OPC-DA Item Changed Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyDAItemChangedEventArgs<TValue> : EasyDAItemChangedEventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyDAItemChangedEventArgs()
    {
        // Intentional
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="eventArgs">
    /// Original <see cref="EasyDAItemChangedEventArgs"/> object.
    /// </param>
    /// <remarks>
    /// This constructor performs a shallow copy of passed event arguments.
    /// </remarks>
    public EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        // A null argument fails here, before the validity check can dereference it.
        Always.RequiresNotNull(eventArgs, "eventArgs");

        // Require validity
        Always.Requires(EasyDAItemChangedEventArgsUtilities.IsValid<TValue>(eventArgs));

        // Copy everything we need from the original object (shallow copy)
        Arguments = eventArgs.Arguments;
        // Diagnostics go into a new collection, so adding to this instance's list leaves the
        // source event untouched. Arguments and Exception are still shared by reference.
        Diagnostics = new ExceptionCollection(Always.PassThroughNonNull(eventArgs, "eventArgs").Diagnostics);
        Exception = eventArgs.Exception;
        DAVtq vtq = eventArgs.Vtq;
        // An already typed VTQ is shared without conversion; any other VTQ goes through FromDAVtq
        // to build a DAVtq<TValue>.
        if (vtq is DAVtq<TValue> typedVtq)
            TypedVtq = typedVtq; // This works if the caller guaranteed that the TValue is correct.
        else
            TypedVtq = DAVtq<TValue>.FromDAVtq(vtq);
    }

    /// <summary>
    /// Constructor for serialization.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    private EasyDAItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // Intentional
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>Deep clone of this object.</returns>
    public override object Clone()
    {
        // Goes through the copying constructor, which rechecks validity and makes a new
        // diagnostics list.
        return DeepClone();
    }

    /// <summary>
    /// Serialization method.
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">StreamingContext</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Only checks the argument; the typed VTQ is saved through the base data, since this class
        // has no fields of its own.
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Converts this typed object to an instance of <see cref="DAVtqResult{TValue}"/>.
    /// </summary>
    /// <param name="eventArgs">Equivalent event arguments.</param>
    /// <returns>
    /// Converted object, or null reference if <paramref name="eventArgs"/> is null.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static explicit operator DAVtqResult<TValue> ([CanBeNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
    {
        // A null argument gives null, matching the contract annotation.
        return ToDAVtqResult(eventArgs);
    }

    /// <summary>
    /// Converts this typed object to an instance of <see cref="DAVtqResult{TValue}"/>.
    /// </summary>
    /// <param name="eventArgs">Equivalent event arguments.</param>
    /// <returns>
    /// Converted object, or null reference if <paramref name="eventArgs"/> is null.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static DAVtqResult<TValue> ToDAVtqResult([CanBeNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
    {
        // Bail out
        if (eventArgs == null)
            return null;

        // There seems to be no better way to initialize the DAVtqResult<TValue> with matching generic type.
        if (eventArgs.Exception != null)
        {
            // DAVtqResult<TValue>(object state, Exception exception)
            return new DAVtqResult<TValue>(eventArgs.Arguments.State, eventArgs.Exception);
        }
        else
        {
            // DAVtqResult<TValue>(object state, DAVtq<TValue> vtq)
            return new DAVtqResult<TValue>(eventArgs.Arguments.State, eventArgs.TypedVtq);
        }
    }

    /// <summary>
    /// Converts a value of type <see cref="EasyDAItemChangedEventArgs"/> to this typed object.
    /// </summary>
    /// <param name="untypedEventArgs">
    /// The value to convert.
    /// </param>
    /// <returns>
    /// Converted value.
    /// </returns>
    [NotNull]
    internal static EasyDAItemChangedEventArgs<TValue> FromUntyped([NotNull] EasyDAItemChangedEventArgs untypedEventArgs)
    {
        // If incoming data was defective, return unchanged.
        DAVtq vtq = untypedEventArgs.Vtq;
        // A null VTQ passes straight through to the copying constructor, so an event that carries
        // only an exception is not turned into a cast error.
        if ((vtq != null) && !DAVtqUtilities.IsValid<TValue>(vtq))
        {
            // Not reached when the VTQ is null, so the value's type can only be read for a VTQ
            // that failed the type test.
            object value = vtq.Value;
            // The original VTQ and diagnostics are left off; only the arguments and a new cast
            // exception are kept, so TypedVtq stays null as the property contract says.
            return new EasyDAItemChangedEventArgs<TValue>()
            {
                Arguments = untypedEventArgs.Arguments,
                Exception = new InvalidCastException(string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-DA item changed event arguments cannot cast value of type \"{0}\" to type \"{1}\".",
                    value.GetType(), typeof(TValue)))
            };
        }

        // For a VTQ of the right type, the copying constructor reuses it; otherwise the
        // constructor converts it, and its own validity check throws if that is not possible.
        return new EasyDAItemChangedEventArgs<TValue>(untypedEventArgs);
    }

    /// <summary>
    /// Gets or sets the current (new) DAVtq&lt;TValue&gt; (a typed value, timestamp and quality) of the OPC item.
    /// <para>
    /// Null reference when <see cref="EasyDAItemChangedEventArgs.Exception"/> is not null.
    /// </para>
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Gets the current (new) DAVtq<TValue> (a typed value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
    [DisplayName("Typed VTQ")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public DAVtq<TValue> TypedVtq
    {
        // The cast throws if the stored VTQ is of another generic type; CheckVtq below is what
        // keeps that from happening.
        [Pure]
        get { return (DAVtq<TValue>)Vtq; }
        // The setter goes through the base Vtq property, so CheckVtq still checks the value.
        set { Vtq = value; }
    }

    /// <summary>
    /// Checks the passed VTQ.
    /// </summary>
    /// <param name="vtq">The VTQ.</param>
    /// <remarks>
    /// This method does nothing when the VTQ is OK. It throws an exception when the VTQ is not OK.
    /// </remarks>
    protected override void ValidateVtq(DAVtq vtq)
    {
        // The base checks run first, so their rules (for example, on null) apply before the type
        // test here.
        base.ValidateVtq(vtq);
        // Null passes (a failed notification carries no VTQ). Values of a matching type that are
        // not DAVtq<TValue> instances are rejected; callers must convert them first, as FromUntyped
        // and the copying constructor do.
        if (vtq != null && !(vtq is DAVtq<TValue>))
            throw new ArgumentException(Resource1.EasyDAItemChangedEventArgs_CheckVtq_IncompatibleType, "vtq");
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>Deep clone of this object.</returns>
    [NotNull]
    private EasyDAItemChangedEventArgs<TValue> DeepClone()
    {
        // Shares Arguments and Exception with this instance, so it is only as deep as the copying
        // constructor.
        return new EasyDAItemChangedEventArgs<TValue>(this);
    }
}

}
