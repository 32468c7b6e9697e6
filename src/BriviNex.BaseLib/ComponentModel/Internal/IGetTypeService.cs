using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides a way to get a Type given its name.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractAnnotation(true)]
public interface IGetTypeService
{
    /// <summary>
    /// Gets the type.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    OperationModel.Generic.ValueResult<Type> GetType([NotNull] string typeName, bool mustFind, bool ignoreCase, bool abbreviations);
}

}
