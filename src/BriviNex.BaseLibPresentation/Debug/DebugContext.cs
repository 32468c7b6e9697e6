using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Markup;
using System.Xaml;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Presentation.Debug
{
    /// <summary>
    /// Represents parsing/serialization context (combination of <see cref="IServiceProvider"/>
    /// and <see cref="ITypeDescriptorContext"/> interface).
    /// </summary>
    internal class DebugContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider context to interrogate.
        /// </param>
        public DebugContext([CanBeNull] IServiceProvider serviceProvider)
        {
            // Snapshot taken at construction, so assemblies loaded into the domain afterwards do
            // not appear in Assemblies. It is taken before the null check, so it is filled even
            // when no provider is given.
            Assemblies = AppDomain.CurrentDomain.GetAssemblies();
            ContextAll = serviceProvider;
            // The runtime type of the provider, which shows the parser's concrete context class.
            // It is null when no provider is given.
            ContextType = serviceProvider?.GetType();
            // With no provider, every service property below stays null and every Has... property
            // is false.
            if (serviceProvider == null)
                return;



            // Each service is requested separately, because a provider may return a different
            // object for each service rather than itself. This value may therefore differ from
            // Context, which is the object passed in. The 'as' cast turns a service of an
            // unexpected type into null instead of throwing, so a missing service and a mismatched
            // one look the same.
            ITypeDescriptorContext
                = serviceProvider.GetService(typeof(ITypeDescriptorContext)) as ITypeDescriptorContext;
            IValueSerializerContext
                = serviceProvider.GetService(typeof(IValueSerializerContext)) as IValueSerializerContext;
            IXamlTypeResolver
                = serviceProvider.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
            IUriContext
                = serviceProvider.GetService(typeof(IUriContext)) as IUriContext;
            IAmbientProvider
                = serviceProvider.GetService(typeof(IAmbientProvider)) as IAmbientProvider;
            IXamlSchemaContextProvider
                = serviceProvider.GetService(typeof(IXamlSchemaContextProvider)) as IXamlSchemaContextProvider;
            IRootObjectProvider
                = serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider;
            IXamlNamespaceResolver
                = serviceProvider.GetService(typeof(IXamlNamespaceResolver)) as IXamlNamespaceResolver;
            // TargetObject and TargetProperty read through this service, so both are null whenever
            // it is absent.
            IProvideValueTarget
                = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            IXamlNameResolver
                = serviceProvider.GetService(typeof(IXamlNameResolver)) as IXamlNameResolver;
            IDestinationTypeProvider
                = serviceProvider.GetService(typeof(IDestinationTypeProvider)) as IDestinationTypeProvider;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context">
        /// The type descriptor context to interrogate.
        /// </param>
        public DebugContext([CanBeNull] ITypeDescriptorContext context)
            : this(context as IServiceProvider)
        {
            // The chained constructor has already probed the services through the IServiceProvider
            // base interface. These two assignments store the same reference and type again.
            ContextAll = context;
            ContextType = context?.GetType();
            // Context is set only by this overload. For an instance built from a plain
            // IServiceProvider, Context stays null and HasContext and IsServiceProvider stay
            // false, even when that object also implements ITypeDescriptorContext. A null literal
            // argument binds to this overload, because ITypeDescriptorContext derives from
            // IServiceProvider and is the more specific parameter.
            Context = context;
        }


        /// <summary>
        /// Gets the raw context passed to the constructor.
        /// </summary>
        [CanBeNull]
        public object ContextAll { get; }


        /// <summary>
        /// Gets the context, if it represents the service provider; otherwise null.
        /// </summary>
        [CanBeNull]
        public ITypeDescriptorContext Context { get; }


        /// <summary>
        /// Determines whether this instance has a non-null context.
        /// </summary>
        /// <value>
        /// True if this instance has a non-null context; otherwise, false.
        /// </value>
        public bool HasContext => Context != null;


        /// <summary>
        /// Gets context type.
        /// </summary>
        [CanBeNull]
        public Type ContextType { get; }


        /// <summary>
        /// Determines whether the context represents the service provider.
        /// </summary>
        /// <value>
        /// True if the context represents the service provider; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool IsServiceProvider => Context != null;


        /// <summary>
        /// Gets the context as <see cref="ITypeDescriptorContext"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public ITypeDescriptorContext ITypeDescriptorContext { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="ITypeDescriptorContext"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasITypeDescriptorContext => ITypeDescriptorContext != null;


        /// <summary>
        /// Gets the context as <see cref="IValueSerializerContext"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IValueSerializerContext IValueSerializerContext { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IValueSerializerContext"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIValueSerializerContext => IValueSerializerContext != null;


        /// <summary>
        /// Gets the context as <see cref="IXamlTypeResolver"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IXamlTypeResolver IXamlTypeResolver { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IXamlTypeResolver"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIXamlTypeResolver => IXamlTypeResolver != null;


        /// <summary>
        /// Gets the context as <see cref="IUriContext"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IUriContext IUriContext { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IUriContext"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIUriContext => IUriContext != null;


        /// <summary>
        /// Gets the context as <see cref="IAmbientProvider"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IAmbientProvider IAmbientProvider { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IAmbientProvider"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIAmbientProvider => IAmbientProvider != null;


        /// <summary>
        /// Gets the context as <see cref="IXamlSchemaContextProvider"/>, if it represents this service; otherwise
        /// null.
        /// </summary>
        [CanBeNull]
        public IXamlSchemaContextProvider IXamlSchemaContextProvider { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IXamlSchemaContextProvider"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIXamlSchemaContextProvider => IXamlSchemaContextProvider != null;


        /// <summary>
        /// Gets the context as <see cref="IRootObjectProvider"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IRootObjectProvider IRootObjectProvider { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IRootObjectProvider"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIRootObjectProvider => IRootObjectProvider != null;


        /// <summary>
        /// Gets the context as <see cref="IXamlNamespaceResolver"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IXamlNamespaceResolver IXamlNamespaceResolver { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IXamlNamespaceResolver"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIXamlNamespaceResolver => IXamlNamespaceResolver != null;


        /// <summary>
        /// Gets the context as <see cref="IProvideValueTarget"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IProvideValueTarget IProvideValueTarget { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IProvideValueTarget"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIProvideValueTarget => IProvideValueTarget != null;


        /// <summary>
        /// Gets the context as <see cref="IXamlNameResolver"/>, if it represents this service; otherwise null.
        /// </summary>
        [CanBeNull]
        public IXamlNameResolver IXamlNameResolver { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IXamlNameResolver"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIXamlNameResolver => IXamlNameResolver != null;


        /// <summary>
        /// Gets the context as <see cref="IDestinationTypeProvider"/>, if it represents this service; otherwise
        /// null.
        /// </summary>
        [CanBeNull]
        public IDestinationTypeProvider IDestinationTypeProvider { get; }


        /// <summary>
        /// Determines whether the context represents the <see cref="IDestinationTypeProvider"/> service.
        /// </summary>
        /// <value>
        /// True if the context represents the service; otherwise, false.
        /// </value>
        /// <remarks>
        /// Is sometimes false, when, nevertheless, the context can be interrogated.
        /// </remarks>
        public bool HasIDestinationTypeProvider => IDestinationTypeProvider != null;


        /// <summary>
        /// The current application domain's assemblies.
        /// </summary>
        [CanBeNull]
        [ItemCanBeNull]
        public Assembly[] Assemblies { get; }


        /// <summary>
        /// Gets the target object, if it is present, otherwise null.
        /// </summary>
        [CanBeNull]
        public object TargetObject => IProvideValueTarget?.TargetObject;


        /// <summary>
        /// Gets the target property, if it is present, otherwise null.
        /// </summary>
        [CanBeNull]
        public object TargetProperty => IProvideValueTarget?.TargetProperty;
    }
}
