namespace BriviNex.BaseLib;

/// <summary>
/// The part of <see cref="ObjectDescriptor"/> that keeps its segment properties (<see cref="ObjectDescriptor.MachineName"/>,
/// <see cref="ObjectDescriptor.ProgId"/>, <see cref="ObjectDescriptor.Clsid"/>, <see cref="ObjectDescriptor.ClsidString"/>,
/// <see cref="ObjectDescriptor.ObjectId"/>, <see cref="ObjectDescriptor.ServerClass"/>) and the URL string in step.
/// </summary>
/// <remarks>
/// The URL string holds the data: the machine name is its host, and the ProgID and {CLSID} are the segments of its path
/// (in this order; other path segments are kept after them). A change of a segment property updates the other segment
/// properties and the URL string; a change of the URL string updates the segment properties. The update counters stop
/// the updates from re-entering each other.
/// </remarks>
partial class ObjectDescriptor
{
	/// <summary>
	/// The number of updates of the URL string (or from it) in progress.
	/// </summary>
	[NonSerialized]
	private int _updatingUrl;

	/// <inheritdoc />
	protected override void OnPropertyChanged(string propertyName)
	{
		base.OnPropertyChanged(propertyName);
		// A URL string set directly (e.g. through DescriptorString) is parsed into the segment properties.
		if ((propertyName == nameof(UrlString)) && (_updatingUrl == 0))
			SyncSegmentsFromUri();
	}

	/// <summary>
	/// Updates the segment properties from the URL string, without updating the URL string back.
	/// </summary>
	private void SyncSegmentsFromUri()
	{
		_updatingUrl++;
		try
		{
			UpdateSegmentsFromUri();
		}
		finally
		{
			_updatingUrl--;
		}
	}

	private void OnClsidChange(Guid oldValue)
	{
		_updatingClsid++;
		try
		{
			UpdateClsidStringFromClsid();
		}
		finally
		{
			_updatingClsid--;
		}
		OnSegmentsChange();
	}

	private void OnClsidChangeFromClsidString()
	{
		_updatingClsidString++;
		try
		{
			// An empty CLSID string means no CLSID.
			if (_clsidString.Length == 0)
				Clsid = DefaultClsid;
			else
				UpdateClsidFromClsidString();
		}
		finally
		{
			_updatingClsidString--;
		}
		OnSegmentsChange();
	}

	private void OnMachineNameChange()
	{
		if (_updatingUrl != 0)
			return;
		_updatingUrl++;
		try
		{
			Host = _machineName;
		}
		finally
		{
			_updatingUrl--;
		}
	}

	private void OnObjectIdChange()
	{
		_updatingObjectId++;
		try
		{
			UpdateSegmentsFromObjectId();
		}
		finally
		{
			_updatingObjectId--;
		}
		OnSegmentsChange();
	}

	private void OnProgIdChange()
	{
		OnSegmentsChange();
	}

	private void OnServerClassChange()
	{
		_updatingServerClass++;
		try
		{
			UpdateSegmentsFromServerClass();
		}
		finally
		{
			_updatingServerClass--;
		}
		OnSegmentsChange();
	}

	/// <summary>
	/// Updates the properties made of the ProgID and CLSID segments, and (unless the segments come from it) the URL string.
	/// </summary>
	private void OnSegmentsChange()
	{
		_updatingObjectId++;
		try
		{
			UpdateObjectIdFromSegments();
		}
		finally
		{
			_updatingObjectId--;
		}

		_updatingServerClass++;
		try
		{
			UpdateServerClassFromSegments();
		}
		finally
		{
			_updatingServerClass--;
		}

		if (_updatingUrl != 0)
			return;
		_updatingUrl++;
		try
		{
			UpdatePathFromSegments();
		}
		finally
		{
			_updatingUrl--;
		}
	}

	/// <summary>
	/// Parses the path of the URL string into the ProgID, the CLSID and the other segments.
	/// </summary>
	private void ParseUriSegments([NotNull] out string progId, out Guid clsid,
		[NotNull] out IEnumerable<string> uninterpretedSegments)
	{
		// A URL string without a scheme (e.g. a bare ProgID) is a path in itself.
		string path = ((Scheme is null) ? UrlString : Path) ?? "";
		string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(Uri.UnescapeDataString)
			.ToArray();
		ParseSegmentList(segments, out progId, out clsid, out uninterpretedSegments);
	}

	/// <summary>
	/// Interprets segments: the first one in the "{CLSID}" form gives the CLSID, the first other non-empty one gives
	/// the ProgID; the rest are not interpreted.
	/// </summary>
	private static void ParseSegmentList([NotNull] IEnumerable<string> segments, [NotNull] out string progId,
		out Guid clsid, [NotNull] out IEnumerable<string> uninterpretedSegments)
	{
		progId = DefaultProgId;
		clsid = DefaultClsid;
		bool hasClsid = false;
		var uninterpreted = new List<string>();
		foreach (string segment in segments)
		{
			if (string.IsNullOrEmpty(segment))
				continue;
			if (!hasClsid && TryParseClsidFormOfServerClass(segment, out Guid segmentClsid))
			{
				clsid = segmentClsid;
				hasClsid = true;
			}
			else if (progId.Length == 0)
				progId = segment;
			else
				uninterpreted.Add(segment);
		}
		uninterpretedSegments = uninterpreted;
	}

	/// <summary>
	/// Shortens URL strings of object descriptors.
	/// </summary>
	private static class UriUtilityProxy
	{
		/// <summary>
		/// Removes the default scheme (and the "//" before the authority) from the URL string; URL strings with other
		/// schemes stay as they are.
		/// </summary>
		[NotNull]
		public static string ShortenUrlString([NotNull] string urlString)
		{
			string prefix = DefaultScheme + ":";
			if (!urlString.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				return urlString;
			string rest = urlString.Substring(prefix.Length);
			return rest.StartsWith("//", StringComparison.Ordinal) ? rest.Substring(2) : rest;
		}
	}

	/// <summary>
	/// Compares object descriptors.
	/// </summary>
	private static class ObjectUtility
	{
		/// <summary>
		/// Determines whether two object descriptors are equal: the segment properties all come from the URL string,
		/// so the endpoint data (URL string, alias and network security) decide.
		/// </summary>
		public static bool GeneratedEquals([NotNull] ObjectDescriptor first, [NotNull] ObjectDescriptor second) =>
			first.Equals((EndpointDescriptor)second);
	}
}
