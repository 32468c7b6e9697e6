using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized;

/// <summary>
/// Represents a set of Guid
/// values.
/// </summary>
[System.Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisibleAttribute(false)]
[Description("Represents a set of Guid values.")]
[DisplayName("GUID Set")]
[global::System.ComponentModel.Editor(
    "BriviNex.BaseLib.Forms.Design.GuidSetEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Guid("DF7E597F-39C2-4EE3-8FBC-ECCC9214E278")]
[Designable]
[global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(CollectionConverter))]
public sealed class GuidSet : HashSet<Guid>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public GuidSet()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="collection">The collection whose elements are copied to the new set.</param>
    /// <exception cref="T:System.ArgumentNullException">The <paramref name="collection" /> parameter is null.</exception>
    public GuidSet([NotNull] IEnumerable<Guid> collection)
        : base(Always.PassThroughNonNull(collection, nameof(collection)))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    private GuidSet([NotNull] SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }
}
