using System.ComponentModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for the encoding name (a <see cref="UAQualifiedName"/>) that the server should use when returning
    /// the Value attribute of a variable; offers the standard encoding names, and accepts any other qualified name.
    /// </summary>
    internal class UAEncodingNameConverter : UAQualifiedNameConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
            new StandardValuesCollection(new[] { new UAQualifiedName(), UABrowseNames.DefaultBinary, UABrowseNames.DefaultXml });
    }
}
