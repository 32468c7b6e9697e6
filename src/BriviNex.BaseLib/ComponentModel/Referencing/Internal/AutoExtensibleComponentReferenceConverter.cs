/*
 * Extends the reference converter for T with converters found at run time in presentation
 * assemblies that are already loaded. It keeps two lazily built static caches: a single WPF
 * converter, looked for only in particular host AppDomains, and a list of extensible converters.
 * Each cache is built once under a shared lock, guarded by a volatile flag that is checked both
 * before and after locking. The conversion methods ask the WPF converter first, and only when
 * context is null. For the From direction they then ask the extensible list, and in all cases they
 * finally fall back to ReferenceConverter.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AutoExtensibleComponentReferenceConverter<T> : ComponentReferenceConverter<T>
{
	/// <summary>
	/// One lock guards both caches. Static fields of a generic class exist per constructed type, so
	/// each T has its own lock, flags and caches.
	/// </summary>
	[NotNull]
	private static readonly object ExtensibleConvertersLocker = new object();

	/// <summary>
	/// Set only after the array is stored, so a reader that sees true also sees the array. An
	/// exception during the scan leaves the flag false, and the next access retries.
	/// </summary>
	private static volatile bool _extensibleConvertersRetrieved;

	[CanBeNull, ItemNotNull]
	private static TypeConverter[] _extensibleConverters;

	private static volatile bool _wpfComponentReferenceConverterRetrieved;

	[CanBeNull]
	private static TypeConverter _wpfComponentReferenceConverter;

	[UsedImplicitly]
	private static void ClassInvariant()
	{
	}


	[CanBeNull]
	private static TypeConverter WpfComponentReferenceConverter
	{
		get
		{
			if (! _wpfComponentReferenceConverterRetrieved)
			{
				lock (ExtensibleConvertersLocker)
				{
					if (! _wpfComponentReferenceConverterRetrieved)
					{
						// The search runs only when the AppDomain friendly name is one of two
						// values, the second compared ignoring case. In any other domain the flag
						// is still set, and the property stays null for good.
						if (string.Equals(AppDomain.CurrentDomain.FriendlyName, "DefaultDomain", StringComparison.Ordinal) ||
						    string.Equals(AppDomain.CurrentDomain.FriendlyName, "WpfSurface.exe", StringComparison.OrdinalIgnoreCase))
						{
							Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
							bool baseLibDesignToolsFound = false;
							Type designToolsFactoryType = null;
							foreach (Assembly assembly in assemblies)
							{
								if (assembly != null)
								{
									// An assembly matches either by its bare simple name or by a
									// full display name that starts with that name and a comma.
									// The comma keeps assemblies that merely share the prefix from
									// matching.
									if (string.Equals(assembly.FullName, "BriviNex.BaseLibPresentation.DesignTools", StringComparison.Ordinal) ||
									    assembly.FullName.StartsWith("BriviNex.BaseLibPresentation.DesignTools,", StringComparison.Ordinal) ||
									    string.Equals(assembly.FullName, "BriviNex.BaseLibPresentation", StringComparison.Ordinal) ||
									    assembly.FullName.StartsWith("BriviNex.BaseLibPresentation,", StringComparison.Ordinal) ||
									    string.Equals(assembly.FullName, "VS-BriviNex.BaseLibPresentation", StringComparison.Ordinal) ||
									    assembly.FullName.StartsWith("VS-BriviNex.BaseLibPresentation,", StringComparison.Ordinal))
									{
										baseLibDesignToolsFound = true;
										foreach (Type type in assembly.GetTypes())
										{
											if (type != null)
											{
												if (string.Equals(type.Name, "WpfComponentReferenceConverter", StringComparison.Ordinal))
												{
													designToolsFactoryType = type;
													break;
												}
											}
										}
										// The scan stops at the first matching assembly whether or
										// not it held the type, so a converter in a later matching
										// assembly is never found.
										break;
									}
								}
							}
							if (baseLibDesignToolsFound)
							{
								if (designToolsFactoryType != null)
								{
									// The type must have a public (Type, bool) constructor, which
									// receives typeof(T) and true. A missing constructor or a
									// result that is not a TypeConverter leaves the cache null.
									if (designToolsFactoryType.GetConstructor(new Type[]{typeof(Type), typeof(bool)})?.Invoke(new object[]{typeof(T), true}) is
									    TypeConverter typeConverter)
									{
										_wpfComponentReferenceConverter = typeConverter;
									}
								}
							}
						}
						// Set even when nothing was found, so the scan runs once per T and
						// assemblies loaded later are never seen.
						_wpfComponentReferenceConverterRetrieved = true;
					}
				}
			}
			return _wpfComponentReferenceConverter;
		}
	}


	[CanBeNull, ItemNotNull]
	private static TypeConverter[] ExtensibleConverters
	{
		get
		{
			if (! _extensibleConvertersRetrieved)
			{
				lock (ExtensibleConvertersLocker)
				{
					if (! _extensibleConvertersRetrieved)
					{
						var typeConverterList = new List<TypeConverter>();
						foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
						{
							if (assembly != null)
							{
								// Unlike the WPF lookup, this scans every matching assembly, and
								// no AppDomain name condition applies.
								if (string.Equals(assembly.FullName, "BriviNex.BaseLibPresentation", StringComparison.Ordinal) ||
								    assembly.FullName.StartsWith("BriviNex.BaseLibPresentation,", StringComparison.Ordinal) ||
								    string.Equals(assembly.FullName, "BriviNex.BaseLibPresentation.DesignTools", StringComparison.Ordinal) ||
								    assembly.FullName.StartsWith("BriviNex.BaseLibPresentation.DesignTools,", StringComparison.Ordinal) ||
								    string.Equals(assembly.FullName, "VS-BriviNex.BaseLibPresentation", StringComparison.Ordinal) ||
								    assembly.FullName.StartsWith("VS-BriviNex.BaseLibPresentation,", StringComparison.Ordinal))
								{
									foreach (Type type in assembly.GetTypes())
									{
										if (type != null)
										{
											if (type.Name.EndsWith("AutoExtensibleComponentReferenceConverter", StringComparison.Ordinal))
											{
												// Candidates need a public constructor taking a
												// single Type, which receives typeof(T). Types
												// without one are skipped silently.
												if (type.GetConstructor(new Type[]{typeof(Type)})?.Invoke(new object[]{typeof(T)}) is TypeConverter
												    extensibleConverter)
												{
													typeConverterList.Add(extensibleConverter);
												}
											}
										}
									}
								}
							}
						}
						// Stored as an array, empty rather than null when nothing matched. Its
						// order follows assembly and type enumeration, and that order decides
						// which converter answers first.
						_extensibleConverters = typeConverterList.ToArray();
						_extensibleConvertersRetrieved = true;
					}
				}
			}
			return _extensibleConverters;
		}
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		Always.RequiresNotNull(sourceType, nameof(sourceType));

		// The WPF converter is consulted only without a descriptor context, and is itself called
		// with a null context.
		if (context == null)
		{
			// We can only do this when not in display site.
			TypeConverter wpfComponentReferenceConverter = WpfComponentReferenceConverter;
			if (wpfComponentReferenceConverter != null)
			{
				if (wpfComponentReferenceConverter.CanConvertFrom(null, sourceType))
					return true;
			}
		}

		{
			TypeConverter[] extensibleConverters = ExtensibleConverters;
			if (extensibleConverters != null)
			{
				foreach (TypeConverter extensibleConverter in extensibleConverters)
				{
					if (extensibleConverter.CanConvertFrom(context, sourceType))
						return true;
				}
			}
		}

		return base.CanConvertFrom(context, sourceType);
	}

	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// A null value skips every added converter and goes straight to ReferenceConverter.
		if (value != null)
		{
			if (context == null)
			{
				// We can only do this when not in display site.
				TypeConverter wpfComponentReferenceConverter = WpfComponentReferenceConverter;
				if (wpfComponentReferenceConverter != null)
				{
					if (wpfComponentReferenceConverter.CanConvertFrom(context, value.GetType()))
					{
						object result = wpfComponentReferenceConverter.ConvertFrom(context, culture, value);
						// A null result counts as a miss, so the next converter, and finally the
						// base class, still get a chance.
						if (result != null)
							return result;
					}
				}
			}

			{
				TypeConverter[] extensibleConverters = ExtensibleConverters;
				if (extensibleConverters != null)
				{
					foreach (TypeConverter extensibleConverter in extensibleConverters)
					{
						if (extensibleConverter.CanConvertFrom(context, value.GetType()))
						{
							object result = extensibleConverter.ConvertFrom(context, culture, value);
							if (result != null)
								return result;
						}
					}
				}
			}
		}

		return base.ConvertFrom(context, culture, value);
	}

	public override bool CanConvertTo(ITypeDescriptorContext context, [CanBeNull] Type destinationType)
	{
		if (context == null)
		{
			// We can only do this when not in display site.
			TypeConverter wpfComponentReferenceConverter = WpfComponentReferenceConverter;
			if (wpfComponentReferenceConverter != null)
			{
				if (wpfComponentReferenceConverter.CanConvertTo(null, destinationType))
					return true;
			}
		}

		// Unlike the From direction, the extensible converters are not asked here or in ConvertTo.
		return base.CanConvertTo(context, destinationType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		Always.RequiresNotNull(destinationType, nameof(destinationType));

		if (context == null)
		{
			// We can only do this when not in display site.
			TypeConverter wpfComponentReferenceConverter = WpfComponentReferenceConverter;
			if (wpfComponentReferenceConverter != null)
			{
				if (wpfComponentReferenceConverter.CanConvertTo(null, destinationType))
				{
					object result = wpfComponentReferenceConverter.ConvertTo(null, culture, value, destinationType);
					if (result != null)
						return result;
				}
			}
		}

		return base.ConvertTo(context, culture, value, destinationType);
	}
}
}
