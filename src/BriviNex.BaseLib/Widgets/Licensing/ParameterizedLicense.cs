using JetBrains.Annotations;

namespace BriviNex.BaseLib.Widgets.Licensing
{
    /// <summary>
    /// Allows easily handling licenses whose capabilities are dynamic - their actual values are passed&#0160;in
    /// via license strings.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ParameterizedLicense : System.ComponentModel.License
    {
        /// <summary>
        /// When implemented in derived class, returns a value of the numeric capability denoted by the field
        /// name given in a license information dictionary, but no more than&#0160;1,000,000.
        /// </summary>
        /// <value>
        /// A value of the numeric field, but no more than&#0160;1,000,000.
        /// </value>
        public abstract uint GetMaximumUInt32Value([NotNull] string fieldName);

        /// <summary>
        /// When implemented in derived class, returns a value indicating whether the option denoted
        /// by the option name given&#0160;in a license information dictionary is allowed by the license
        /// represented by the instance.
        /// </summary>
        /// <value>
        /// <b>true</b> if an option (based on the name given) is allowed by the license;
        /// <b>false</b> otherwise.
        /// </value>
        public abstract bool IsOptionAllowed([NotNull] string optionName);
    }
}
