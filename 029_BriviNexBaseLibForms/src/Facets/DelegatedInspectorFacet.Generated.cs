#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// Inspector facet that creates the control by calling a delegate.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DelegatedInspectorFacet : InspectorFacet
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="createControlFunc"></param>
        /// <param name="title"></param>
        public DelegatedInspectorFacet([NotNull] Func<Control> createControlFunc, [NotNull] string title)
            : this(createControlFunc, title, null)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            // The chained constructor repeats these checks, so null fails in either overload.
            ContractUtils.RequiresNotNull(title, nameof(title));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="createControlFunc"></param>
        /// <param name="title"></param>
        /// <param name="image"></param>
        public DelegatedInspectorFacet([NotNull] Func<Control> createControlFunc, [NotNull] string title,
            [CanBeNull] Image image)
            : base(title, image)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(title, nameof(title));

            // The delegate runs again on each CreateControl call; it is not cached.
            CreateControlFunc = createControlFunc;
        }

        #endregion


        #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(CreateControlFunc != null, "CreateControlFunc != null");
        }

        #endregion


        #region Creating Control

        /// <summary>
        /// Creates a control that will display the inspector facet.
        /// </summary>
        /// <returns></returns>
        public override Control CreateControl()
        {
            // Each call may return a new control, which the caller owns.
            return CreateControlFunc();
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets CreateControlFunc property.
        /// </summary>
        [NotNull]
        public Func<Control> CreateControlFunc { get; private set; }

        #endregion
    }
}
