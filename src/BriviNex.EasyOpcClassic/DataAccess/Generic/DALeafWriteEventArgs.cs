using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
#pragma warning disable 612 // BaseLib 4.0 legacy enabled


/// <summary>
///  Generic version of the event arguments object for leaf item write completion events.
/// </summary>
/// <typeparam name="T">The type of the value.</typeparam>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class DALeafWriteEventArgs<T> : DALeafWriteEventArgs
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public DALeafWriteEventArgs() :
        this(default(T), 0)
    { }

    /// <summary>
    /// Constructor that initializes all of the object's properties.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DALeafWriteEventArgs([NotNull] DAVtq<T> vtq, bool timestampPresent, bool qualityPresent,
        int errorCode) :
        base(vtq, timestampPresent, qualityPresent, errorCode)
    {
        // As in the read args, the base constructor sees vtq before this check.
        Contract.Requires<ArgumentNullException>(vtq != null);
    }

    /// <summary>
    /// Constructor that initializes standard properties from a value and an error code.
    /// </summary>
    public DALeafWriteEventArgs([CanBeNull] T value, int errorCode) :
        this(new DAVtq<T>(value), false, false, errorCode)
    { }

    /// <summary>
    ///  Value-Timestamp-Quality triple that was set as a "value" parameter of the "write" operation.
    /// </summary>
    [NotNull]
    public new DAVtq<T> TypedVtq
    {
        get { return (DAVtq<T>)Vtq; }
    }


    /// <remarks/>
    protected override void ValidateVtq(DAVtq vtq)
    {
        Contract.Requires<ArgumentNullException>(vtq != null);
        base.ValidateVtq(vtq);
        // Guarantees the cast in TypedVtq; a vtq carrying another value type is rejected with
        // ArgumentException.
        if (!(vtq is DAVtq<T>))
        {
            throw new ArgumentException(Resource1.DALeafWriteEventArgs_CheckVtq_IncompatibleType, nameof(vtq));
        }
    }
}

#pragma warning restore 612 // BaseLib 4.0 legacy disabled


} //namespace BriviNex.EasyOpc.DataAccess.Generic
