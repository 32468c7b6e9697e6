/*
 * Carries the server data ComRegistrar.RegisterObject writes: AppId names the AppID key and value,
 * and LocalServer32 picks the server key.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComInterop.Database
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComServerRegistration
    {
        #region Public constructors

        public ComServerRegistration()
        { }

        #endregion


        #region Public properties

        public Guid AppId { get; set; }

        /// <summary>
        /// Null makes RegisterObject create an empty InprocServer32 key instead.
        /// </summary>
        [CanBeNull]
        public string LocalServer32 { get; set; }

        #endregion
    }
}
