/*
 * Wraps an optional existing ISite and forwards component, container, design mode, name and
 * service lookups to it, giving null or false when there is no wrapped site. The one change is
 * that a request for ITypeDescriptorFilterService returns a new
 * ReadOnlyPropertiesTypeDescriptorFilterService. That service is built around the wrapped site's
 * filter service and the shared name map, so the configured properties are filtered to read-only
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{

internal class ReadOnlyPropertiesTypeDescriptorFilterSite : ISite
{
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<string, IEnumerable<string>> _propertyNamesWithReadOnlySubPropertyNames;

    public ReadOnlyPropertiesTypeDescriptorFilterSite(
        [CanBeNull] ISite originalSite,
        [ElementsCanBeNull] [NotNull] Dictionary<string, IEnumerable<string>> propertyNamesWithReadOnlySubPropertyNames
        )
    {
        OriginalSite = originalSite;
        _propertyNamesWithReadOnlySubPropertyNames = propertyNamesWithReadOnlySubPropertyNames;
    }

    [CanBeNull]
    public ISite OriginalSite { get; }

    #region Implementation of ISite

    [CanBeNull]
    public IComponent Component => OriginalSite?.Component;

    public IContainer Container => OriginalSite?.Container;

    public bool DesignMode => OriginalSite?.DesignMode ?? false;


    [CanBeNull]
    public string Name
    {
        get { return OriginalSite?.Name; }
        set
        {
            if (OriginalSite != null)
                OriginalSite.Name = value;
        }
    }

    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // A new filter service is built on every request. The same dictionary instance is passed
        // each time, so entries added to it later affect later filtering.
        if (serviceType == typeof(ITypeDescriptorFilterService))
        {
            return new ReadOnlyPropertiesTypeDescriptorFilterService(
                OriginalSite?.GetService(serviceType) as ITypeDescriptorFilterService,
                _propertyNamesWithReadOnlySubPropertyNames
                );
        }

        return OriginalSite?.GetService(serviceType);
    }

    #endregion Implementation of ISite
}

}
