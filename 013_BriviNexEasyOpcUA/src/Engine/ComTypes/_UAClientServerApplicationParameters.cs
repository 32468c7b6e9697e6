using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Com = System.Runtime.InteropServices.ComTypes;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Administration;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#pragma warning disable 1591

// ReSharper disable InconsistentNaming
/// <include file='DocComments.xml' path='EasyOpc/UA/Engine/ComTypes/_UAClientServerApplicationParameters/Documentation/*'/>
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[Guid("D40C74F9-4901-41FC-ACC0-50704FFA0E21")]
[ContractClass(typeof(Infrastructure._UAClientServerApplicationParametersContract))]
[ComVisible(true)]
public interface _UAClientServerApplicationParameters
{
    /// <summary />
    [DispId(1)]
    string DisplayString { get; }

    /// <summary />
    [DispId(2)]
    string StandardName { get; set; }

    /// <summary />
    [DispId(3)]
    string HostNamesString { get; set; }

    /// <summary />
    [DispId(4)]
    string ApplicationUriTemplateString { get; set; }
    
    /// <summary />
    [DispId(5)]
    string InstanceCertificatePrivateKeyPassword { get; set; }

    /// <summary />
    [DispId(6)]
    string FindInstanceCertificatePrivateKeyPassword([MarshalAs(UnmanagedType.LPWStr)] string certificateSubId);

    /// <summary />
    Type GetType();
}
// ReSharper restore InconsistentNaming

#pragma warning restore 1591
}
