using System;
using System.Diagnostics;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Forms.Common.Utilities
{
    /// <summary>
    /// Implements an object that creates <see cref="Control"/> instances that can be used interactively.
    /// </summary>
    internal class ProvideControl : IProvideControl
    {
        /// <summary>
        /// Determines whether the code is executed in design mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _designMode;

        /// <summary>
        /// The type service component, or <c>null</c> for none.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IGetTypeService _getTypeService;

        /// <summary>
        /// The types service component, or <c>null</c> for none.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IGetTypesService _getTypesService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="getTypeService">A component that provides the <see cref="Type"/> given its name, or <c>null</c> for none.</param>
        /// <param name="getTypesService">A component that provides an enumerable of <see cref="Type"/> objects, or <c>null</c> for none.</param>
        /// <param name="designMode"><c>true</c> if in design mode; <c>false</c> otherwise.</param>
        public ProvideControl([CanBeNull] IGetTypeService getTypeService, [CanBeNull] IGetTypesService getTypesService, bool designMode)
        {
            // Either service may be null; both are passed on unchanged when searching for a
            // control.
            _getTypeService = getTypeService;
            _getTypesService = getTypesService;
            _designMode = designMode;
        }

        /// <summary>
        /// Creates the value control that transfers its data via an object source (BindingSource).
        /// </summary>
        /// <param name="controlType">The type of the control to be created.</param>
        /// <param name="elementType">The type of an individual element.</param>
        /// <param name="innerControl">The already existing inner control.</param>
        /// <param name="bindingList">The already existing list instance, to which the binding source is bound.</param>
        public ValueResult CreateObjectSourceControl(Type controlType, Type elementType, object innerControl, object bindingList)
        {
            // The cast throws InvalidCastException if innerControl is not a Control. An empty data
            // member binds the BindingSource to the list itself.
            var userControl = new BindingSourceValueControl
            {
                BindingSource = new BindingSource(bindingList, string.Empty),
                EditType = elementType,
                InnerControl = (Control)innerControl
            };
            return ValueResult.Success(userControl);
        }

        /// <summary>
        /// Finds a control to be used for the specification of a value of a given type.
        /// </summary>
        /// <param name="controlType">The type of the control to be created.</param>
        /// <param name="editType">The type of the value to be set.</param>
        /// <param name="pageId">The code page to be used when the value represents string; use <c>0</c> for the default (ANSI) code page.</param>
        /// <param name="nullable">Whether the value to be set can be null.</param>
        /// <param name="polymorphic">Whether the value to be set can be specified polymorphically, using XML-like tags.</param>
        /// <param name="readWrite">Whether the value to be set can be specified as binary data.</param>
        /// <param name="exportedOnly">The exported only.</param>
        public ValueResult FindSatisfyingValueControl(Type controlType, Type editType, int pageId, bool nullable, bool polymorphic, bool readWrite, bool exportedOnly)
        {
            // All selection is delegated, and pageId 0 selects the default code page.
            return ValueControlUtilities.FirstSatisfyingValueClrControl(controlType, editType, pageId,
                nullable, polymorphic, readWrite, exportedOnly, _getTypeService, _getTypesService, _designMode);
        }
    }
}
