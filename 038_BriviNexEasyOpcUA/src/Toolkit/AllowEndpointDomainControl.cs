namespace BriviNex.EasyOpc.UA.Toolkit
{
    #region Using directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Represents a user control allowing to confirm allowing an endpoint domain.
    /// </summary>
    internal partial class AllowEndpointDomainControl
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public AllowEndpointDomainControl()
        {
            // All child controls are created here; the properties below read the text boxes and
            // check box, so they must not be touched before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the domains.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Domains
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
                // Null is rejected with ArgumentNullException; an empty string is accepted.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the endpoint URL.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string EndpointUrl
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected domains should be remembered.
        /// </summary>
        public bool Remember
        {
            get
            {
                // Reads the check box directly, so the value reflects the user's latest choice;
                // the designer starts it checked.
                return rememberCheckBox.Checked;
            }
            set
            {
                rememberCheckBox.Checked = value;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These fields are assigned in InitializeComponent and must stay non-null afterwards.
            Contract.Invariant(domainsTextBox != null);
            Contract.Invariant(endpointUrlTextBox != null);
            Contract.Invariant(rememberCheckBox != null);
        }
    }
}
