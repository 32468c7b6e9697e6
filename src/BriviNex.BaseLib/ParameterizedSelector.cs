namespace BriviNex.BaseLib;

/// <summary>
/// Describes how to select a parameterized object: its instance parameters, whether it operates isolated, a
/// differentiator, and the adaptable parameters of the isolated object.
/// </summary>
/// <remarks>
/// This is the name under which the selectors of the OPC clients and subscribers know the
/// <see cref="FlyweightSelector{TInstanceParameters,TAdaptableParameters}"/>; it adds no state of its own.
/// </remarks>
/// <typeparam name="TInstanceParameters">The type of the instance parameters.</typeparam>
/// <typeparam name="TAdaptableParameters">The type of the adaptable parameters.</typeparam>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Describes how to select the object.")]
public class ParameterizedSelector<TInstanceParameters, TAdaptableParameters> :
	FlyweightSelector<TInstanceParameters, TAdaptableParameters>
	where TInstanceParameters : class, ICloneable, new()
	where TAdaptableParameters : class, ICloneable, new()
{
	/// <summary>
	/// Initializes a new instance with default parameters, not isolated, with an empty differentiator.
	/// </summary>
	public ParameterizedSelector()
	{
	}

	/// <summary>
	/// Initializes a new instance with values copied from another instance.
	/// </summary>
	/// <param name="selector">The instance to copy from.</param>
	public ParameterizedSelector([NotNull] ParameterizedSelector<TInstanceParameters, TAdaptableParameters> selector)
		: base(Always.PassThroughNonNull(selector, nameof(selector)))
	{
	}

	/// <summary>
	/// Initializes a new instance from the specified values.
	/// </summary>
	/// <param name="instanceParameters">Instance parameters of the object that should be selected.</param>
	/// <param name="isolated">Determines whether the object should operate isolated from other objects.</param>
	/// <param name="differentiator">An arbitrary string that differentiates the selected object from others with the
	/// same parameters.</param>
	/// <param name="isolatedParameters">Adaptable parameters of the isolated object that should be selected.</param>
	public ParameterizedSelector([NotNull] TInstanceParameters instanceParameters, bool isolated,
		[NotNull] string differentiator, [NotNull] TAdaptableParameters isolatedParameters)
		: base(instanceParameters, isolated, differentiator, isolatedParameters)
	{
	}

	/// <summary>
	/// Sets the object properties back to their defaults.
	/// </summary>
	public void Reset()
	{
		InstanceParameters = new TInstanceParameters();
		Isolated = false;
		Differentiator = string.Empty;
		IsolatedParameters = new TAdaptableParameters();
	}

	/// <summary>
	/// Initializes a new instance from serialized data.
	/// </summary>
	protected ParameterizedSelector([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
	}
}
