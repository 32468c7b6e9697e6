using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.CompositeBrowsers;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    internal partial class OpcBrowseDialogSupport
    {
        #region Public fields

        /// <summary>
        /// Specifies the server families to browse for.
        /// </summary>
        public ServerFamilies ServerFamilies;

        #endregion


        #region Public methods

        /// <summary>
        /// Initializes this object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcBrowseDialogSupport(
            [NotNull] AlarmsAndEvents.EasyAEClient easyAEClient,
            [NotNull] DataAccess.EasyDAClient easyDAClient
            )
        {
            // Both clients are checked before assignment so the ObjectInvariant holds from
            // construction onwards.
            ContractUtils.RequiresNotNull(easyAEClient, nameof(easyAEClient));
            ContractUtils.RequiresNotNull(easyDAClient, nameof(easyDAClient));

            EasyAEClient = easyAEClient;
            EasyDAClient = easyDAClient;
        }


        /// <summary>
        /// For the specified element type, returns its parent element type.
        /// </summary>
        public static OpcElementType GetParentElementType(OpcElementType elementType)
        {
            // These parent links form the chain IsBrowseable walks, so every chain must end at
            // None or that loop never finishes. Computer has no case and maps to None, which makes
            // it the root. AE conditions hang off AENode, but AE attributes hang off AECategory.
            switch (elementType)
            {
                case OpcElementType.Server:
                    return OpcElementType.Computer;
                case OpcElementType.DANode:
                    return OpcElementType.Server;
                case OpcElementType.DAProperty:
                    return OpcElementType.DANode;
                case OpcElementType.DAAccessPath:
                    return OpcElementType.DANode;
                case OpcElementType.AECategory:
                    return OpcElementType.Server;
                case OpcElementType.AECategoryCondition:
                    return OpcElementType.AECategory;
                case OpcElementType.AECategorySubcondition:
                    return OpcElementType.AECategoryCondition;
                case OpcElementType.AESourceCondition:
                    return OpcElementType.AENode;
                case OpcElementType.AESourceSubcondition:
                    return OpcElementType.AESourceCondition;
                case OpcElementType.AEAttribute:
                    return OpcElementType.AECategory;
                case OpcElementType.AENode:
                    return OpcElementType.Server;
                default:
                    return OpcElementType.None;
            }
        }


        /// <summary>
        /// For the specified element type, returns its title.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        public static string GetTitle(OpcElementType elementType)
        {
            // Declares a non-null result for the contract checker; every branch below yields a
            // string.
            ContractUtils.EnsuresNotNullResult<string>();

            string result;
            switch (elementType)
            {
                case OpcElementType.Computer:
                    result = Strings.TitleComputer;
                    break;
                case OpcElementType.Server:
                    result = Strings.TitleServer;
                    break;
                case OpcElementType.DANode:
                    result = Strings.TitleDANode;
                    break;
                case OpcElementType.DAProperty:
                    result = Strings.TitleDAProperty;
                    break;
                case OpcElementType.DAAccessPath:
                    result = Strings.TitleDAAccessPath;
                    break;
                case OpcElementType.AECategory:
                    result = Strings.TitleAECategory;
                    break;
                case OpcElementType.AECategoryCondition:
                    result = Strings.TitleAECategoryCondition;
                    break;
                case OpcElementType.AECategorySubcondition:
                    result = Strings.TitleAECategorySubcondition;
                    break;
                case OpcElementType.AESourceCondition:
                    result = Strings.TitleAESourceCondition;
                    break;
                case OpcElementType.AESourceSubcondition:
                    result = Strings.TitleAESourceSubcondition;
                    break;
                case OpcElementType.AEAttribute:
                    result = Strings.TitleAEAttribute;
                    break;
                case OpcElementType.AENode:
                    result = Strings.TitleAENode;
                    break;
                default:
                    // Element types without a title string fall back to the enum's default name
                    // instead of throwing.
                    result = EnumUtilities.GetDefaultName(elementType);
                    break;
            }
            return result;
        }

        /// <summary>
        /// For the specified element type, returns its description.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private static string GetDescription(OpcElementType elementType)
        {
            // The contract declares a non-null result, but an unlisted type throws rather than
            // returning.
            ContractUtils.EnsuresNotNullResult<string>();

            string result;
            switch (elementType)
            {
                case OpcElementType.MachineDropDown:
                    result = Strings.DescriptionMachineDropDown;
                    break;
                case OpcElementType.Computer:
                    result = Strings.DescriptionComputer;
                    break;
                case OpcElementType.Server:
                    result = Strings.DescriptionServer;
                    break;
                case OpcElementType.DANode:
                    result = Strings.DescriptionDANode;
                    break;
                case OpcElementType.DAProperty:
                    result = Strings.DescriptionDAProperty;
                    break;
                case OpcElementType.DAAccessPath:
                    result = Strings.DescriptionDAAccessPath;
                    break;
                case OpcElementType.AECategory:
                    result = Strings.DescriptionAECategory;
                    break;
                case OpcElementType.AECategoryCondition:
                    result = Strings.DescriptionAECategoryCondition;
                    break;
                case OpcElementType.AECategorySubcondition:
                    result = Strings.DescriptionAECategorySubcondition;
                    break;
                case OpcElementType.AESourceCondition:
                    result = Strings.DescriptionAESourceCondition;
                    break;
                case OpcElementType.AESourceSubcondition:
                    result = Strings.DescriptionAESourceSubcondition;
                    break;
                case OpcElementType.AEAttribute:
                    result = Strings.DescriptionAEAttribute;
                    break;
                case OpcElementType.AENode:
                    result = Strings.DescriptionAENode;
                    break;
                default:
                    // Unlike GetTitle there is no fallback here, so every element type that is
                    // described must appear in this switch.
                    throw new ArgumentOutOfRangeException(nameof(elementType));
            }
            return result;
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Gets the <see cref="AlarmsAndEvents.EasyAEClient"/> object that was passed to the constructor.
        /// </summary>
        [NotNull]
        public AlarmsAndEvents.EasyAEClient EasyAEClient { get; set; }

        /// <summary>
        /// Gets the <see cref="DataAccess.EasyDAClient"/> object that was passed to the constructor.
        /// </summary>
        [NotNull]
        public DataAccess.EasyDAClient EasyDAClient { get; set; }

        /// <summary>
        /// Gets or sets the desired element type to select.
        /// </summary>
        /// <remarks>
        /// The user will be able to select an element of the desired type, as well as all element types "owned"
        /// by the desired type.
        /// </remarks>
        public OpcElementType SelectElementType { get; set; }

        /// <summary>
        /// Returns the composite browser for the root element.
        /// </summary>
        [NotNull]
        public IBrowseable CreateBrowseable(int rootDepth)
        {
            // Declares a non-null result; both branches assign a browser built above.
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            // Servers
            var serversBrowser = EasyOpcBrowsing.GetServersBrowser(EasyDAClient, EasyAEClient, ServerFamilies);

            // Branch below it depends on what depth we need
            IBrowseable resultBrowsable;

            // If servers lie above the root depth or are not needed for the selected type, only
            // the servers browser is returned, with none of the composite levels.
            if (NeedBrowseElementType(rootDepth, OpcElementType.Server))
            {
                // Machines
                var machines = EnumerableUtilities.GetSingleElementReadOnlyList<Computer>(Computer.Local);
                // Only the local computer is listed as a machine.
                var machinesBrowsable = new RestrictedConstantBrowsable<Computer>(
                    machines, NeedBrowseElementType(rootDepth, OpcElementType.Computer));

                // DA root nodes
                var daRootNodesBrowsable = new RestrictedConstantBrowsable<DataAccess.ServerNodeDescriptors>(
                    DataAccess.ServerNodeDescriptors.Root, NeedBrowseElementType(rootDepth, OpcElementType.DANode));

                // Composite browser for all nodes
                var nodesBrowsable = new UnionBrowseable(serversBrowser, daRootNodesBrowsable);

                // AE categories
                var aeCategoriesBrowsable = new RestrictedConstantBrowsable<AlarmsAndEvents.SpecificRootObjectDescriptor>(
                    EasyAEClient.RootObject, NeedBrowseElementType(rootDepth, OpcElementType.AECategory));

                // Composite browsable for all groups
                var groupsBrowsable = new UnionBrowseable(nodesBrowsable, aeCategoriesBrowsable);

                // Combine machine friendly names and server friendly names together
                var allBrowsable = new UnionBrowseable(machinesBrowsable, groupsBrowsable);

                // Place on top a "machine drop-down" browser - but only if the requested depth is sufficient
                var machineDropDownBrowsable = new RestrictedConstantBrowsable<EnumConstantDescriptor>(
                    EnumConstantDescriptor.MachineDropDown,
                    NeedBrowseElementType(rootDepth, OpcElementType.MachineDropDown));
                // The machine drop-down entry comes first in the union, so it appears ahead of the
                // machines and server groups.
                resultBrowsable = new UnionBrowseable(machineDropDownBrowsable, allBrowsable);
            }
            else
            {
                resultBrowsable = serversBrowser;
            }
            return resultBrowsable;
        }

        /// <summary>
        /// For the specified depth, returns a new node presentation object.
        /// </summary>
        /// <returns>
        /// New node presentation object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public INodePresentation CreateNodePresentation(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();

            // Computers are presented when their depth is at or below the root depth, whereas
            // browsing needs a strictly greater depth.
            var nodePresentation = new OpcNodePresentation(NeedPresentElementType(rootDepth, OpcElementType.Computer));

            return nodePresentation;
        }


        /// <summary>
        /// Returns whether this object needs to browse for the "DA node" or "AE node" type.
        /// </summary>
        public bool GetFiltering()
        {
            // Filtering is needed whenever the selected type lies under DA nodes or AE nodes.
            return IsBrowseable(OpcElementType.DANode) || IsBrowseable(OpcElementType.AENode);
        }

        /// <summary>
        /// Returns whether the node of the specified element type needs to be browsed.
        /// </summary>
        public bool IsBrowseable(OpcElementType elementType)
        {
            // This walks from SelectElementType up through its parents, so a type is browseable if
            // it is the selected type or one of its ancestors. For example, selecting DAProperty
            // makes DAProperty, DANode, Server and Computer browseable.
            for (var type = SelectElementType; type != OpcElementType.None; type = GetParentElementType(type))
            {
                if (elementType == type)
                    return true;
            }
            return false;
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Returns whether the node of the specified element type needs to be browsed.
        /// </summary>
        private bool NeedBrowseElementType(int rootDepth, OpcElementType elementType)
        {
            // The strict comparison means a type is browsed only for levels below the current
            // root.
            return (GetDepth(elementType) > rootDepth) && IsBrowseable(elementType);
        }

        /// <summary>
        /// Returns whether an element of a specified type needs to be presented.
        /// </summary>
        private bool NeedPresentElementType(int rootDepth, OpcElementType elementType)
        {
            return (GetDepth(elementType) >= rootDepth) && IsBrowseable(elementType);
        }

        /// <summary>
        /// Code Contracts checks these after each public member when runtime checking is enabled,
        /// so the public setters must never assign null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(EasyAEClient != null);
            Contract.Invariant(EasyDAClient != null);
        }
        #endregion
    }
}
