using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// A composition component which combines multiple <see cref="IConfigurationService"/> implementations
    /// into one and channels the calls to component that implement that interface.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ConfigurationServiceCompositor : InterfaceCompositorBase<IConfigurationService>, IConfigurationService
    {
        /// <summary>
        /// This collection is exposed as Configuration. The invariant keeps it non-null, so the
        /// getter never returns null.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ConfigurationCollection<object> _interfaceConfigurations = new ConfigurationCollection<object>();

        /// <summary>
        /// An object that combines the behavior and data, expressed based on this <see cref="IConfigurationService"/> implementation. <br/>
        /// If the object is modified, the <see cref="ConfigurationChanged"/> event should be called.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public object Configuration { get { return _interfaceConfigurations; } set { ContractUtils.RequiresNotNull(value, "value"); } }

        /// <summary>
        /// Handlers are excluded from serialization, so subscribers are not carried along when the
        /// compositor is serialized.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Returns a value indicating whether running the service needs the application to be restarted,
        /// for the changes in the configuration to take effect.
        /// </summary>
        public bool RestartNeeded
        {
            // This is true if any combined service needs a restart. With no services it is false.
            get { return this.Any(service => service.RestartNeeded); }
        }

        /// <summary>
        /// These flags exist so that change notifications can be held back and raised later.
        /// </summary>
        private bool _configurationHasChanged;

        private bool _suspendConfigurationChangedEvents;

        /// <summary>
        /// Calls the AfterRemove(T) method on the base class, then calls the OnConfigurationChanged method.
        /// </summary>
        protected override void AfterRemove(IConfigurationService service)
        {
            // The base removal runs first, so handlers see the collection with the service already
            // gone.
            base.AfterRemove(service);

            OnConfigurationChanged();
        }

        /// <summary>
        /// Calls the event handlers registered for the ConfigurationChanged event.
        /// </summary>
        protected virtual void OnConfigurationChanged()
        {
            // The null-conditional call skips raising the event when nobody is subscribed.
            ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_interfaceConfigurations != null);
        }

        /// <summary>
        /// Both arguments must be non-null. This handler receives change events from the combined
        /// services.
        /// </summary>
        private void ServiceOnConfigurationChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }
}
