using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// An implementation of converter that does not rely on file names for conversion, using "memory" namespaces.
/// </summary>
/// <preliminary/>
[CLSCompliant(false)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAMemoryConverter : UAConverter
{
    /// <summary>
    /// Never null: the constructor substitutes an empty header when given null.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly DataTypeSchemaHeader _sdkDataTypeSchemaHeader;

    /// <summary>
    /// Built once from the header at construction, so it reflects the header's namespace list as it
    /// stood then; later edits to the header are not seen here.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly NamespaceTable _sdkNamespaceTable;

    /// <summary>
    /// A static instance of <see cref="UAMemoryConverter"/>.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly UAMemoryConverter Instance = new ();

    /// <summary>
    /// Default constructor. An instance of this class constructed using this constructor will only be capable of converting
    /// namespaces serialized by these libraries.
    /// This constructor is also invoked by Activator.CreateInstance().
    /// </summary>
    /// <seealso cref="UAConverter.DefaultNamespaceUriSamples"/>
    public UAMemoryConverter()
        : this(new NamespaceTable().ToArray())
    {
    }

    /// <overloads>
    /// Initializes a new instance of the <see cref="UAMemoryConverter"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="UAMemoryConverter"/> class
    /// given an array of namespace URI strings that will be compiled.
    /// </summary>
    /// <param name="namespaceUriStringArray">
    /// An array of strings denoting namespace URIs.
    /// </param>
    public UAMemoryConverter([ItemNotNull, NotNull] string[] namespaceUriStringArray)
        : this(new DataTypeSchemaHeader()
        {
            Namespaces = new StringCollection(Always.PassThroughAllNonNull(namespaceUriStringArray, nameof(namespaceUriStringArray)).Skip(1)),
        })
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAMemoryConverter"/> class
    /// given the data needed for conversion.
    /// </summary>
    /// <param name="sdkDataTypeSchemaHeader">
    /// Data type schema header containing the namespace URIs needed for conversions.
    /// If <c>null</c>, an empty data type schema header is used.
    /// </param>
    public UAMemoryConverter([CanBeNull] DataTypeSchemaHeader sdkDataTypeSchemaHeader)
    {
        // A null header falls back to an empty one so that the namespace table below can always be
        // derived.
        _sdkDataTypeSchemaHeader = sdkDataTypeSchemaHeader ?? new DataTypeSchemaHeader();
        // Derived once here; the override below hands out this same instance rather than
        // recomputing it per call.
        _sdkNamespaceTable = _sdkDataTypeSchemaHeader.GetNamespaceTable();
    }


    /// <summary>
    /// Enters SDK namespace URI collection access.
    /// </summary>
    protected override IDisposable EnterSdkNamespaceUris(out StringTable sdkNamespaceUris, out Exception exception)
    {
        // The cached table is handed out directly; the null return means there is nothing for the
        // caller to dispose.
        sdkNamespaceUris = _sdkNamespaceTable;
        exception = null;
        return null;
    }

    /// <summary>
    /// Enters the in-memory data type schema access.
    /// </summary>
    protected override IDisposable EnterSdkDataTypeSchema(out DataTypeSchemaHeader sdkDataTypeSchemaHeader, out System.Exception exception)
    {
        // Returns the same header instance every time, with no error and nothing to dispose.
        sdkDataTypeSchemaHeader = _sdkDataTypeSchemaHeader;
        exception = null;
        return null;
    }
}
