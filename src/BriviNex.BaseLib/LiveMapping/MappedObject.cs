namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Is an object "wrapper" used to return an enumeration of mappings or a parent object when
    /// reading a meta-value.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Is used as a class of the result object when reading a meta-value, namely <see cref="MetaName.Mappings"/>
    /// and <see cref="MetaName.Parent"/>, and is determined by the <see cref="MetaMemberAttribute"/> attribute.
    /// </para>
    /// </remarks>
    /// <seealso cref="MetaName"/>
    /// <seealso cref="MetaMemberAttribute"/>
    /// <threadsafety static="true" instance="false"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MappedObject
    {
        /// <summary>
        /// Gets or sets the mappings.
        /// </summary>
        /// <value>
        /// The mappings.
        /// </value>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [Description("An enumeration of mappings defined directly on the target object.")]
        [MetaMember("Mappings")]
        public IEnumerable<AbstractMapping> Mappings { get; set; }

        /// <summary>
        /// Gets or sets the object to which a target mapped object is tied.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A reference to the parent target object; null if none.")]
        [MetaMember("Parent")]
        public object Parent { get; set; }
    }
}
