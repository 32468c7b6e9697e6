/*
 * Immutable key that pairs a reader group and a dataset reader with a message-type string, and
 * serves as the per-topic state for receive topics. Equality, hashing and ToString all use these
 * three values. The two configuration objects compare by reference and the string compares by
 * value.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
// ReSharper disable PubMemberSameModuleFile
// ReSharper disable FileNamespaceMismatch
#nullable enable

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

[PublicAPI]
internal sealed class ReceiveTopicState
{
    private readonly DataSetReaderDataType _dataSetReaderData;
    private readonly ReaderGroupDataType _readerGroupData;
    private readonly string _uaMessageType;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReceiveTopicState"/> class.
    /// </summary>
    public ReceiveTopicState([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, [NotNull] string uaMessageType)
    {
        _dataSetReaderData = dataSetReaderData;
        _readerGroupData = readerGroupData;
        _uaMessageType = uaMessageType;
    }

    /// <summary>
    /// Both operators go through static object.Equals, which handles null operands before it
    /// reaches the override below.
    /// </summary>
    [PublicAPI]
    public static bool operator ==([CanBeNull] ReceiveTopicState left, [CanBeNull] ReceiveTopicState right) => Equals(left, right);

    [PublicAPI]
    public static bool operator !=([CanBeNull] ReceiveTopicState left, [CanBeNull] ReceiveTopicState right) => !Equals(left, right);

    [NotNull]
    [PublicAPI]
    public DataSetReaderDataType DataSetReaderData => _dataSetReaderData;

    [NotNull]
    [PublicAPI]
    public ReaderGroupDataType ReaderGroupData => _readerGroupData;

    [NotNull]
    [PublicAPI]
    public string UAMessageType => _uaMessageType;

    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so only another ReceiveTopicState can be equal.
        if (obj.GetType() != GetType())
            return false;
        return Equals((ReceiveTopicState) obj);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        return HashCode.Combine(DataSetReaderData, ReaderGroupData, UAMessageType);
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{DataSetReaderData.Name}, {ReaderGroupData.Name}, {UAMessageType}";
    }

    /// <summary>
    /// Two states built from separate reader objects with identical settings are unequal here,
    /// because only the same object instances match.
    /// </summary>
    private bool Equals([NotNull] ReceiveTopicState other)
    {
        return ReferenceEquals(DataSetReaderData, other.DataSetReaderData) && ReferenceEquals(ReaderGroupData, other.ReaderGroupData) && UAMessageType == other.UAMessageType;
    }
}
