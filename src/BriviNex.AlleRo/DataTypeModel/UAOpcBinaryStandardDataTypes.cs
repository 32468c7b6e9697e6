/*
 * Supplies ready-made PrimitiveDataType definitions for the OPC Binary standard data types. Each
 * one pairs a short name with a qualified name, which is the OPC Binary schema namespace followed
 * by a colon and that same short name. It also gives the CLR type that holds the values and a
 * human-readable description. Every property getter builds and returns a fresh object on each
 * access, so callers share no state and changing one returned definition leaves every other
 * untouched. The class keeps no fields, and its properties need no call order and do not depend on
 * one another.
 */
using System;
using System.Runtime.InteropServices;
// ReSharper disable UnusedType.Global
using JetBrains.Annotations;
using BriviNex.BaseLib.DataTypeModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel;

/// <summary>
/// A collection of OPC Binary "Standard Data Type" definitions.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class UAOpcBinaryStandardDataTypes
{
    /// <summary>
    /// Gets the 'Bit' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Bit
    {
        // A new PrimitiveDataType is created on every read, so two reads of Bit yield two distinct
        // objects; compare them by content, never by reference.
        get
        {
            // The second argument is the qualified name: schema namespace, a colon, then the same
            // text as the first argument; when adding a type, keep the short name and the
            // qualified suffix identical.
            var primitiveDataType = new PrimitiveDataType(
                "Bit",
                "http://opcfoundation.org/BinarySchema/:Bit",
                typeof(bool));
            // Description is assigned after construction rather than passed to the constructor, so
            // it is a settable part of the returned copy that a caller may overwrite without
            // affecting later reads.
            primitiveDataType.Description = "A single bit.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Boolean' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Boolean
    {
        // Boolean maps to bool just like Bit, so the CLR type alone cannot tell an 8-bit boolean
        // from a single bit; any code choosing an encoded size must go by the name.
        get
        {
            var primitiveDataType = new PrimitiveDataType(
                "Boolean",
                "http://opcfoundation.org/BinarySchema/:Boolean",
                typeof(bool));
            primitiveDataType.Description = "A two state logical value represented as a 8-bit value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Byte' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Byte
    {
        get
        {
            // Byte maps to the unsigned CLR byte, while SByte below maps to sbyte, matching the
            // signedness given in each description.
            var primitiveDataType = new PrimitiveDataType(
                "Byte",
                "http://opcfoundation.org/BinarySchema/:Byte",
                typeof(byte));
            primitiveDataType.Description = "A 8-bit unsigned integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'ByteString' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType ByteString
    {
        get
        {
            // ByteString maps to byte[]; the length prefix mentioned in the description belongs to
            // the encoded form only, and the CLR array carries its own length.
            var primitiveDataType = new PrimitiveDataType(
                "ByteString",
                "http://opcfoundation.org/BinarySchema/:ByteString",
                typeof(byte[]));
            primitiveDataType.Description = "An array of bytes prefixed by its length.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Char' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Char
    {
        get
        {
            // Char maps to CLR char although its description gives an 8-bit value; WideChar uses
            // the same CLR type, so only the name separates the two widths.
            var primitiveDataType = new PrimitiveDataType(
                "Char",
                "http://opcfoundation.org/BinarySchema/:Char",
                typeof(char));
            primitiveDataType.Description = "A 8-bit character value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'CharArray' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType CharArray
    {
        get
        {
            // CharArray, String, WideCharArray and WideString all map to string; they differ only
            // in name and description, by encoding (UTF-8 or UTF-16) and by length prefix versus
            // null terminator.
            var primitiveDataType = new PrimitiveDataType(
                "CharArray",
                "http://opcfoundation.org/BinarySchema/:CharArray",
                typeof(string));
            primitiveDataType.Description = "A UTF-8 string prefixed by its length in characters.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'DateTime' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType DateTime
    {
        get
        {
            // The CLR type is written as System.DateTime so that, when read, it stands apart from
            // this class's own DateTime property.
            var primitiveDataType = new PrimitiveDataType(
                "DateTime",
                "http://opcfoundation.org/BinarySchema/:DateTime",
                typeof(System.DateTime));
            primitiveDataType.Description = "The number of 100 nanosecond intervals since January 01, 1601.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Double' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Double
    {
        get
        {
            // Double maps to the CLR double, the double precision counterpart of Float below.
            var primitiveDataType = new PrimitiveDataType(
                "Double",
                "http://opcfoundation.org/BinarySchema/:Double",
                typeof(double));
            primitiveDataType.Description = "An IEEE-754 double precision floating point value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Float' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Float
    {
        get
        {
            // Float maps to the CLR float, which is single precision as the description states.
            var primitiveDataType = new PrimitiveDataType(
                "Float",
                "http://opcfoundation.org/BinarySchema/:Float",
                typeof(float));
            primitiveDataType.Description = "An IEEE-754 single precision floating point value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Guid' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Guid
    {
        get
        {
            // The CLR type is written as System.Guid so that, when read, it stands apart from this
            // class's own Guid property.
            var primitiveDataType = new PrimitiveDataType(
                "Guid",
                "http://opcfoundation.org/BinarySchema/:Guid",
                typeof(System.Guid));
            primitiveDataType.Description = "A 128-bit globally unique identifier.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Int16' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Int16
    {
        get
        {
            // The signed integers map by width: Int16 to short, Int32 to int, Int64 to long.
            var primitiveDataType = new PrimitiveDataType(
                "Int16",
                "http://opcfoundation.org/BinarySchema/:Int16",
                typeof(short));
            primitiveDataType.Description = "A 16-bit signed integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Int32' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Int32
    {
        get
        {
            var primitiveDataType = new PrimitiveDataType(
                "Int32",
                "http://opcfoundation.org/BinarySchema/:Int32",
                typeof(int));
            primitiveDataType.Description = "A 32-bit signed integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'Int64' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType Int64
    {
        get
        {
            var primitiveDataType = new PrimitiveDataType(
                "Int64",
                "http://opcfoundation.org/BinarySchema/:Int64",
                typeof(long));
            primitiveDataType.Description = "A 64-bit signed integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'SByte' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType SByte
    {
        get
        {
            // SByte maps to sbyte, the signed 8-bit partner of Byte.
            var primitiveDataType = new PrimitiveDataType(
                "SByte",
                "http://opcfoundation.org/BinarySchema/:SByte",
                typeof(sbyte));
            primitiveDataType.Description = "An 8-bit signed integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'String' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType String
    {
        get
        {
            // String shares the CLR string type with CharArray; per the descriptions, String ends
            // with a null terminator, whereas CharArray is prefixed by its length.
            var primitiveDataType = new PrimitiveDataType(
                "String",
                "http://opcfoundation.org/BinarySchema/:String",
                typeof(string));
            primitiveDataType.Description = "A UTF-8 null terminated string value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'UInt16' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType UInt16
    {
        get
        {
            // The unsigned integers map by width: UInt16 to ushort, UInt32 to uint, UInt64 to
            // ulong.
            var primitiveDataType = new PrimitiveDataType(
                "UInt16",
                "http://opcfoundation.org/BinarySchema/:UInt16",
                typeof(ushort));
            primitiveDataType.Description = "A 16-bit unsigned integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'UInt32' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType UInt32
    {
        get
        {
            var primitiveDataType = new PrimitiveDataType(
                "UInt32",
                "http://opcfoundation.org/BinarySchema/:UInt32",
                typeof(uint));
            primitiveDataType.Description = "A 32-bit unsigned integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'UInt64' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType UInt64
    {
        get
        {
            var primitiveDataType = new PrimitiveDataType(
                "UInt64",
                "http://opcfoundation.org/BinarySchema/:UInt64",
                typeof(ulong));
            primitiveDataType.Description = "A 64-bit unsigned integer.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'WideChar' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType WideChar
    {
        get
        {
            // WideChar maps to the same CLR char as Char; per the descriptions, this one is the
            // 16-bit form.
            var primitiveDataType = new PrimitiveDataType(
                "WideChar",
                "http://opcfoundation.org/BinarySchema/:WideChar",
                typeof(char));
            primitiveDataType.Description = "A 16-bit character value.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'WideCharArray' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType WideCharArray
    {
        get
        {
            // WideCharArray is the UTF-16 counterpart of CharArray: prefixed by its length in
            // characters, also mapped to string.
            var primitiveDataType = new PrimitiveDataType(
                "WideCharArray",
                "http://opcfoundation.org/BinarySchema/:WideCharArray",
                typeof(string));
            primitiveDataType.Description = "A UTF-16 string prefixed by its length in characters.";
            return primitiveDataType;
        }
    }

    /// <summary>
    /// Gets the 'WideString' data type definition.
    /// </summary>
    [NotNull]
    public static PrimitiveDataType WideString
    {
        get
        {
            // WideString is the UTF-16 counterpart of String: null terminated, also mapped to
            // string.
            var primitiveDataType = new PrimitiveDataType(
                "WideString",
                "http://opcfoundation.org/BinarySchema/:WideString",
                typeof(string));
            primitiveDataType.Description = "A UTF-16 null terminated string value.";
            return primitiveDataType;
        }
    }
}
