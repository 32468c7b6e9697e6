// Stand-in for a UA server with files (not the real library): FileType objects (Open, Read, Write, GetPosition,
// SetPosition, Close over a stream, each method named by its FileType declaration) and a node manager that serves a
// host directory as the FileDirectoryType object "FileSystem" under the Objects folder (CreateDirectory, CreateFile,
// DeleteFileSystemObject, MoveOrCopy change the directory on disk and the nodes with it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Opc.Ua.Server
{
/// <summary>An object of FileType over the streams that a delegate opens (for reading, or for reading and writing).</summary>
public class FileState : BaseObjectState
{
    private const byte Read = 1, Write = 2, EraseExisting = 4, Append = 8;
    private readonly Dictionary<uint, (Stream Stream, byte Mode)> m_handles = new Dictionary<uint, (Stream, byte)>();
    private readonly PropertyState<ushort> m_openCount;
    private readonly bool m_writable;
    private readonly Func<bool, Stream> m_open;
    private uint m_lastHandle;

    public FileState(NodeState parent, NodeId nodeId, QualifiedName browseName, bool writable, Func<long> length, Func<bool, Stream> open) : base(parent)
    {
        m_writable = writable;
        m_open = open;
        NodeId = nodeId;
        BrowseName = browseName;
        DisplayName = new LocalizedText(browseName.Name);
        TypeDefinitionId = new NodeId(11575u); // FileType
        ReferenceTypeId = ReferenceTypeIds.HasComponent;
        Property("Size", 0ul).OnSimpleReadValue = (ISystemContext context, NodeState node, ref object value) =>
        {
            value = (ulong)length();
            return ServiceResult.Good;
        };
        Property("Writable", writable);
        Property("UserWritable", writable);
        m_openCount = Property<ushort>("OpenCount", 0);
        var handle = MethodStates.Argument("FileHandle", DataTypeIds.UInt32);
        MethodStates.Add(this, "Open", new NodeId(11580u), new[] { MethodStates.Argument("Mode", DataTypeIds.Byte) }, new[] { handle }, (inputs, outputs) =>
        {
            var result = Open((byte)inputs[0], out var fileHandle);
            outputs[0] = fileHandle;
            return result;
        });
        MethodStates.Add(this, "Close", new NodeId(11583u), new[] { handle }, new Argument[0], (inputs, outputs) =>
        {
            if (!m_handles.TryGetValue((uint)inputs[0], out var opened)) return StatusCodes.BadInvalidArgument;
            m_handles.Remove((uint)inputs[0]);
            opened.Stream.Dispose();
            m_openCount.Value = (ushort)m_handles.Count;
            return ServiceResult.Good;
        });
        MethodStates.Add(this, "Read", new NodeId(11585u), new[] { handle, MethodStates.Argument("Length", DataTypeIds.Int32) },
            new[] { MethodStates.Argument("Data", DataTypeIds.ByteString) }, (inputs, outputs) =>
        {
            if (!m_handles.TryGetValue((uint)inputs[0], out var opened) || (int)inputs[1] <= 0) return StatusCodes.BadInvalidArgument;
            if ((opened.Mode & Read) == 0) return StatusCodes.BadInvalidState;
            var data = new byte[(int)Math.Min((int)inputs[1], Math.Max(0, opened.Stream.Length - opened.Stream.Position))];
            int count = 0;
            for (int n; count < data.Length && (n = opened.Stream.Read(data, count, data.Length - count)) > 0;) count += n;
            outputs[0] = count == data.Length ? data : data.Take(count).ToArray();
            return ServiceResult.Good;
        });
        MethodStates.Add(this, "Write", new NodeId(11588u), new[] { handle, MethodStates.Argument("Data", DataTypeIds.ByteString) }, new Argument[0], (inputs, outputs) =>
        {
            if (!m_handles.TryGetValue((uint)inputs[0], out var opened)) return StatusCodes.BadInvalidArgument;
            if ((opened.Mode & Write) == 0) return StatusCodes.BadInvalidState;
            var data = (byte[])inputs[1] ?? new byte[0];
            opened.Stream.Write(data, 0, data.Length);
            return ServiceResult.Good;
        });
        MethodStates.Add(this, "GetPosition", new NodeId(11590u), new[] { handle }, new[] { MethodStates.Argument("Position", DataTypeIds.UInt64) }, (inputs, outputs) =>
        {
            if (!m_handles.TryGetValue((uint)inputs[0], out var opened)) return StatusCodes.BadInvalidArgument;
            outputs[0] = (ulong)opened.Stream.Position;
            return ServiceResult.Good;
        });
        MethodStates.Add(this, "SetPosition", new NodeId(11593u), new[] { handle, MethodStates.Argument("Position", DataTypeIds.UInt64) }, new Argument[0], (inputs, outputs) =>
        {
            if (!m_handles.TryGetValue((uint)inputs[0], out var opened)) return StatusCodes.BadInvalidArgument;
            opened.Stream.Position = (long)Math.Min((ulong)inputs[1], (ulong)opened.Stream.Length);
            return ServiceResult.Good;
        });
    }

    /// <summary>Opens the file in a mode of FileType's Open (Read 1, Write 2, EraseExisting 4, Append 8), giving the handle.</summary>
    public ServiceResult Open(byte mode, out uint fileHandle)
    {
        fileHandle = 0;
        if (mode == 0 || (mode & ~0x0F) != 0 || ((mode & (EraseExisting | Append)) != 0 && (mode & Write) == 0)) return StatusCodes.BadInvalidArgument;
        if ((mode & Write) != 0 && !m_writable) return StatusCodes.BadNotWritable;
        if ((mode & Write) != 0 && m_handles.Count > 0) return StatusCodes.BadInvalidState;
        if (m_handles.Values.Any(h => (h.Mode & Write) != 0)) return StatusCodes.BadNotReadable;
        var stream = m_open((mode & Write) != 0);
        if ((mode & EraseExisting) != 0) stream.SetLength(0);
        if ((mode & Append) != 0) stream.Seek(0, SeekOrigin.End);
        m_handles[fileHandle = ++m_lastHandle] = (stream, mode);
        m_openCount.Value = (ushort)m_handles.Count;
        return ServiceResult.Good;
    }

    /// <summary>Whether the file has open handles.</summary>
    public bool IsOpen => m_handles.Count > 0;

    /// <summary>Closes the handles still open.</summary>
    public void CloseAll()
    {
        foreach (var opened in m_handles.Values) opened.Stream.Dispose();
        m_handles.Clear();
        m_openCount.Value = 0;
    }

    private PropertyState<T> Property<T>(string name, T value)
    {
        var property = new PropertyState<T>(this)
        {
            NodeId = new NodeId(NodeId.Identifier + "#" + name, NodeId.NamespaceIndex), BrowseName = new QualifiedName(name),
            DisplayName = new LocalizedText(name), Value = value,
        };
        AddChild(property);
        return property;
    }
}

/// <summary>Serves a host directory as the FileDirectoryType object "FileSystem" organized by the Objects folder.</summary>
public class FileSystemNodeManager : CustomNodeManager2
{
    private static readonly NodeId FileDirectoryType = new NodeId(13353u);
    private readonly string m_rootPath;

    public FileSystemNodeManager(IServerInternal server, ApplicationConfiguration configuration, string namespaceUri, string rootPath)
        : base(server, configuration, namespaceUri)
    {
        m_rootPath = Path.GetFullPath(rootPath);
    }

    public override void CreateAddressSpace(IDictionary<NodeId, IList<IReference>> externalReferences)
    {
        lock (Lock)
        {
            Directory.CreateDirectory(m_rootPath);
            var root = Node(null, m_rootPath);
            root.AddReference(ReferenceTypeIds.Organizes, true, ObjectIds.ObjectsFolder);
            AddExternalReference(ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, false, root.NodeId, externalReferences);
            AddPredefinedNode(SystemContext, root);
        }
    }

    public override void DeleteAddressSpace()
    {
        lock (Lock)
            foreach (var file in PredefinedNodes.Values.OfType<FileState>()) file.CloseAll();
        base.DeleteAddressSpace();
    }

    /// <summary>The node of a directory (with its contents) or a file; the root directory is "FileSystem".</summary>
    private BaseObjectState Node(NodeState parent, string path)
    {
        var relativePath = path.Substring(m_rootPath.Length).Replace(Path.DirectorySeparatorChar, '/');
        var nodeId = new NodeId("FileSystem" + relativePath, NamespaceIndex);
        var browseName = parent == null ? new QualifiedName("FileSystem") : new QualifiedName(Path.GetFileName(path), NamespaceIndex);
        if (File.Exists(path))
            return new FileState(parent, nodeId, browseName, true, () => new FileInfo(path).Length,
                write => new FileStream(path, FileMode.Open, write ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite)) { Handle = path };
        var directory = new FolderState(parent) { NodeId = nodeId, BrowseName = browseName, DisplayName = new LocalizedText(browseName.Name), TypeDefinitionId = FileDirectoryType, Handle = path };
        var name = MethodStates.Argument("Name", DataTypeIds.String);
        var objectId = MethodStates.Argument("ObjectId", DataTypeIds.NodeId);
        MethodStates.Add(directory, "CreateDirectory", new NodeId(13355u), new[] { name }, new[] { objectId }, (inputs, outputs) =>
            Create(directory, (string)inputs[0], target => Directory.CreateDirectory(target), outputs, false));
        MethodStates.Add(directory, "CreateFile", new NodeId(13358u), new[] { name, MethodStates.Argument("RequestFileOpen", DataTypeIds.Boolean) },
            new[] { objectId, MethodStates.Argument("FileHandle", DataTypeIds.UInt32) }, (inputs, outputs) =>
            Create(directory, (string)inputs[0], target => File.Create(target).Dispose(), outputs, (bool)inputs[1]));
        MethodStates.Add(directory, "DeleteFileSystemObject", new NodeId(13361u), new[] { objectId }, new Argument[0], (inputs, outputs) =>
        {
            var child = Child(directory, (NodeId)inputs[0]);
            if (child == null) return StatusCodes.BadNotFound;
            if (IsOpen(child)) return StatusCodes.BadInvalidState;
            if (child is FileState) File.Delete((string)child.Handle);
            else Directory.Delete((string)child.Handle, true);
            Remove(directory, child);
            return ServiceResult.Good;
        });
        MethodStates.Add(directory, "MoveOrCopy", new NodeId(13363u), new[] { objectId, MethodStates.Argument("TargetDirectory", DataTypeIds.NodeId),
            MethodStates.Argument("CreateCopy", DataTypeIds.Boolean), MethodStates.Argument("NewName", DataTypeIds.String) }, new[] { objectId }, (inputs, outputs) =>
        {
            var child = Child(directory, (NodeId)inputs[0]);
            if (child == null) return StatusCodes.BadNotFound;
            if (!(FindPredefinedNode((NodeId)inputs[1]) is FolderState target) || !(target.Handle is string targetPath)) return StatusCodes.BadInvalidArgument;
            if (IsOpen(child)) return StatusCodes.BadInvalidState;
            var path = (string)child.Handle;
            var newName = string.IsNullOrEmpty((string)inputs[3]) ? Path.GetFileName(path) : (string)inputs[3];
            return Create(target, newName, newPath =>
            {
                if ((bool)inputs[2]) Copy(path, newPath);
                else
                {
                    if (child is FileState) File.Move(path, newPath);
                    else Directory.Move(path, newPath);
                    Remove(directory, child);
                }
            }, outputs, false);
        });
        foreach (var entry in Directory.GetFileSystemEntries(path).OrderBy(e => e, StringComparer.Ordinal)) directory.AddChild(Node(directory, entry));
        return directory;
    }

    /// <summary>Makes a file or directory of a new name in a directory, and its node.</summary>
    private ServiceResult Create(FolderState directory, string name, Action<string> make, IList<object> outputs, bool open)
    {
        if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.IndexOfAny(new[] { '/', '\\', Path.DirectorySeparatorChar }) >= 0)
            return StatusCodes.BadBrowseNameInvalid;
        var path = Path.Combine((string)directory.Handle, name);
        if (File.Exists(path) || Directory.Exists(path)) return StatusCodes.BadBrowseNameDuplicated;
        make(path);
        var node = Node(directory, path);
        directory.AddChild(node);
        AddPredefinedNode(SystemContext, node);
        outputs[0] = node.NodeId;
        if (!open) return ServiceResult.Good;
        var result = ((FileState)node).Open(3, out var fileHandle);
        outputs[1] = fileHandle;
        return result;
    }

    private static BaseObjectState Child(FolderState directory, NodeId nodeId)
    {
        var children = new List<BaseInstanceState>();
        directory.GetChildren(null, children);
        return children.OfType<BaseObjectState>().FirstOrDefault(c => c.Handle is string && c.NodeId == nodeId);
    }

    private bool IsOpen(NodeState node)
    {
        if (node is FileState file) return file.IsOpen;
        var children = new List<BaseInstanceState>();
        node.GetChildren(SystemContext, children);
        return children.Any(c => c.Handle is string && IsOpen(c));
    }

    private void Remove(FolderState directory, BaseObjectState child)
    {
        directory.RemoveChild(child);
        RemovePredefinedNode(SystemContext, child, new List<LocalReference>());
    }

    private static void Copy(string path, string newPath)
    {
        if (File.Exists(path))
        {
            File.Copy(path, newPath);
            return;
        }
        Directory.CreateDirectory(newPath);
        foreach (var entry in Directory.GetFileSystemEntries(path)) Copy(entry, Path.Combine(newPath, Path.GetFileName(entry)));
    }
}
}
