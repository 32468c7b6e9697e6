using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAValueRanks</b> is a class with constants.
    /// </summary>
	/// <remarks>
	/// <para><b>UAValueRanks</b> class specifies an enumeration containing the valid types of ValueRank attribute.</para>
	/// </remarks>
	[ComVisible(false)]
	public static class UAValueRanks
	{
		/// <summary>
		/// The value can have any number of dimensions and the size of each dimension must be greater than zero.
		/// </summary>
		public const int OneOrMoreDimensions = 0;

		/// <summary>
		/// The value can be a scalar or a one dimensional array.
		/// </summary>
		public const int ScalarOrOneDimension = -3;

		/// <summary>
		/// The value can have any number of dimensions.
		/// </summary>
		public const int Any = -2;

		/// <summary>
		/// The value is a scalar.
		/// </summary>
		public const int Scalar = -1;

		/// <summary>
		/// The value is a one dimensional array.
		/// </summary>
		public const int OneDimension = 1;

		/// <summary>
		/// The value is a two dimensional array.
		/// </summary>
		public const int TwoDimensions = 2;
	}
}
