using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.InformationResources;

/// <summary>
/// Resource handler capable of handling common types of URIs that provide streams.
/// </summary>
/// <seealso cref="IInformationResourceHandler{TResource}" />
[ComVisible(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
    ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CommonStreamResourceHandler : InformationResourceHandlerCompositor<Stream>
{
    /// <summary>
    /// The singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static readonly CommonStreamResourceHandler Instance = new();

    /// <summary>
    /// Default constructor
    /// Initializes a new instance of the <see cref="CommonStreamResourceHandler"/> class.
    /// </summary>
    public CommonStreamResourceHandler()
    {
        // The handlers are tried through the compositor in the order they are added here, so the
        // file handler comes first, then embedded resources, then the web. If more than one
        // handler could accept the same URI, reordering these calls would change which one serves
        // it.
        Add(new FileStreamResourceHandler());
        Add(new ManagedResourceStreamResourceHandler());
        Add(new WebStreamResourceHandler());
    }
}
