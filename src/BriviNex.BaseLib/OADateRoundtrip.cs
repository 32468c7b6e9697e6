using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A class that provides a roundtrip conversions between <see cref="DateTime"/> and <see cref="double"/>
    /// representation of OADate.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class provides a solution to a problem popular in the COM world, where sometimes DateTime values
    /// "come back different". The reason for the problem is that only dates between January 1, year 100 and
    /// December 31, year 9999 can be properly represented as OADate. For dates outside this range, a much
    /// lossy SpecialDateIndicator packing algorithm is used which inevitably results in time resolution
    /// becoming much coarser.
    /// </para>
    /// <para>
    /// There is no public documentation for SpecialDateIndicator, so it is not possible to know exactly what
    /// values can be expected over the full range. COM interop only guarantees time resolution of 3 minutes.
    /// Because of this, dates with a different time may well be returned from some methods.
    /// To avoid this problem, invent your own way for marshaling DateTime values via COM interfaces.
    /// </para>
    /// <para>
    /// We do not know how to do such roundtrip actively. To make the roundtrip possible, this class remembers
    /// all DateTime-double conversions, so that this roundtrip can be done on a best effort basis.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
    public class OADateRoundtrip
    {
        // See https://docs.microsoft.com/en-US/office/client-developer/outlook/mapi/date for more information.
        private const double OADateMinAsDouble = -657435; // DateTime stuff
        private const double OADateMaxAsDouble = 2958466.0; // DateTime stuff (otherwise would be 3000000.0)


        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds one shared instance even when first accessed
        /// from several threads.
        /// </summary>
        [NotNull]
        private static readonly Lazy<OADateRoundtrip> LazyInstance = new Lazy<OADateRoundtrip>(() => new OADateRoundtrip());

        /// <summary>
        /// A dictionary storing already known DateTime-double conversions.
        /// </summary>
        [NotNull]
        private readonly Dictionary<double, DateTime> _dateTimeDictionary = new Dictionary<double, DateTime>();


        [NotNull]
        public static OADateRoundtrip Instance
        {
            get
            {
                var instance = LazyInstance.Value;
                // The assumption lets the static contract checker accept the Ensures below.
                System.Diagnostics.Contracts.Contract.Assume(instance != null);
                var result = instance;
                System.Diagnostics.Contracts.Contract.Ensures(result != null);
                return result;
            }
        }



        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static DateTime Give(DateTime netDateTime)
        {
            // Recording the original value here lets Take restore it later from the same double.
            double oaDate = Instance.FromDateTime(netDateTime);
            System.Diagnostics.Contracts.Contract.Assume(oaDate < OADateMaxAsDouble);
            DateTime result;
            // Zero is read as "no date" and gives DateTime.MinValue instead of FromOADate(0).
            // ToOADate returns 0 for DateTime.MinValue, so MinValue survives the roundtrip.
            if ((oaDate != 0.0d)) // ReSharper disable once CompareOfFloatsByEqualityOperator (oaDate == 0.0d)
            {
                // The result is the value as COM will see it: ToOADate keeps at most millisecond
                // resolution, so sub-millisecond ticks and the Kind are lost here.
                result = DateTime.FromOADate(oaDate);
            }
            else
            {
                result = DateTime.MinValue;
            }
            return result;
        }


        public static DateTime Take(DateTime comDateTime)
        {
            // The dictionary lookup gives back the originally recorded value, ticks and Kind
            // included, when the double was produced by FromDateTime.
            return Instance.ToDateTime(comDateTime.ToOADate());
        }


        public static DateTime Take(DateTime comDateTime, System.DateTimeKind kind)
        {
            // SpecifyKind replaces whatever Kind the lookup returned.
            return DateTime.SpecifyKind(Take(comDateTime), kind);
        }


        public double FromDateTime(DateTime dateTime)
        {
            double result;

            var oaDate = dateTime.ToOADate();
            // The double is the key, so two values with the same OADate share one entry and the
            // later one wins.
            lock (_dateTimeDictionary)
            {
                _dateTimeDictionary[oaDate] = dateTime;
            }
            result = oaDate;

            return result;
        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "oa")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public DateTime ToDateTime(double oaDate)
        {
            // Only zero or a value strictly between the two bounds is accepted; anything else is
            // an ArgumentException.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(
                oaDate == 0.0d || // ReSharper disable once CompareOfFloatsByEqualityOperator (oaDate == 0.0d)
                (oaDate < OADateMaxAsDouble && oaDate > OADateMinAsDouble));

            DateTime result;

            // The lookup comes first, so a recorded value wins even for zero or for doubles
            // FromOADate would convert exactly.
            bool found;
            DateTime takenFromDictionary;
            lock (_dateTimeDictionary)
            {
                found = _dateTimeDictionary.TryGetValue(oaDate, out takenFromDictionary);
            }
            if (found)
            {
                result = takenFromDictionary;
            }
            else if ((oaDate != 0.0d)) // ReSharper disable once CompareOfFloatsByEqualityOperator (oaDate == 0.0d)
            {
                result = DateTime.FromOADate(oaDate);
            }
            else
            {
                result = DateTime.MinValue;
            }

            return result;
        }


        [System.Diagnostics.Contracts.ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(LazyInstance != null);
            System.Diagnostics.Contracts.Contract.Invariant(_dateTimeDictionary != null);
        }
    }
}
