using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;



namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// A technology licensing decorator to <see cref="IEasyDAClient" /> components.
    /// </summary>
    [Designable(false)]
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class TechnologyLicensingEasyDAClient : CompositeEasyDAClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseClient">
        /// The base client. Cannot be equal to null.
        /// </param>
        /// <param name="instance">
        /// The instance. Cannot be equal to null.
        /// </param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TechnologyLicensingEasyDAClient([NotNull] IEasyDAClient baseClient, [NotNull] IEasyDAClient instance)
        {
            // baseClient is checked but not stored. Only the instance is kept by this decorator.
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
            ContractUtils.RequiresNotNull(instance, "instance");

            // Set once here. The invariant below requires it to stay non-null.
            Instance = instance;
        }

        /// <summary>
        /// Instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        [NotNull]
        public IEasyDAClient Instance { get; private set; }

        #region Contract invariant

        /// <summary>
        /// Guards the rule that Instance is never null after construction.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Instance != null);
        }

        #endregion // Contract invariant
    }
}
