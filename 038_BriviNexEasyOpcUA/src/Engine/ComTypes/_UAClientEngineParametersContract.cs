// System
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security.Principal;
using JetBrains.Annotations;

// BriviNex
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Contract class for the _UAClientEngineParameters interface, using System.Diagnostics.Contracts:
/// its bodies only call contract helpers and return placeholder nulls, and the contract tooling
/// applies these conditions to implementations of the interface. Getters for certificate stores,
/// subject, names, URI strings and software certificates must return non-null values. RetrialDelay
/// and ReconnectionPeriod setters require positive values. Members left abstract carry no
/// conditions.
/// </summary>
[ContractClassFor(typeof(_UAClientEngineParameters))]
internal abstract class _UAClientEngineParametersContract : _UAClientEngineParameters
{
    public abstract string DisplayString { get; }
    public abstract string StandardName { get; set; }

    public object Clone()
    {
        // The null return exists only so the method compiles; the condition stated is that an
        // implementation's Clone never returns null.
        ContractUtils.EnsuresNotNullResult<object>();
        return null;
    }

    public abstract bool AllowCertificatePrompt { get; set; }

    public string ApplicationCertificateStore
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    public string ApplicationCertificateSubject
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    public string ApplicationName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    public string ApplicationUriString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    /// <summary>
    /// Abstract, like the other abstract members, so no condition is placed on
    /// ConfigurationSources.
    /// </summary>
    public abstract UAConfigurationSources ConfigurationSources { get; set; }

    public string ProductUriString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    public int RetrialDelay
    {
        // Zero and negative values fail with ArgumentOutOfRangeException; for example 0 is
        // rejected and 1 is accepted.
        set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
    }

    public int ReconnectionPeriod
    {
        // Same positive-only rule as RetrialDelay, so a period of -5 or 0 is rejected.
        set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
    }

    public PkiCertificateCollection SoftwareCertificates
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<PkiCertificateCollection>();
            return null;
        }
    }

    public string TrustedPeersCertificateStore
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }

    public abstract bool UseParallelNotifier { get; set; }

    /// <summary>
    /// Forwards the interface's GetType to the object's own GetType, so it reports the runtime
    /// type.
    /// </summary>
    Type _UAClientEngineParameters.GetType()
    {
        return GetType();
    }
}
}
