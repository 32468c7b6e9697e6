using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="EndpointDescriptor"/> class.
/// </summary>
[ComVisible(false)]
public static class EndpointDescriptorExtension
{
    /// <summary>
    /// Creates a <see cref="EndpointAddress">System.ServiceModel.EndpointAddress</see> from this object.
    /// </summary>
    /// <param name="objectDescriptor">
    /// An <see cref="EndpointDescriptor"/> object.
    /// </param>
    /// <returns>
    /// A <see cref="EndpointAddress">System.ServiceModel.EndpointAddress</see> object that has the same semantics as this object.
    /// </returns>
    [NotNull]
    public static EndpointAddress ToEndpointAddress([NotNull] this EndpointDescriptor objectDescriptor)
    {
        Always.RequiresNotNull(objectDescriptor, nameof(objectDescriptor));

        // The EndpointAddress constructor parses the URL and throws when it is not a valid
        // absolute URI.
        return new EndpointAddress(objectDescriptor.UrlString);
    }
}
