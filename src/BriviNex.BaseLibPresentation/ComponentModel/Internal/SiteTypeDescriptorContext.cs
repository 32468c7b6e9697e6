/*
 * Adapts an optional ISite to ITypeDescriptorContext so type converters can run with a context
 * built from a site. Container, instance and services are forwarded to the site, and each one
 * yields null when no site was given. There is never a property descriptor, and change
 * notifications are accepted without any action.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region SiteTypeDescriptorContext

    /// <summary>
    /// Implements dummy type descriptor context, based on <see cref="ISite"/>.
    /// </summary>

    internal class SiteTypeDescriptorContext : ITypeDescriptorContext, IServiceProvider
    {

    #region Private Fields

        [CanBeNull]
        readonly ISite _site;

    #endregion

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public SiteTypeDescriptorContext([CanBeNull] ISite site)
        {
            // A null site is allowed; every member below then returns its empty answer.
            _site = site;
        }

    #endregion

    #region Public Properties

        [CanBeNull]
        public IContainer Container
        {
            get { return _site?.Container; }
        }

        [CanBeNull]
        public object Instance
        {
            get { return _site?.Component; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            // Always null, because this context is not tied to any property.
            get { return null; }
        }

    #endregion

    #region Public Methods

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // serviceType must not be null, even when there is no site.
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            return _site?.GetService(serviceType);
        }

        public void OnComponentChanged() { }

        /// <summary>
        /// Returning true lets the caller go ahead with the change; nothing here can veto it.
        /// </summary>
        public bool OnComponentChanging()
        {
            return true;
        }

    #endregion

    }

#endregion

}
