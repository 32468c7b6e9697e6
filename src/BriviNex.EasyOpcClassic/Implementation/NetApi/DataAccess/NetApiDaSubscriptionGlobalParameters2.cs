/*
 * Holds an immutable snapshot of three subscription settings (update rate, locale, percent
 * deadband), taken from a DAGroupParameters or copied from another instance, and
 * SetToGroupParameters2 writes them back onto a DAGroupParameters. Equality and the hash code
 * cover exactly these three values, so two snapshots built from the same group settings compare
 * equal.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess;


namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
/// <summary>
/// Helper class encapsulating a parameter set of <see cref="DAGroupParameters"/>.
/// </summary>
internal class NetApiDaSubscriptionGlobalParameters2
{
    // ------
    // Data
    // ------

    // -------------
    // Constructors
    // -------------

    public NetApiDaSubscriptionGlobalParameters2([NotNull] DAGroupParameters groupParameters)
        : this(Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).RequestedUpdateRate,
            Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).Locale,
            Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).PercentDeadband)
    {
    }

    /// <summary>
    /// Each argument expression dereferences the source separately, so the null check is repeated
    /// per argument rather than done once.
    /// </summary>
    public NetApiDaSubscriptionGlobalParameters2([NotNull] NetApiDaSubscriptionGlobalParameters2 subscriptionGlobalParameters)
        : this(
            Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).UpdateRate,
            Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Locale,
            Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Deadband)
    {
    }

    public NetApiDaSubscriptionGlobalParameters2(int updateRate, long locale, float deadband)
    {
        UpdateRate = updateRate;
        Locale = locale;
        Deadband = deadband;
    }

    // -------------
    // Properties
    // -------------

    public float Deadband { get; }

    public long Locale { get; }

    public int UpdateRate { get; }

    // ---------
    // Methods
    // ---------

    public void SetToGroupParameters2([NotNull] DAGroupParameters groupParameters)
    {
        groupParameters.PercentDeadband = Deadband;
        groupParameters.RequestedUpdateRate = UpdateRate;
        groupParameters.Locale = Locale;
    }

    // ----------
    // Equality
    // ----------

    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Comparing exact runtime types means an instance of a derived type never equals a base
        // instance, even when all three values match.
        return obj.GetType() == GetType() && Equals((NetApiDaSubscriptionGlobalParameters2) obj);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Unchecked lets the multiply-and-xor wrap around on overflow instead of throwing when the
        // build checks arithmetic.
        unchecked
        {
            int result = Deadband.GetHashCode();
            result = (result * 397) ^ Locale.GetHashCode();
            result = (result * 397) ^ UpdateRate.GetHashCode();
            return result;
        }
    }

    protected bool Equals([NotNull] NetApiDaSubscriptionGlobalParameters2 other)
    {
        // Deadband uses float ==, so a NaN deadband is unequal to another NaN here; Equals(object)
        // still returns true for the same instance through its ReferenceEquals check.
        return UpdateRate == other.UpdateRate && Locale == other.Locale && Deadband == other.Deadband;
    }
}

} // namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
