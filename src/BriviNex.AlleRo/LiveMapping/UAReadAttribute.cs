using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Attribute informing that on-demand binding should read via an OPC UA "Attribute Read" service call on access,
    /// that is, every time the app accesses the member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAReadAttribute : Attribute
    {
        /// <summary>
        /// Default value of the maximum age.
        /// </summary>
        public const double DefaultMaximumAge = Int32.MaxValue;

        ///<summary>
        /// Constructor, initializing the default settings.
        ///</summary>
        public UAReadAttribute()
        {
            // Int32.MaxValue milliseconds, about 24.8 days, is the default maximum age, so an
            // unconfigured read accepts a value of almost any age rather than forcing a fresh read
            // from the device.
            MaximumAge = DefaultMaximumAge;
        }

        /// <summary>
        /// Gets or sets the maximum age of the value for the read operation, in milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public double MaximumAge { get; set; }

        #region Object Invariant

        /// <exclude/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
