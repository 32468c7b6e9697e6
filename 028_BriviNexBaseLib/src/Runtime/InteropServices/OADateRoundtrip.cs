using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Runtime.InteropServices
{

/// <summary>
/// Singleton instance of the class whose methods marshal <see cref="DateTime"/> objects into OLE automation dates,
/// and vice versa. During the marshaling, owing to the imprecision of <see cref="Double"/> floating point numbers,
/// even equal <see cref="DateTime"/> objects end with slightly different values on the output.
/// Therefore, <see cref="OADateRoundtrip"/> keeps track of the <see cref="DateTime"/> objects that got marshaled
/// through it, owning them. After that, if the <see cref="Double"/> value marshaled back into a <see cref="DateTime"/>
/// appears to be close enough to the one for which it was created, the original
/// <see cref="DateTime"/> object (with full precision) is returned instead.
/// </summary>
[ComVisible(false)]
[SuppressMessage("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class OADateRoundtrip
{
// Constants

    private const double OADateMinAsDouble = -657435;
    /// <summary>
    /// These bounds mark the OLE date range DateTime.FromOADate accepts; ToDateTime requires values
    /// strictly between them.
    /// </summary>
    private const double OADateMaxAsDouble = 2958466;

// Private variables

    // This is where OADate-to-DateTime association is kept.
    [NotNull]
    private readonly Dictionary<double, DateTime> _dateTimeDictionary = new Dictionary<double, DateTime>();

    // A lock (lovely technical term) for serialized access to the _dateTimeDictionary.
    [NotNull]
    private readonly Object _serialize = new Object();

// Public properties

    /// <summary>
    /// Gets the singleton instance of the class whose methods marshal <see cref="DateTime"/> objects into OLE automation dates,
    /// and vice versa.
    /// </summary>
    [NotNull]
    public static OADateRoundtrip Instance
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<OADateRoundtrip>();

            // Lazy gives thread-safe creation by default, so every caller shares one instance.
            return LazyInstance.Value;
        }
    }

// "Static methods"

    // This "short-cut" method takes the COM DateTime, converts it to an OADate and gets the DateTime back,
    // with Unspecified DateTimeKind.
    public static DateTime Take(DateTime comDateTime)
    {
        // Round-tripping through the OA date drops any precision a double cannot hold, unless that
        // exact value was stored earlier by FromDateTime.
        return Instance.ToDateTime(comDateTime.ToOADate());
    }

    // This "short-cut" takes the COM DateTime, converts it to an OADate and gets the DateTime back,
    // with the desired DateTimeKind.
    public static DateTime Take(DateTime comDateTime, DateTimeKind kind)
    {
        // The kind is lost on the round trip and is put back here.
        return DateTime.SpecifyKind(Take(comDateTime), kind);
    }


// Class invariant

    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // LazyInstance is a static readonly field with an initializer, so it is set before any
        // static member is used.
        Contract.Invariant(LazyInstance != null);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_dateTimeDictionary != null);
        Contract.Invariant(_serialize != null);
    }

// "Public" methods

    /// <summary>
    /// Converts the <see cref="DateTime"/> object into an OLE structure (stored in a 64-bit floating-point number).
    /// </summary>
    /// <param name="dateTime">A <see cref="DateTime"/> object containing the date/time to marshal to OLE.</param>
    /// <returns>A 64-bit floating-point number that represents the same <see cref="DateTime"/> object as OLE structure.</returns>
    public double FromDateTime
    (
        DateTime dateTime
    )
    {
        // Different DateTimes whose ticks round to the same double share one key, and the last one
        // stored wins.
        double oaDate = dateTime.ToOADate();
        lock (_serialize)
        {
            // The dictionary only grows; every distinct date marshaled out stays cached for the
            // life of the process.
            _dateTimeDictionary[oaDate] = dateTime;
        }
        return oaDate;
    }

    /// <summary>
    /// Converts an OLE structure, represented as a 64-bit floating point number, to a <see cref="DateTime"/> object.
    /// </summary>
    /// <param name="oaDate">The 64-bit floating point number to convert.</param>
    /// <returns>A <see cref="DateTime"/> object that represents the OLE structure owing to <paramref name="oaDate"/>.</returns>
    /// <exception cref="ArgumentException">
    /// The specified <see cref="Double"/> value cannot be represented as the number of ticks.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="oaDate"/> is less than <see cref="DateTime.MinValue"/> or greater than <see cref="DateTime.MaxValue"/>.
    /// </exception>
    [ContractVerification(false)]  // The contract system does not grasp the inequalities to false below
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "oa")]
    public DateTime ToDateTime
    (
        double oaDate
    )
    {
        // Zero is listed on its own and is also inside the open range.
        Contract.Requires<ArgumentException>(
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            (oaDate == 0.0d) ||
            (oaDate < OADateMaxAsDouble && oaDate > OADateMinAsDouble)
        );

        DateTime dateTime;
        lock (_serialize)
        {
            // A hit returns the exact original DateTime, full ticks and kind, instead of the
            // rounded conversion.
            if (_dateTimeDictionary.TryGetValue(oaDate, out dateTime))
                return dateTime;
        }

        // Called outside the lock, since it reads no shared state.
        dateTime = DateTime.FromOADate(oaDate);
        return dateTime;
    }

    /// <summary>
    /// Declared after the instance fields; being static, it is still set up before Instance is
    /// first used.
    /// </summary>
    [NotNull]
    private static readonly Lazy<OADateRoundtrip> LazyInstance = new Lazy<OADateRoundtrip>(() =>
        // Needs to be a lambda
        // ReSharper disable once ArrangeObjectCreationWhenTypeNotEvident
        new OADateRoundtrip()
    );

}

}
