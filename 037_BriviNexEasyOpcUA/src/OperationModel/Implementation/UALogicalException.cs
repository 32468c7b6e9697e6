/*
 * Defines an internal UAException subtype that carries an error code and a required inner
 * exception, with a factory that builds its message from a localized intro format.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.OperationModel.Implementation;

internal class UALogicalException : UAException
{
    public UALogicalException(
        [LocalizationRequired]
        [NotNull]
        string message, int errorCode, [NotNull] Exception innerException)
        : base(Check.PassThroughNonNull(message, nameof(message)), errorCode, Check.PassThroughNonNull(innerException, nameof(innerException)))
    {
    }

    [NotNull]
    internal static UALogicalException Create(int errorCode, [NotNull] Exception innerException)
    {
        // The intro format comes from Resource1, so its text follows Resource1.Culture when set,
        // or the current UI culture otherwise.
        return new UALogicalException(MakeMessage(errorCode, innerException,
            Resource1.UALogicalException_Create_IntroFormat), errorCode, innerException);
    }
}
