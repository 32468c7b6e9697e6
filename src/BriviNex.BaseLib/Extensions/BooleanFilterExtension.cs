using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Provides methods extending the <see cref="BooleanFilter"/> enumeration.
/// </summary>
[ComVisible(false)]
public static class BooleanFilterExtension
{

    /// <summary>
    /// Determines whether the specified value passes this filter.
    /// </summary>
    /// <param name="booleanFilter">
    /// The current boolean filter.
    /// </param>
    /// <param name="value">
    /// Boolean value to check.
    /// </param>
    public static bool Pass( this BooleanFilter booleanFilter, bool value )
    {
        // Always and Never ignore the value; any value outside the four named members throws
        // instead of passing or failing silently.
        switch ( booleanFilter )
        {
            case BooleanFilter.Always:
                return true;
            case BooleanFilter.Never:
                return false;
            case BooleanFilter.WhenFalse:
                return !value;
            case BooleanFilter.WhenTrue:
                return value;
            default:
                throw new InvalidEnumArgumentException( nameof( booleanFilter ), (int) booleanFilter,
                    typeof( BooleanFilter ) );
        }
    }
}

}
