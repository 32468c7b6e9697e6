/*
 * Formats UAAttributeDataResult objects by configuring an OperationResultFormatter with a default
 * format, four standard formats and two custom specifiers. Each standard format is a
 * semicolon-separated list of success and failure patterns.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.Formatting
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.OperationModel.Formatting;    

    internal class UAAttributeDataResultFormatter : OperationResultFormatter
    {
        public UAAttributeDataResultFormatter()
        {
            // "G" is defined a few lines below, so the default names an existing format.
            this.DefaultFormat = "G";
            this.DefineStandardFormat("F", "Success C (0xC(X8)): Mb (Dc diagnostics)\\; A;*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; A;*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; A", true);
            this.DefineStandardFormat("f", "Success C: Mb (Dc diagnostics)\\; A(g);*** Failure: C: Mb (Dc diagnostics)\\; A(g);*** Failure: C: Mb (Dc diagnostics)\\; A(g)", true);
            this.DefineStandardFormat("G", "Success\\; A;Success (Dc diagnostics)\\; A;Success C (0xC(X8))\\; A;*** Failure: Mb;*** Failure C (0xC(X8)): Mb", true);
            this.DefineStandardFormat("g", "Success\\; A(g);Success C\\; A(g);*** Failure: Mb;*** Failure C: Mb", true);
            // A() casts the argument to UAAttributeDataResult and formats its AttributeData with
            // the given parameter. For example, "A(g)" passes "g". A different argument type makes
            // the cast throw InvalidCastException.
            this.DefineCustomSpecifier("A()", (arg, parameter, formatProvider) => BriviNex.BaseLib.Utilities.StringUtilities.FormatObject(formatProvider, parameter, ((UAAttributeDataResult)arg).AttributeData));
            // Z() passes its parameter straight to StatusInfo.ToString.
            this.DefineCustomSpecifier("Z()", (arg, parameter, formatProvider) => ((UAAttributeDataResult)arg).StatusInfo.ToString(parameter));
        }
    }
}
