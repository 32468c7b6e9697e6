/*
 * Declares the Code Contracts conditions for _EasyAENotificationEventArgs, the COM default
 * interface that EasyAENotificationEventArgs implements. Only Clone and the Arguments accessors
 * have bodies, so two conditions apply: Arguments is non-null for both reading and writing, and
 * Clone's result is non-null. The change flags, event data, and the diagnostics and error members
 * grouped under the OperationEventArgs region stay abstract and unconstrained. The Arguments rule
 * matches the implementing class's invariant that its _arguments field is never null.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contract class for the <see cref="_EasyAENotificationEventArgs"/> interface.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[ContractClassFor(typeof(_EasyAENotificationEventArgs))]
// ReSharper disable once InconsistentNaming
internal abstract class EasyAENotificationEventArgsContract : _EasyAENotificationEventArgs
{
    #region 'Object members' region

    public abstract string DisplayString { get; }

    #endregion

    #region 'ICloneable members' region

    public object Clone()
    {
        ContractUtils.EnsuresNotNullResult<object>();
        return default(object);
    }

    #endregion

    #region 'Arguments' properties region

    public EasyAEEventsSubscriptionArguments Arguments
    {
        get
        {
            // Readers can rely on a non-null arguments object; the implementing ToString reads
            // Arguments.State without a null check.
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
            return default(EasyAEEventsSubscriptionArguments);
        }
        set
        {
            // Writers must supply non-null arguments; the implementing class also declares null an
            // invalid value for this property, paired with ArgumentNullException.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    #endregion

    #region 'EasyOpc state' region

    public abstract bool Refresh { get; set; }

    public abstract bool RefreshComplete { get; set; }

    public abstract bool EnabledChanged { get; set; }

    public abstract bool ActiveChanged { get; set; }

    public abstract bool AcknowledgedChanged { get; set; }

    public abstract bool QualityChanged { get; set; }

    public abstract bool SeverityChanged { get; set; }

    public abstract bool SubconditionChanged { get; set; }

    public abstract bool MessageChanged { get; set; }

    public abstract bool AttributeChanged { get; set; }

    /// <summary>
    /// EventData is unconstrained and may be null. The implementation defaults it to null, and its
    /// ToString then falls back to the RefreshComplete marker plus the base text.
    /// </summary>
    public abstract AEEventData EventData { get; set; }

    /// <summary>
    /// ChangeMask is unconstrained here; the implementing class lists 0, 1 and 255 as its valid
    /// values.
    /// </summary>
    public abstract short ChangeMask { get; set; }

    #endregion

#region 'BriviNex.BaseLib.OperationModel.OperationEventArgs' members

    #region 'Diagnostics' region

    public abstract BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { get; set; }
    public abstract int DiagnosticsCount { get; }
    public abstract string DiagnosticsSummary { get; }

    #endregion

    #region 'Auxiliary' region

    public abstract int ErrorCode { get; set; }
    public abstract string ErrorMessage { get; set; }
    public abstract string ErrorMessageBrief { get; }
    public abstract System.Exception Exception { get; set; }
    public abstract bool Succeeded { get; }

    #endregion

#endregion

    #region 'Type-related methods' region

    /// <summary>
    /// Explicit implementation; this.GetType() binds to Object.GetType, so the call returns the
    /// runtime type instead of recursing.
    /// </summary>
    Type _EasyAENotificationEventArgs.GetType()
    {
        return this.GetType();
    }

    #endregion
}

}
