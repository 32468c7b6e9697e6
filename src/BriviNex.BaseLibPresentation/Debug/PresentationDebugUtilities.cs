using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Presentation.Debug
{
    /// <summary>
    /// Debugging utilities.
    /// </summary>
    internal static class PresentationDebugUtilities
    {
        /// <summary>
        /// Returns names of services available by the service provider.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider to interrogate.
        /// </param>
        /// <returns>
        /// Names of services available by the service provider.
        /// </returns>
        [CanBeNull]
        [ItemNotNull]
        public static string[] GetServices([CanBeNull] IServiceProvider serviceProvider)
        {
            // Only these seven service types are probed. Anything else the provider offers is not
            // reported.
            Type[] types =
            {
                typeof(IReferenceService),
                typeof(System.Xaml.IXamlNameResolver),
                typeof(System.Xaml.IXamlNameProvider),
                typeof(System.Xaml.IRootObjectProvider),
                typeof(System.Xaml.IDestinationTypeProvider),
                typeof(System.Windows.Markup.IProvideValueTarget),
                typeof(System.Xaml.IXamlSchemaContextProvider),
            };
            List<string> services = new List<string>();

            // A null provider gives null, not an empty array. A provider offering none of the
            // types gives an empty array.
            if (serviceProvider == null)
                return null;

            foreach (Type type in types)
            {
                object service = serviceProvider.GetService(type);
                if (service != null)
                {
                    // Short type names only, such as "IReferenceService", in the order of the
                    // array above.
                    services.Add(type.Name);
                }
            }

            return services.ToArray();
        }

    }
}
