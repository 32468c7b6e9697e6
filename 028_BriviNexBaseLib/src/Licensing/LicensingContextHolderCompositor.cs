using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// A licensing context holder compositor.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LicensingContextHolderCompositor : InterfaceCompositorBase<ILicensingContextHolder>,
        ILicensingContextHolder
    {
        #region Private Fields

        /// <summary>
        /// Context.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private LicensingContext _context = new LicensingContext();

        #endregion

        #region ILicensingContextHolder Members

        /// <summary>
        /// Gets or sets the licensing context.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public LicensingContext Context
        {
            [DebuggerStepThrough]
            get
            {
                // Never null, because the field starts as an empty context and the setter rejects
                // null.
                return _context;
            }
            set
            {
                // The new value is stored but not pushed to services added before it; only later
                // additions receive it through AfterAdd.
                if (value == null) throw new System.ArgumentNullException(nameof(value));
                _context = value;
            }
        }

        #endregion

        /// <summary>
        /// The operation performed immediately after successfully adding an object to the list of active objects.
        /// </summary>
        /// <param name="service">The object that was added to the list of active objects.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void AfterAdd(ILicensingContextHolder service)
        {
            base.AfterAdd(service);
            // Each added service is given the current context; base.AfterAdd runs first.
            service.Context = _context;
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_context != null);
        }
    }
}
