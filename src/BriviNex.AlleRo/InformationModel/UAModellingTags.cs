using System.Linq;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Predefined UA tags used for UA modelling to/from a flat storage such as OPC DA or A&amp;E.
    /// </summary>
    [ComVisible(false)]
    public static class UAModellingTags
    {
        /// <summary>
        /// The namespace-style prefix keeps these tags distinct from tags of other origins; editing
        /// it changes every tag value stored in the flat store.
        /// </summary>
        private const string CommonPrefix = "BriviNex.EasyOpc.UA.InformationModel.";

        /// <summary>
        /// Tag used to tag that a data item provided by OPC DA server is mandatory, such as
        /// the value of a mandatory variable.
        /// </summary>
        public const string MandatoryProperty = CommonPrefix + "MandatoryProperty";

        /// <summary>
        /// Tag used to tag that a data item provided by OPC DA server is a variable property.
        /// </summary>
        public const string VariableProperty = CommonPrefix + "VariableProperty";

        /// <summary>
        /// Tag used to tag that a data item provided by OPC DA server is a variable value.
        /// </summary>
        public const string VariableValue = CommonPrefix + "VariableValue";
    }
}
