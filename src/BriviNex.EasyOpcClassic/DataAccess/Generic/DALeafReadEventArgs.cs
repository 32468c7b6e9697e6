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
///  Generic version of the event arguments object for leaf item read completion events.
/// </summary>
/// <typeparam name="T">The type of the value.</typeparam>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class DALeafReadEventArgs<T> : DALeafReadEventArgs
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public DALeafReadEventArgs() :
        this(new DAVtq<T>(), 0)
    { }

    /// <summary>
    /// Constructor that initializes all of the object's properties.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DALeafReadEventArgs([NotNull] DAVtq<T> vtq, int errorCode) :
        base(vtq, errorCode)
    {
        // The base constructor runs first, so a null vtq reaches base(vtq, errorCode) before this
        // check runs.
        Contract.Requires<ArgumentNullException>(vtq != null);
    }

    /// <summary>
    ///  Value-Timestamp-Quality triple returned by the read operation.
    /// </summary>
    [NotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public new DAVtq<T> TypedVtq
    {
        // ValidateVtq keeps Vtq a DAVtq<T> whenever it has been set through the checks, so this cast
        // holds.
        get { return (DAVtq<T>)Vtq; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null);
            // The base Vtq setter is expected to call ValidateVtq, which rejects values that are not
            // DAVtq<T>.
            Vtq = value;
        }
    }

    /// <remarks/>
    protected override void ValidateVtq(DAVtq vtq)
    {
        Contract.Requires<ArgumentNullException>(vtq != null);
        base.ValidateVtq(vtq);
        // Exact generic type required; a DAVtq of another T fails even if its value would convert.
        if (!(vtq is DAVtq<T>))
        {
            throw new ArgumentException(Resource1.DALeafReadEventArgs_CheckVtq_IncompatibleType, nameof(vtq));
        }
    }
}

#pragma warning restore 612 // BaseLib 4.0 legacy disabled


} //namespace BriviNex.EasyOpc.DataAccess.Generic
