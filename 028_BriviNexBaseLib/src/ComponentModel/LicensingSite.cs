using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.ComponentModel
{

/// <summary>
/// Provides a site for a component.
/// </summary>
/// <remarks>
/// This implementation provides a way for a component to query
/// a licensing context for design-time and run-time situation.
/// </remarks>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class LicensingSite : ILicensingContextHolder, ISite
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="component">A component of this site.</param>
    /// <param name="context">A custom licensing context, provided by the caller.</param>
    public LicensingSite([NotNull] IComponent component, [NotNull] LicensingContext context)
    {
        // Both the component and the licensing context are required.
        ContractUtils.RequiresNotNull(component, "component");
        ContractUtils.RequiresNotNull(context, "context");
    }

    /// <summary>
    /// Class <see cref="LicensingContext"/>.
    /// </summary>
    LicensingContext ILicensingContextHolder.Context
    {
        // An explicit interface implementation, so the context is reachable only through
        // ILicensingContextHolder, for example via GetService.
        get;
        set;
    }

    /// <summary>
    /// When implemented by a class, gets the component associated with the <see cref="ISite"/>.
    /// </summary>
    /// <returns>
    /// The <see cref="IComponent"/> for this site.
    /// </returns>
    [CanBeNull]
    public IComponent Component { get; }

    /// <summary>
    /// When implemented by a class, gets the <see cref="IContainer"/> associated with the <see cref="ISite"/>.
    /// </summary>
    /// <returns>
    /// The <see cref="IContainer"/> for this site.
    /// </returns>
    public IContainer Container
    {
        // Always null, because the site belongs to no container.
        get { return null; }
    }

    /// <summary>
    /// When implemented by a class, determines whether the component is in design mode.
    /// </summary>
    /// <returns>
    /// Returns <strong>false</strong> always.
    /// </returns>
    public bool DesignMode
    {
        // Fixed at false whatever licensing context was supplied.
        get { return false; }
    }

    /// <summary>
    /// When implemented by a class, gets or sets the name of the component associated with the <see cref="ISite "/>.
    /// </summary>
    /// <returns>
    /// The name of the component. The default is <strong>null</strong>.
    /// </returns>
    [CanBeNull]
    public string Name { get; set; }

    /// <summary>
    /// When implemented by a class, gets the <see cref="IServiceProvider"/> associated with the <see cref="ISite"/>.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>
    /// This instance if <paramref name="serviceType"/> is equal to the <strong>ILicensingContextHolder</strong> type; otherwise, <strong>null</strong>.
    /// </returns>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // Compares the exact type. A request for any other type, even a related interface, gets
        // null. The site itself is returned because it exposes Context through
        // ILicensingContextHolder.
        NoContract.RequiresNotNull(serviceType, "serviceType");
        // We return the context for ILicensingContextHolder query.
        if (serviceType == typeof (ILicensingContextHolder))
            return this;

        // In this implementation, we do not provide any other services.
        return null;
    }
}
}
