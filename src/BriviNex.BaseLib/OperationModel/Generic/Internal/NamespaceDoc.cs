using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.OperationModel.Generic.Internal;

/// <summary>
/// <see cref="BriviNex.BaseLib.OperationModel" /> library provides support for operation invocation and results,
/// both at high level (such as <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{T}" />) and
/// low level (such as <see cref="BriviNex.BaseLib.OperationModel.OperationResult" />).
/// The low-level types include <see cref="BriviNex.BaseLib.OperationModel.ValueArguments" />,
/// <see cref="BriviNex.BaseLib.OperationModel.OperationResult" /> and
/// <see cref="BriviNex.BaseLib.OperationModel.ValueResult" />. This library is also part of <see href="https://www.nuget.org/packages/BriviNex.BaseLibCore">BriviNex.BaseLibCore</see> package.
/// The main type is <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{T}" /> because its generic nature
/// allows keeping both value and exception in a single object. The object then represents a situation when the
/// operation has failed partially. The value property may contain successful part of value, and the exception
/// would indicate the problem found during its processing.
/// </summary>
// https://msdn.microsoft.com/en-us/library/4yh14fsk.aspx
// ReSharper disable once CheckNamespace
[SuppressMessage("ReSharper", "UnusedType.Global")]
[CompilerGenerated]
internal class NamespaceDoc;
