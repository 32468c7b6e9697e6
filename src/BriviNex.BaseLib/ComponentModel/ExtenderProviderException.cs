using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.ComponentModel;


namespace BriviNex.BaseLib.ComponentModel
{
/// <summary>
/// Represents the exception thrown when there is a problem with obtaining extender provider.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
public class ExtenderProviderException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtenderProviderException"/> class.
    /// </summary>
    /// <param name="extenderProvider">Extender provider.</param>
    public ExtenderProviderException([NotNull] IExtenderProvider extenderProvider)
        : this(Resource1.ExtenderProviderException_DefaultMessage, Always.PassThroughNonNull(extenderProvider))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtenderProviderException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="extenderProvider">Extender provider.</param>
    public ExtenderProviderException([NotNull, LocalizationRequired] string message,
        [NotNull] IExtenderProvider extenderProvider)
        : this(Always.PassThroughNonNull(message), null, Always.PassThroughNonNull(extenderProvider))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtenderProviderException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    /// <param name="extenderProvider">Extender provider.</param>
    public ExtenderProviderException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException,
        [NotNull] IExtenderProvider extenderProvider)
        : base(Always.PassThroughNonNull(message), innerException)
    {
        // The base constructor has already received the message, so these checks only restate the
        // non-null rule; the provider must be non-null because the ExtenderProvider property
        // promises never to be null.
        Always.RequiresNotNull(message);
        Always.RequiresNotNull(extenderProvider);

        // Stored before any serialization can happen, because GetObjectData writes this value
        // under the key "ExtenderProvider".
        this.ExtenderProvider = extenderProvider;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtenderProviderException"/> class.
    /// with serialized data.
    /// </summary>
    /// <param name="info">Serialization information</param>
    /// <param name="context">Streaming context</param>
    /// <exclude/>
    protected ExtenderProviderException([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // Reads back the value written by GetObjectData under the same key; renaming the key in
        // one place only would break deserialization of saved instances.
        this.ExtenderProvider = info.GetObjectNotNull<IExtenderProvider>("ExtenderProvider");
    }

    /// <summary>
    /// Gets extender provider.
    /// </summary>
    /// <value>
    /// Extender provider.
    /// </value>
    [NotNull]
    public IExtenderProvider ExtenderProvider { get; }

    /// <exclude/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so a null info fails here, not inside the base class.
        Always.RequiresNotNull(info);

        // The base data must be written first, and the extra key "ExtenderProvider" must match the
        // one read by the serialization constructor.
        base.GetObjectData(info, context);
        info.AddValue("ExtenderProvider", this.ExtenderProvider);
    }
}

}
