using System.Runtime.Serialization;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

public partial class UAPubSubCaptureEventArgs
{
    /// <summary>
    /// Generates a shallow copy of the instance.
    /// </summary>
    /// <returns>A new object that is a deep copy of this instance.</returns>
    public override object Clone() => DeepClone();

    #region GetObjectData

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The base class writes its own fields first, then the fields of this class are appended
        // under their property names.
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("Arguments", Arguments);
        info.AddValue("CaptureHeader", CaptureHeader);
        info.AddValue("DateTime", DateTime);
        // RawCaptureData may be null and is stored as null.
        info.AddValue("RawCaptureData", RawCaptureData);
        info.AddValue("Tick", Tick);
    }

    #endregion

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>The capture header text when the operation succeeded; otherwise the base representation.</returns>
    public override string ToString()
    {
        // A failed operation may not have a meaningful header, so the base text, which describes
        // the result, is shown instead.
        if (!Succeeded)
        {
            return base.ToString();
        }

        return CaptureHeader.ToString();
    }

    /// <summary>
    /// Determines whether the specified <see cref="PubSubLocators"/> instance is acceptable or consistent.
    /// </summary>
    /// <param name="pubSubLocators">Instance to validate.</param>
    /// <exception cref="ArgumentNullException"><paramref name="pubSubLocators"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"><paramref name="pubSubLocators"/> does not represent data containing PubSub message header.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    protected override void ValidatePubSubLocators([NotNull] UAPubSubLocators pubSubLocators)
    {
        Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
        // CaptureHeader casts PubSubLocators to UACaptureHeader, so any other locator type is
        // rejected here before the base validation runs.
        Always.Requires(pubSubLocators is UACaptureHeader, nameof(pubSubLocators));

        base.ValidatePubSubLocators(pubSubLocators);
    }
}
