using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains definitions of well-known value ranks.
    /// </summary>
    /// <remarks>
    /// OPC UA defines the valueRank Attribute which indicates whether the Value Attribute of the Variable is an array and how many dimensions the array has.
    /// Clients can read the valueRank and the arrayDimensions to find out more about the structure of the Value if present.
    /// It may be used to set up the client GUI such that data is presented in the correct form (if the Client actually uploads the Value of the Variable).
    /// </remarks>
    [ComVisible(false)]
    public static class UAValueRanks
    {
        /// <summary>
        /// The Value is a scalar or a OneDimension array.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3.</remarks>
        public const int ScalarOrOneDimension = -3;

        /// <summary>
        /// The Value can be a scalar, a OneDimension or a multi-dimensional array.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3.</remarks>
        public const int Any = -2;

        /// <summary>
        /// The Value is always a scalar.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3.</remarks>
        public const int Scalar = -1;

        /// <summary>
        /// The value is an array with at least one dimension.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3.</remarks>
        public const int OneOrMoreDimensions = 0;

        /// <summary>
        /// The value is an array with exactly one dimension.
        /// A one dimensional array with one element is different from a scalar.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3. In OPC UA Products, this value is originally called OneDimension.</remarks>
        public const int OneDimension = 1;

        /// <summary>
        /// The value is a 2 dimensional array.
        /// </summary>
        /// <remarks>Defined in OPC UA Part 3.</remarks>
        public const int TwoDimensions = 2;
    }
}
