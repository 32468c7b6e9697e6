/*
 * Holds the XAML services that a markup consumer needs: target object and property, name resolver,
 * name provider and root object provider, plus a validity flag and a target element reference. A
 * context can be built empty, copied from another IPresentationContext, or filled from an
 * IServiceProvider, such as the one a markup extension receives. Every member has a public setter,
 * so a context can also be changed after it is built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;
using System.Xaml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region PresentationContext Class

    /// <summary>
    /// Contains valuable XAML objects and valid flag.
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class PresentationContext : IPresentationContext
    {

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public PresentationContext()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public PresentationContext([NotNull] IPresentationContext presentationContext)
            : this()
        {
            // A null source is rejected before anything is copied.
            ContractUtils.RequiresNotNull(presentationContext, nameof(presentationContext));

            // All seven members are copied one by one, so IsValid is taken from the source as it
            // is and is not recomputed from the copied services.
            IsValid = presentationContext.IsValid;
            TargetObject = presentationContext.TargetObject;
            TargetProperty = presentationContext.TargetProperty;
            NameResolver = presentationContext.NameResolver;
            NameProvider = presentationContext.NameProvider;
            RootObjectProvider = presentationContext.RootObjectProvider;
            TargetElement = presentationContext.TargetElement;
        }

        /// <summary>
        /// Constructor.
        /// </summary>

        public PresentationContext([CanBeNull] IServiceProvider serviceProvider)
            : this()
        {
            // Get IProvideValueTarget interface
            IProvideValueTarget targetProvider = (serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget);
            // Both stay null when no service provider is passed or when it offers no
            // IProvideValueTarget.
            TargetObject = targetProvider?.TargetObject;
            TargetProperty = targetProvider?.TargetProperty;

            // Get IXamlNameResolver interface
            NameResolver = serviceProvider?.GetService(typeof(IXamlNameResolver)) as IXamlNameResolver;

            // Get IXamlNameProvider interface
            NameProvider = serviceProvider?.GetService(typeof(IXamlNameProvider)) as IXamlNameProvider;

            // Get IRootObjectProvider interface
            RootObjectProvider = serviceProvider?.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider;

            // The context is valid when it has a way to resolve names: a name resolver, a root
            // object provider, or both. For example, a provider that supplies only
            // IProvideValueTarget gives IsValid false.
            IsValid = (NameResolver != null) || (RootObjectProvider != null);
        }

    #endregion

    #region IPresentationContext Members

        public bool IsValid { get; set; }

        public object TargetObject { get; set; }

        public object TargetProperty { get; set; }

        public IXamlNameResolver NameResolver { get; set; }

        public IXamlNameProvider NameProvider { get; set; }

        public IRootObjectProvider RootObjectProvider { get; set; }

        /// <summary>
        /// The service-provider constructor never sets this, so it stays null there; only the copy
        /// constructor or the setter assigns it.
        /// </summary>
        public NamedReference TargetElement { get; set; }

        #endregion
    }

#endregion

}
