using System;

namespace Opc;

/// <summary>
/// A factory that creates server instances.
/// </summary>
interface IFactory : IDisposable
{
    /// <summary>
    /// The factory is IDisposable, so dispose it once no more instances are needed.
    /// </summary>
    IServer CreateInstance(URL url, ConnectData connectData);
}

/// <summary>
/// An asynchronous request.
/// </summary>
interface IRequest
{
    object Handle { get; }
}

/// <summary>
/// A result of an operation.
/// </summary>
interface IResult
{
    ResultID ResultID { get; set; }

    string DiagnosticInfo { get; set; }
}
