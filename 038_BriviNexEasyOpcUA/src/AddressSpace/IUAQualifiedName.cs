using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// A qualified name.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUAQualifiedNameContract))]
    public interface IUAQualifiedName
    {
        /// <summary>
        /// Expanded text (also contains the namespace URI).
        /// </summary>
        [NotNull]
        string ExpandedText
        {
            // Pure getter. Never null; includes the namespace URI as well as the name.
            [Pure]
            get;
        }

        /// <summary>
        /// Determines whether the qualified name is null.
        /// </summary>
        bool IsNull
        {
            // True when the qualified name carries no value.
            [Pure]
            get;
        }

        /// <summary>
        /// Name part of the qualified name.
        /// </summary>
        [NotNull]
        string Name
        {
            // Never null, even when IsNull is true.
            [Pure]
            get;
        }

        /// <summary>
        /// Namespace URI string part of the qualified name.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string NamespaceUriString
        {
            // Never null, even when IsNull is true.
            [Pure]
            get;
        }
    }
}
