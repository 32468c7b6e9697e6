/*
 * A FailingEasyUAClient whose inner exception for a failed operation comes from a function
 * supplied at construction, called with the operation name and arguments.
 * OperationLicensingEasyUAClient supplies its own method here to produce licensing errors.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

[InheritTesters(false)]
[Designable(false)]
internal sealed class OperationFailingEasyUAClient : FailingEasyUAClient
{
    #region Construction

    [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
    public OperationFailingEasyUAClient([NotNull] Func<string, object, Exception?> createInnerExceptionFunction)
    {
        _createInnerExceptionFunction = createInnerExceptionFunction;
    }

    #endregion

    #region Extensibility

    /// <summary>
    /// Delegates entirely to the stored function; whatever it returns, including null, is returned
    /// unchanged.
    /// </summary>
    protected override Exception? CreateInnerException(string operationName, object operationArguments)
    {
        return _createInnerExceptionFunction(operationName, operationArguments);
    }

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Assigned once in the constructor and read on each CreateInnerException call.
    /// </summary>
    [NotNull]
    private readonly Func<string, object, Exception?> _createInnerExceptionFunction;

    #endregion
}

#endregion
}
