/*
 * Provides six named call areas as static string properties and registers each one with
 * Call.DefineArea when the class is first touched. Four areas (Configuration, SdkCallback,
 * SdkEnvironment, SdkTarget) are registered as essential, and two (Sdk, SdkMethod) use the
 * DefineArea default.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics
{
    internal static class CallAreas
    {
        [NotNull]
        public static string Configuration
        {
            get
            {
                // Declares a non-null postcondition on the getter's result; each area property
                // below repeats this pattern.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        public static string Sdk
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        public static string SdkCallback
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        public static string SdkEnvironment
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        public static string SdkMethod
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        public static string SdkTarget
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Runs once, before the first access to any member of the class, so every area is defined
        /// before any caller can read its name.
        /// </summary>
        static CallAreas()
        {
            // Passing isEssential true here and for SdkCallback, SdkEnvironment and SdkTarget
            // separates these areas from Sdk and SdkMethod, which take whatever default DefineArea
            // has for that parameter.
            Call.DefineArea(Configuration, isEssential: true);
            Call.DefineArea(Sdk);
            Call.DefineArea(SdkCallback, isEssential: true);
            Call.DefineArea(SdkMethod);
            Call.DefineArea(SdkEnvironment, isEssential: true);
            Call.DefineArea(SdkTarget, isEssential: true);
        }
    }
}
