using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLibForms.Tests
{
    /// <summary>A folder of the test point space.</summary>
    public sealed class TestFolder
    {
        public TestFolder(string name) => Name = name;
        public string Name { get; }
        public override string ToString() => Name;
        public override bool Equals(object obj) => obj is TestFolder other && other.Name == Name;
        public override int GetHashCode() => Name.GetHashCode();
    }

    /// <summary>A point (a leaf) of the test point space; the point itself is "Folder/Name".</summary>
    public sealed class TestPointNode
    {
        public TestPointNode(string folder, string name)
        {
            Folder = folder;
            Name = name;
        }
        public string Folder { get; }
        public string Name { get; }
        public override string ToString() => Name;
        public override bool Equals(object obj) => obj is TestPointNode other && other.Folder == Folder && other.Name == Name;
        public override int GetHashCode() => (Folder + "/" + Name).GetHashCode();
    }

    /// <summary>
    /// A browse point service with two folders and three points each; the points are strings "Folder/Point".
    /// </summary>
    public sealed class TestPointService : IBrowsePointService
    {
        public static readonly string[] Folders = { "Boiler", "Turbine" };
        public static readonly string[] Points = { "Temperature", "Pressure", "Flow" };

        public bool Supports(Type pointType) => pointType == typeof(string);

        public IBrowseable CreatePointBrowseable(object rootNode) => new Browseable(this);

        public IBrowseable ExtendBrowseable(IBrowseable browseable) => browseable;

        public bool IsPointNode(object node) => node is TestPointNode;

        public IEnumerable<object> NodePathFromPoint(object point)
        {
            if (!(point is string text) || !text.Contains("/"))
                return Enumerable.Empty<object>();
            var parts = text.Split('/');
            return new object[] { new TestFolder(parts[0]), new TestPointNode(parts[0], parts[1]) };
        }

        public object PointFromNodePath(IEnumerable<object> nodePath) =>
            nodePath.LastOrDefault() is TestPointNode node ? node.Folder + "/" + node.Name : null;

        public override string ToString() => "Test Points";

        private sealed class Browseable : IBrowseable
        {
            public Browseable(TestPointService service) => _service = service;

            public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
                out IEnumerable<Exception> exceptions)
            {
                branches = ReferenceEquals(parentNode, _service)
                    ? Folders.Select(f => (object)new TestFolder(f)).ToList()
                    : new List<object>();
                exceptions = Enumerable.Empty<Exception>();
            }

            public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
                out IEnumerable<Exception> exceptions)
            {
                leaves = parentNode is TestFolder folder
                    ? Points.Select(p => (object)new TestPointNode(folder.Name, p)).ToList()
                    : new List<object>();
                exceptions = Enumerable.Empty<Exception>();
            }

            public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
            {
                node = null;
                exception = new NotSupportedException();
            }

            public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Type.EmptyTypes;

            public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Type.EmptyTypes;

            public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
                out IEnumerable<Exception> exceptions)
            {
                parentHasBranches = ReferenceEquals(parentNode, _service);
                parentHasLeaves = parentNode is TestFolder;
                exceptions = Enumerable.Empty<Exception>();
            }

            public void InvalidateCache(object parentNode)
            {
            }

            public bool IsBranch(object parentNode, object node) => ReferenceEquals(node, _service) || node is TestFolder;

            public bool IsLeaf(object parentNode, object node) => node is TestPointNode;

            public bool IsMyNode(object parentNode, object node) =>
                ReferenceEquals(node, _service) || node is TestFolder || node is TestPointNode;

            public bool IsSelectable(object parentNode, object node) => node is TestPointNode;

            public bool MatchNode(object parentNode, object nodeA, object nodeB) => Equals(nodeA, nodeB);

            public void NodeAdded(object parentNode, object node)
            {
            }

            private readonly TestPointService _service;
        }
    }
}
