using System;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// Provides details about how a dynamic member (field or property) of type <see cref="ServerDescriptor"/> is to be mapped
	/// from an OPC DA or OPC XML-DA server, when not done automatically.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Event | System.AttributeTargets.Field | System.AttributeTargets.Method |
	                       System.AttributeTargets.Property)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class ServerAttribute : Attribute
	{
		/// <summary>
		/// The default value of <see cref="MachineName"/>.
		/// </summary>
		public const string DefaultMachineName = "";

		/// <summary>
		/// The default value of <see cref="ServerClass"/>.
		/// </summary>
		public const string DefaultServerClass = "";

		/// <summary>
		/// The default value of <see cref="UrlString"/>.
		/// </summary>
		public const string DefaultUrlString = "dcom:";

		/// <summary>
		/// Parameterless constructor.
		/// </summary>
		public ServerAttribute()
		{
			// All three properties start non-null. UrlString starts as DefaultUrlString, and the
			// mapping context gives a non-null UrlString precedence over MachineName and
			// ServerClass.
			this.MachineName = DefaultMachineName;
			this.ServerClass = DefaultServerClass;
			this.UrlString = DefaultUrlString;
		}

		/// <summary>
		/// Name of the (OPC-DCOM) machine part of the destination for mapping (optional).
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.BaseLib.ValueDomains.MachineNameValueDomain))]
		public string? MachineName { get; set; }

		/// <summary>
		/// OPC-DCOM server class that is the destination of mapping (required).
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		public string? ServerClass { get; set; }

		/// <summary>
		/// URL string instead of specifying individual parameters, when initializing OPC server to be mapped (optional).
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		public string? UrlString { get; set; }
	}
}
