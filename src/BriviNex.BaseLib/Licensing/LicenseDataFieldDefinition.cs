using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.ArchiveSerialization;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing;

[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[ComVisible(false)] // Although this class is mostly a regular value class, it is used only internally.
public sealed class LicenseDataFieldDefinition : ICloneable, IMfcArchiveSerialization
{
    #region private

    private uint _type;

    private uint _size;

    #endregion

    private const uint sizeOfWChar = 2;

    [NotNull]
    private string _name;

    [NotNull]
    private string _kind;

    public LicenseDataFieldDefinition([NotNull] string name, uint type, uint size, [NotNull] string kind)
    {
        Always.Requires(!string.IsNullOrEmpty(name), Resource1.DataFieldDefinition_DataFieldDefinition_Name_must_be_neither_null_nor_empty_);
        Always.RequiresNotNull(kind, nameof(kind));

        _name = name;
        Type = type;
        _kind = kind;

        // A nonzero size given by the caller is always kept as is; the per-type default applies
        // only when zero is passed.
        if (size != 0)
        {
            Size = size;
        }
        else
        {
            // Unlisted types, and types 0, 2 and 3, keep a size of zero.
            switch (type)
            {
                case 0x00000004:
                    Size = 4;
                    break;
                case 0x0000000B:
                    Size = 8;
                    break;
                case 0x00000001:
                    // Text fields are sized in bytes at two per character, so this default is a
                    // single character.
                    Size = 2; // Size in BYTEs, not in characters !!!
                    break;
                case 0x00000007:
                    Size = 4;
                    break;
                case 0x00000000:
                case 0x00000002:
                case 0x00000003:
                    break;
            }
        }
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    internal LicenseDataFieldDefinition([NotNull] LicenseDataFieldDefinition licenseDataFieldDefinition)
        : this(Check.PassThroughNonNull(licenseDataFieldDefinition, nameof(licenseDataFieldDefinition)).Name, Check.PassThroughNonNull(licenseDataFieldDefinition, nameof(licenseDataFieldDefinition)).Type, Check.PassThroughNonNull(licenseDataFieldDefinition, nameof(licenseDataFieldDefinition)).Size, Check.PassThroughNonNull(licenseDataFieldDefinition, nameof(licenseDataFieldDefinition)).Kind)
    {
    }

    /// <summary>
    /// Constructs an object, using an MFC archive object.
    /// </summary>
    /// <param name="mfcArchive">MFC archive object.</param>
    internal LicenseDataFieldDefinition([NotNull] MfcArchive mfcArchive)
    {
        // The archive is expected to be in loading mode; the fields are filled from the archive
        // rather than by arguments, and the name checks of the main constructor do not run.
        Serialize(mfcArchive);
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Name
    {
        [Pure]
        get => _name;

        set => _name = Always.PassThroughNonNull(value, nameof(value));
    }

    public uint Type
    {
        [Pure]
        get => _type;
        set => _type = value;
    }

    public uint Size
    {
        [Pure]
        get => _size;
        set => _size = value;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Kind
    {
        [Pure]
        get => _kind;

        set => _kind = Always.PassThroughNonNull(value, nameof(value));
    }

    public void Serialize(MfcArchive ar)
    {
        Always.RequiresNotNull(ar, nameof(ar));
        if (ar.IsLoading())
        {
            // From physical medium.

            ar.Read(out string name);
            ar.Read(out uint type);
            ar.Read(out uint sizeWithBug);
            ar.Read(out string kind);

            Name = name;
            Type = type;
            // Type has to be assigned before this call, because the size conversion and the state
            // check both depend on it.
            SetSizeWithBug(sizeWithBug);
            Kind = kind;
        }
        else
        {
            // To physical medium.

            string name = Name;
            // Archive files store the size of types 1 and 7 in characters and every other type in
            // bytes, so the value is converted before writing.
            uint sizeWithBug = GetSizeWithBug();
            ar.Write(name);
            ar.Write(Type);
            ar.Write(sizeWithBug);
            ar.Write(Kind);
        }
    }

    [Pure]
    [MustUseReturnValue]
    public uint GetSizeWithBug()
    {
        // Client-specified size in a license is sometimes in number of characters, sometimes in number of bytes.
        if (Type is not (0x00000001 or 0x00000007))
            return Size; // Length in bytes (original).

        // Number of characters (actual).
        return Size / sizeOfWChar;

    }

    public void SetSizeWithBug(uint sizeWithBug)
    {
        // A zero size is rejected, so a field with a defaulted size of zero cannot be read back
        // from an archive.
        Always.Requires(sizeWithBug != 0, Resource1.DataFieldDefinition_SetSizeWithBug_sizeWithBug_must_be_non_zero_);
        Always.RequiresState(Type != 0x00000000); // Should not be 'void*' for this to work right.

        // This reverses the halving applied when writing: 5 characters become 10 bytes. The
        // multiplication is unchecked, so values above half of uint.MaxValue wrap around.
        Size = (Type is 0x00000001 or 0x00000007) ?
            sizeWithBug * sizeOfWChar :
            sizeWithBug;
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        // Produces text such as "Serial(1,\"text\",20)", with the size in bytes.
        return $"{Name}({Type},\"{Kind}\",{Size})";
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Creates a deep semantic copy of this object.
    /// </summary>
    [NotNull]
    internal LicenseDataFieldDefinition DeepClone()
    {
        return new LicenseDataFieldDefinition(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
