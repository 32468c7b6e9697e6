/*
 * Carries the data for an event that asks a handler to supply certificates: a sender object
 * holding operation state, a target object the certificates are for, and a result the handler
 * fills in. The constructor and the setters of Sender and Target pass each value through a null
 * check, so both fields are non-null once an instance exists. The default constructor uses fresh
 * placeholder objects for this reason. A COM-visible explicit interface mirrors the result as a
 * non-generic ValueResult and converts it on the way in, and it also exposes a display string and
 * the runtime type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.OperationModel
{
    #region Concrete Types

    #region Event Arguments

    /// <summary>
    /// Arguments for an event that that supplies the certificates used for authentication.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._GetCertificatesEventArgs))]
    [ComVisible(true)]
    [Description(
        "Arguments for an event that that supplies the certificates used for authentication.")]
    [Designable(false)]
    [DisplayName("Get Certificates Event Arguments")]
    [Guid("C97E7449-68A6-4564-86F9-0841B8C98386")]
    [Instances(typeof(GetCertificatesEventArgs))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1"
            + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GetCertificatesEventArgs : EventArgs,
        ComTypes._GetCertificatesEventArgs
    {
        #region Constructor

        /// <exclude/>
        public GetCertificatesEventArgs() :
            this(new object(), new object())
        {
        }

        /// <exclude/>
        public GetCertificatesEventArgs([NotNull] object sender, [NotNull] object target)
        {
            // Both arguments are checked before either field is assigned, so a null in either one
            // throws before any state is set.
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(target, nameof(target));

            _sender = sender;
            _target = target;
        }

        #endregion

        #region Instance Properties

        /// <summary>
        /// The result starts as null and stays null until a handler assigns it; unlike Sender and
        /// Target, it accepts null.
        /// </summary>
        [CanBeNull]
        [Description("A value result with collection of certificates obtained.")]
        [DisplayName("Certificates Result")]
        [PropertyBehavior(true)]
        public ValueResult<PkiCertificateCollection> CertificatesResult { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _sender;

        [Description("An object that contains state information for this operation.")]
        [DisplayName("Sender")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public object Sender
        {
            get => _sender;
            // A null value throws (InvalidValue names ArgumentNullException) and leaves the
            // previous sender in place.
            set => _sender = Always.PassThroughNonNull(value, nameof(value));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _target;

        [Description("The target object for which the certificates are being obtained.")]
        [DisplayName("Target")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public object Target
        {
            get => _target;
            // Has the same null rule as Sender, so a rejected value leaves the old target in
            // place.
            set => _target = Always.PassThroughNonNull(value, nameof(value));
        }

        #endregion

        #region Instance Methods

        /// <exclude/>
        [Browsable(false)]
        [Description("Sets the object that contains state information for this operation.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetSender(object sender)
        {
            // Has the same effect as assigning Sender, but the check here makes the exception name
            // the parameter sender instead of value.
            Sender = Always.PassThroughNonNull(sender, nameof(sender));
        }

        /// <exclude/>
        [Browsable(false)]
        [Description("Sets the target object for which the certificates are being obtained.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetTarget(object target)
        {
            // Has the same effect as assigning Target; the exception names the parameter target
            // instead of value.
            Target = Always.PassThroughNonNull(target, nameof(target));
        }

        #endregion

        #region Implementation of _GetCertificatesEventArgs

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._GetCertificatesEventArgs.DisplayString => ToString();

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ValueResult ComTypes._GetCertificatesEventArgs.CertificatesResult
        {
            // Returns the typed result through the interface's non-generic ValueResult; a null
            // result comes back as null.
            get => CertificatesResult;
            // A non-null value from COM is wrapped in a new ValueResult<PkiCertificateCollection>
            // built from it, so the typed property keeps its generic type; assigning null clears
            // the result.
            set => CertificatesResult = value == null ? null : new ValueResult<PkiCertificateCollection>(value);
        }

        #endregion

        #region ObjectInvariant
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Exposes the runtime type through the COM interface, whose contract does not include the
        /// Object members.
        /// </summary>
        System.Type ComTypes._GetCertificatesEventArgs.GetType()
        {
            // Inside the class this binds to Object.GetType and not to this explicit
            // implementation, so it does not recurse, and an instance of a subclass reports the
            // subclass type.
            return this.GetType();
        }
    }

    #endregion

    #endregion
}
