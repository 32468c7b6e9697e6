using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class EventArgs

    /// <summary>
    /// Provides information to the client about a target event that has occured.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DataEventArgs() : this(null, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The <see cref="Data"/> property value.</param>
        /// <param name="targetObject">The <see cref="TargetObject"/> property value.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public DataEventArgs([CanBeNull] object? data, [CanBeNull] object? targetObject)
        {
            // Both values may be null. The parameterless constructor passes null for each, which
            // matches the DefaultValue(null) on both properties.
            Data = data;
            // Both properties have private setters, so the event data cannot be changed after
            // construction.
            this.TargetObject = targetObject;
        }

        /// <summary>
        /// The event data value.
        /// </summary>
        [CanBeNull]
        [Description("The data of the event.")]
        [DefaultValue(null)]
        public object? Data { get; private set; }

        /// <summary>
        /// The object whose linked member is being accessed.
        /// </summary>
        [CanBeNull]
        [Description("The target object of the linking.")]
        [DefaultValue(null)]
        public object? TargetObject { get; private set; }
    }
    #endregion
}
