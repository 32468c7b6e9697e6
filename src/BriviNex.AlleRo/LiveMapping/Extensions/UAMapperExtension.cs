#nullable disable

using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.LiveMapping.Extensions;

namespace BriviNex.EasyOpc.UA.LiveMapping.Extensions;

/// <summary>
/// Provides UA-specific extension methods to the <see cref="AbstractMapper"/> class.
/// </summary>
[ComVisible(false)]
// ReSharper disable once PartialTypeWithSinglePart
public static partial class UAMapperExtension
{ }
