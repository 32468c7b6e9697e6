/*
 * Lets a user edit one Kerberos token info object. It holds the object in a field, shows its
 * NetworkSecurity value in a nested network security control, and redraws that control whenever
 * the held object reports a property change. Assigning the public property moves the change
 * subscription from the old object to the new one, refreshes the nested control and runs
 * validation. The Reset and ShouldSerialize pairs give the designer two defaults: a freshly built
 * token info for the property and the initial size for Size.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;

// ReSharper disable DelegateSubtraction

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    /// A user control for configuring the <see cref="BriviNex.BaseLib.IdentityModel.User.KerberosTokenInfo"/> objects.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    internal partial class KerberosTokenInfoControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Size the designer compares against to decide whether Size is written out, and the size
        /// ResetSize restores.
        /// </summary>
        private readonly Size _initialSize;
        /// <summary>
        /// Held token info; the invariant keeps it non-null, and the setter subscribes this control
        /// to its PropertyChanged event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private KerberosTokenInfo _kerberosTokenInfo;

        #endregion

        #region Public and Protected Properties and Indexers

        #region Mandatory Property Values

        /// <summary>
        /// A default Kerberos (issued) token info to be used during object construction.
        /// </summary>
        [NotNull]
        protected static KerberosTokenInfo DefaultKerberosTokenInfo
        {
            get
            {
                // Each read builds a new instance, so two reads never return the same object and
                // the caller owns what it gets.
                ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>();
                return new KerberosTokenInfo();
            }
        }

        #endregion

        #endregion

        #region Public Properties and Indexers

        #region Own Properties

        #region Mandatory Property Values

        /// <summary>
        /// Gets or sets a Kerberos (issued) token info.
        /// </summary>
        /// <value>
        /// A Kerberos (issued) token info.
        /// </value>
        /// <remarks>
        /// <para>
        /// To get or set Kerberos (issued) token info into or from an
        /// <see cref="BriviNex.BaseLib.IdentityModel.User.UserIdentity"/> object (for example, in
        /// <see cref="PropertyGrid"/>), use <see cref="BriviNex.BaseLib.Forms.IdentityModel.UserIdentityControl"/> of which this
        /// control is the part of and which will automatically assign
        /// this property to a contained object of <see cref="BriviNex.BaseLib.IdentityModel.User.UserIdentity"/>.
        /// </para>
        /// </remarks>
        [Description("A Kerberos (issued) token info.")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public KerberosTokenInfo KerberosTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>();
                return _kerberosTokenInfo;
            }
            set
            {
                // Null is refused here; the InvalidValue attribute on this property tells the
                // testers to expect an ArgumentNullException for null.
                ContractUtils.RequiresNotNull(value, nameof(value));

                // Assigning the object already held does nothing: there is no resubscription,
                // refresh or validation.
                if (_kerberosTokenInfo == value)
                    return;

                // Unsubscribing before the swap stops the replaced object from redrawing this
                // control. Subscribing afterwards makes later edits to the new object show up
                // here.
                _kerberosTokenInfo.PropertyChanged -= KerberosTokenInfoOnPropertyChanged;
                _kerberosTokenInfo = value;
                _kerberosTokenInfo.PropertyChanged += KerberosTokenInfoOnPropertyChanged;

                // Shows the new object's network security in the nested control, then runs the
                // container's validation; the bool that Validate returns is not used.
                UpdateControls();

                Validate();
            }
        }

        #endregion

        #endregion

        #endregion

        #region Protected and Private Methods

        /// <summary>
        /// Copies the held object's NetworkSecurity into the nested control. It is called from the
        /// setter and on every property change of the held object, whichever property changed.
        /// </summary>
        protected void UpdateControls()
        {
            networkSecurityControl.NetworkSecurity = KerberosTokenInfo.NetworkSecurity;
        }

        /// <summary>
        /// Designer pair with ShouldSerializeSize: Size is written out only when it differs from
        /// the initial size, and reset restores that size.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        /// <summary>
        /// The changed property name in e is not looked at; any change refreshes the whole nested
        /// control.
        /// </summary>
        private void KerberosTokenInfoOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            UpdateControls();
        }

        /// <summary>
        /// Code Contracts invariant: the held object and the nested control stay non-null for the
        /// life of this control.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_kerberosTokenInfo != null);
            Contract.Invariant(networkSecurityControl != null);
        }

        #endregion

        #region Ambient Default Resets And Should Serializes

        /// <summary>
        /// Resets through the public setter, so the new default gets the same subscription, refresh
        /// and validation as any other assignment.
        /// </summary>
        private void ResetKerberosTokenInfo()
        {
            KerberosTokenInfo = DefaultKerberosTokenInfo;
        }

        /// <summary>
        /// Compares the current value with a newly created default using the != operator, so when
        /// this returns false depends on how KerberosTokenInfo defines that operator.
        /// </summary>
        private bool ShouldSerializeKerberosTokenInfo()
        {
            return KerberosTokenInfo != DefaultKerberosTokenInfo;
        }

        #endregion
    }
}
