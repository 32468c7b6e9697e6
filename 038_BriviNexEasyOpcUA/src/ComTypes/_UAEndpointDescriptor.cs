using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// ComVisible interface for UAEndpointDescriptor.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("B2DBC81E-4D4F-4F62-B813-A8A2AF4AB5EE")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable", Justification = "A COM object created from a non-default class (imho).")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "The EndpointDescriptor base class does not have an public accessible default constructor.")]
    [SuppressMessage("BriviNex.Documentation", "CX4101:UnnecessaryInterfaceMember", Justification = "Defining members is not necessary for the ComVisible interface.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "Declaration of ICloneable members is required to hide them.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1447:PropertyGetAndSetComVisible", Justification = "Write-only properties needed for the COM scripting.")]
    public interface _UAEndpointDescriptor
    {
        #pragma warning disable 419  // Ambiguous reference in cref attribute

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString",
            Justification = "Hiding the base method by declaration, as opposed by hiding with 'new'.")]
        string ToString();

        #pragma warning restore 419

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "UAEndpointDescriptor.GetType",
            Justification = "Hiding the base method by declaration, as opposed by hiding with 'new'.")]
        Type GetType();

        /// <summary>
        /// Exposed as read-write so scripting clients can both read and set the address. When set
        /// through COM, a null value is stored as an empty string rather than passed on, because
        /// the class property rejects null.
        /// </summary>
        string UrlString { get; set; }

        /// <summary>
        /// Gets the textual representation of the endpoint descriptor.
        /// </summary>
        /// <value>
        /// The textual representation of the endpoint descriptor.
        /// </value>
        string DisplayString { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
