using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Modelling
{
    /// <summary>
    ///   Tags used in OPC-UA modelling.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Modelling")]
    public static class UAModellingTags
    {
        /// <summary>
        ///   Tag for a mandatory property.
        /// </summary>
        public const string MandatoryProperty = CommonPrefix + "MandatoryProperty";

        /// <summary>
        ///   Tag for a variable property.
        /// </summary>
        public const string VariableProperty = CommonPrefix + "VariableProperty";

        /// <summary>
        ///   Tag for a variable value.
        /// </summary>
        public const string VariableValue = CommonPrefix + "VariableValue";

        /// <summary>
        /// Every tag shares this namespace-qualified prefix so that it cannot collide with tags
        /// from elsewhere, for example "BriviNex.EasyOpc.UA.Modelling.VariableValue".
        /// </summary>
        private const string CommonPrefix = "BriviNex.EasyOpc.UA.Modelling.";
    }
}
