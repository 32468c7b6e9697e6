namespace BriviNex.EasyOpc.DataAccess.Forms
{
/// <summary>
/// Declares no members; it only places a type in this namespace.
/// </summary>
internal class NamespaceDoc
{
}
}

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
/// <summary>
/// Same empty type, for the Browsing namespace.
/// </summary>
internal class NamespaceDoc
{
}
}

namespace BriviNex.EasyOpc.DataAccess.Forms.Connectivity
{
/// <summary>
/// Same empty type, for the Connectivity namespace.
/// </summary>
internal class NamespaceDoc
{
}
}

#pragma warning disable 1591
namespace BriviNex.EasyOpc.DataAccess.Forms.Connectivity
{

/// <summary>
/// Resource class.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Resource1
{

    /// <summary>
    /// Created on first use of ResourceManager and then reused for every lookup; null until then.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Null leaves each lookup to the calling thread's CurrentUICulture. A set value overrides it
    /// for all threads, since the field is static.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    /// All members are static, so this constructor is never called; the suppression silences the
    /// uncalled-code warning.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resource1()
    { }

    /// <summary>
    /// Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            // The check is not locked. Racing threads may each create a manager, and the last
            // assignment wins; both read the same resources, so either serves.
            if ((resourceMan == null))
            {
                // The name must equal the namespace plus class name under which the .resx is
                // embedded. If either is renamed without the other, lookups throw
                // MissingManifestResourceException.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Forms.Connectivity.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// Overrides the current thread's CurrentUICulture property for all
    /// resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            // Affects every later lookup through this class, not just the current thread.
            resourceCulture = value;
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Computers.
    /// </summary>
    internal static string DABrowsePointServiceNodePresentation_ComputersNodeName {
        get {
            // GetString returns null if the key is absent from both the chosen culture and the
            // neutral fallback.
            return ResourceManager.GetString("DABrowsePointServiceNodePresentation_ComputersNodeName", resourceCulture);
        }
    }
}

}

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{

/// <summary>
/// Resource class.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Resource1
{

    /// <summary>
    /// This is the same lazily built cache as the other Resource1, but it holds a separate manager
    /// for a separate embedded resource.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Null means lookups follow CurrentUICulture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resource1()
    { }

    /// <summary>
    /// Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if ((resourceMan == null))
            {
                // The base name differs from the Connectivity class only in namespace, so each
                // class reads its own resource file.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Forms.Browsing.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// Overrides the current thread's CurrentUICulture property for all
    /// resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            // The field is static, so one assignment redirects all string lookups below for every
            // thread.
            resourceCulture = value;
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Access Path.
    /// </summary>
    internal static string AccessPathColumnTitle {
        get {
            // Each getter passes resourceCulture, so a null value defers to the thread's UI
            // culture at call time rather than when the manager was built.
            return ResourceManager.GetString("AccessPathColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to access path.
    /// </summary>
    internal static string DAAccessPathNodePresentation_GetTypeName_DAAccessPathBrowseNode {
        get {
            return ResourceManager.GetString("DAAccessPathNodePresentation_GetTypeName_DAAccessPathBrowseNode", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Server.
    /// </summary>
    internal static string DAItemBrowsePresentation_GetText_Server {
        get {
            return ResourceManager.GetString("DAItemBrowsePresentation_GetText_Server", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Browse Path:.
    /// </summary>
    internal static string DAItemNodePresentation_BrowsePathLabel {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_BrowsePathLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Mutability (flags):.
    /// </summary>
    internal static string DAItemNodePresentation_FlagsLabel {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_FlagsLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to A *branch* node. This node has no associated data, but it can contain children nodes, which may be branches or leaves..
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Branch {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Branch", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to A node in the server address space..
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Hint {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Hint", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to A *data item*..
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Item {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Item", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to A *leaf* node, which (unlike a *branch* node) may have a data item associated. However, this particular node does not have any associated data..
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Leaf {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Leaf", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to A virtual *root* node; its children represent the root of the server address space..
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Root {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Root", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Other Information.
    /// </summary>
    internal static string DAItemNodePresentation_GetInfoText_Separator {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetInfoText_Separator", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to node.
    /// </summary>
    internal static string DAItemNodePresentation_GetTypeName_DANodeBrowseNode {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_GetTypeName_DANodeBrowseNode", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Item ID:.
    /// </summary>
    internal static string DAItemNodePresentation_ItemIdLabel {
        get {
            return ResourceManager.GetString("DAItemNodePresentation_ItemIdLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Property&apos;s Access Item Path:.
    /// </summary>
    internal static string DAPropertyBrowseNodeContent_PropertyAccessItemPath {
        // The stored value holds a plain apostrophe; the &apos; in the summary is only XML
        // escaping.
        get {
            return ResourceManager.GetString("DAPropertyBrowseNodeContent_PropertyAccessItemPath", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Node Path:.
    /// </summary>
    internal static string DAPropertyBrowsePresentation_GetText_NodePathLabel {
        get {
            return ResourceManager.GetString("DAPropertyBrowsePresentation_GetText_NodePathLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Server.
    /// </summary>
    internal static string DAPropertyBrowsePresentation_GetText_Server {
        get {
            return ResourceManager.GetString("DAPropertyBrowsePresentation_GetText_Server", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to property.
    /// </summary>
    internal static string DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode {
        get {
            return ResourceManager.GetString("DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Property&apos;s Access Item ID:.
    /// </summary>
    internal static string DAPropertyNodePresentation_PropertyAccessItemIdLabel {
        get {
            return ResourceManager.GetString("DAPropertyNodePresentation_PropertyAccessItemIdLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Data Type.
    /// </summary>
    internal static string DataTypeColumnTitle {
        get {
            return ResourceManager.GetString("DataTypeColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Description.
    /// </summary>
    internal static string DescriptionColumnTitle {
        get {
            return ResourceManager.GetString("DescriptionColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Node Path:.
    /// </summary>
    internal static string IDANodeBrowseNodeContent_GetRichText_NodePathLabel {
        get {
            return ResourceManager.GetString("IDANodeBrowseNodeContent_GetRichText_NodePathLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Item ID.
    /// </summary>
    internal static string ItemIdColumnTitle {
        get {
            return ResourceManager.GetString("ItemIdColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Name.
    /// </summary>
    internal static string NameColumnTitle {
        get {
            return ResourceManager.GetString("NameColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to &amp;Branch:.
    /// </summary>
    internal static string OpcDAItemDialog_BranchTreeLabel {
        // The ampersand marks the following letter as the Alt access key when the text is shown on
        // a Windows Forms label. The &amp; in the summary is XML escaping of that ampersand.
        get {
            return ResourceManager.GetString("OpcDAItemDialog_BranchTreeLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Item ID:.
    /// </summary>
    internal static string OpcDAItemDialog_ItemIDBoxLabel {
        get {
            return ResourceManager.GetString("OpcDAItemDialog_ItemIDBoxLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Le&amp;af:.
    /// </summary>
    internal static string OpcDAItemDialog_LeafListLabel {
        // Here too the letter after the ampersand becomes the access key, the a of Leaf.
        get {
            return ResourceManager.GetString("OpcDAItemDialog_LeafListLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to {server}.
    /// </summary>
    internal static string OpcDAItemDialog_RootElementText {
        get {
            return ResourceManager.GetString("OpcDAItemDialog_RootElementText", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Item Browser.
    /// </summary>
    internal static string OpcDAItemDialog_Title {
        get {
            return ResourceManager.GetString("OpcDAItemDialog_Title", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Item ID:.
    /// </summary>
    internal static string OpcDAPropertyDialog_ItemIDLabel {
        get {
            return ResourceManager.GetString("OpcDAPropertyDialog_ItemIDLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Pro&amp;perty:.
    /// </summary>
    internal static string OpcDAPropertyDialog_PropertyListLabel {
        // The access key for this label is the p after the ampersand.
        get {
            return ResourceManager.GetString("OpcDAPropertyDialog_PropertyListLabel", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Property Browser.
    /// </summary>
    internal static string OpcDAPropertyDialog_Title {
        get {
            return ResourceManager.GetString("OpcDAPropertyDialog_Title", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Property ID.
    /// </summary>
    internal static string PropertyIdColumnTitle {
        get {
            return ResourceManager.GetString("PropertyIdColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Property Name.
    /// </summary>
    internal static string PropertyNameColumnTitle {
        get {
            return ResourceManager.GetString("PropertyNameColumnTitle", resourceCulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Qualified Name.
    /// </summary>
    internal static string QualifiedNameColumnTitle {
        get {
            return ResourceManager.GetString("QualifiedNameColumnTitle", resourceCulture);
        }
    }
}

}
#pragma warning restore 1591

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Forms.AddressSpace;

#pragma warning disable 1591

/// <summary>
/// Code Contracts binds this abstract class to the _DAPropertyDialog interface. The rewriter copies
/// the checks in its non-abstract members into every implementation, while abstract members state
/// no contract.
/// </summary>
[ContractClassFor(typeof(_DAPropertyDialog))]
internal abstract class DAPropertyDialogContract : _DAPropertyDialog
{
    #region _BaseDialog Members

    public abstract string DisplayString { get; }
    public abstract object Tag { get; set; }

    public abstract void Reset();

    public abstract DialogResult ShowDialog(IWin32Window owner = null);

    public abstract bool RetainAppearance { get; set; }

    public abstract void RevertAppearance();

    public abstract System.Drawing.SizeF SizeFactor { get; set; }
    public abstract string SizeFactorName { get; set; }

    #endregion

    #region _OpcClassicDialog Members

    /// <summary>
    /// Implementations must return a non-null descriptor and throw on a null assignment.
    /// </summary>
    public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
    {
        get { ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.ServerDescriptor>(); return default!; }
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }

    #endregion

    #region _OpcDADialog Members

    /// <summary>
    /// The same non-null rule applies to the node descriptor in the property dialog.
    /// </summary>
    public DANodeDescriptor NodeDescriptor
    {
        get { ContractUtils.EnsuresNotNullResult<DANodeDescriptor>(); return default!; }
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }

    #endregion

    #region _DAPropertyDialog Members

    /// <summary>
    /// The property descriptor follows the same rule: never null in or out.
    /// </summary>
    public DAPropertyDescriptor PropertyDescriptor
    {
        get { ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>(); return default!; }
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }

    /// <summary>
    /// This is declared abstract, so no condition is placed on the selected element, not even
    /// non-null.
    /// </summary>
    public abstract BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElement PropertyElement { get; }

    #endregion
}

/// <summary>
/// This is the contract class for _DAItemDialog; only ServerDescriptor carries checks here.
/// </summary>
[ContractClassFor(typeof(_DAItemDialog))]
internal abstract class DAItemDialogContract : _DAItemDialog
{
    #region _BaseDialog Members

    public abstract string DisplayString { get; }
    public abstract object Tag { get; set; }

    public abstract void Reset();

    public abstract DialogResult ShowDialog(IWin32Window owner = null);

    public abstract bool RetainAppearance { get; set; }

    public abstract void RevertAppearance();

    public abstract System.Drawing.SizeF SizeFactor { get; set; }
    public abstract string SizeFactorName { get; set; }

    #endregion

    #region _OpcClassicDialog Members

    /// <summary>
    /// Multiple selection carries no contract; any value may be set.
    /// </summary>
    public abstract bool MultiSelect { get; set; }

    public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
    {
        // The item dialog keeps the same server-descriptor rule as the property dialog.
        get { ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.ServerDescriptor>(); return default!; }
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }

    #endregion

    #region _OpcDADialog Members

    /// <summary>
    /// Unlike in the property dialog, the item dialog's NodeDescriptor has no null check in either
    /// direction.
    /// </summary>
    public abstract DANodeDescriptor NodeDescriptor { get; set; }

    #endregion

    #region _DAItemDialog Members

    public abstract BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement NodeElement { get; }

    #endregion
}

#pragma warning restore 1591
}
