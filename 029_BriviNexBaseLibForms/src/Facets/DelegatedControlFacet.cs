/*
 * A ControlFacet whose CreateControl forwards to a Func<Control> supplied by the caller, which
 * lets code such as the content-to-control provider put off building a control until one is
 * requested. The delegate is stored once, at construction, and is invoked again on every
 * CreateControl call.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Facets
{
#pragma warning disable 618
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore 618
    public class DelegatedControlFacet : ControlFacet
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(CreateControlFunc != null);
        }


        [NotNull]
        public Func<Control> CreateControlFunc { get; private set; }


        /// <summary>
        /// Chains with a null image; the delegate and the title are checked for null in both
        /// constructors.
        /// </summary>
        public DelegatedControlFacet([NotNull] Func<Control> createControlFunc, [NotNull] string title)
            : this(createControlFunc, title, null)
        {
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(title, nameof(title));
        }


        public DelegatedControlFacet([NotNull] Func<Control> createControlFunc, [NotNull] string title, [CanBeNull] Image image)
            : base(title, image)
        {
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(title, nameof(title));
            CreateControlFunc = createControlFunc;
        }



        /// <summary>
        /// Whatever the delegate returns, including null, is passed straight back, and anything it
        /// throws propagates. Nothing is cached between calls.
        /// </summary>
        public override Control CreateControl()
        {
            return CreateControlFunc();
        }
    }
}
