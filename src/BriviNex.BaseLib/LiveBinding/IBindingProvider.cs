using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Interface implemented by objects handling binding operations.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IBindingProvider
    {
        /// <summary>
        /// Determines whether the binding provider is online, i.e. capable of communicating with the targets.
        /// </summary>
        [Description("Determines whether the binding provider is online, i.e. capable of communicating with the targets.")]
        bool Online { get; set; }

        /// <summary>
        /// Establishes the connection with providing the data. The binding is made online.
        /// </summary>
        /// <param name="binding">
        /// Binding to bind.
        /// </param>
        /// <seealso cref="IBindingProvider.IsBound" />
        /// <seealso cref="IBindingProvider.Unbind" />
        [Throws(typeof(BindingException))]
        void Bind([NotNull] IAbstractBinding binding);

        /// <summary>
        /// Creates a binding.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        IAbstractBinding CreateBinding([NotNull] Type bindingType);

        /// <summary>
        /// Enumerates types of bindings this binding provider supports.
        /// </summary>
        [NotNull]
        IEnumerable<Type> GetBindingTypes();

        /// <summary>
        /// Determines whether the specified binding is bound.
        /// </summary>
        /// <param name="binding">
        /// Binding to test for being bound.
        /// </param>
        /// <returns>
        /// true if the specified binding is bound, false if not.
        /// </returns>
        /// <seealso cref="IBindingProvider.Bind" />
        /// <seealso cref="IBindingProvider.Unbind" />
        bool IsBound([NotNull] IAbstractBinding binding);

        /// <summary>
        /// Breaks the connection with providing the data. The binding is made offline.
        /// </summary>
        /// <param name="binding">
        /// Binding to unbind.
        /// </param>
        /// <seealso cref="IBindingProvider.Bind" />
        /// <seealso cref="IBindingProvider.IsBound" />
        void Unbind([NotNull] IAbstractBinding binding);
    }
}
