/*
 * Mirrors the package hierarchy of t_package as an in-memory tree of Node objects, so parent, name
 * and ancestry questions need no further queries. The tree is rebuilt whenever Repository moves to
 * another project. Rows are fed to NodeList.AddChild, which places each one under its parent and
 * reports failure when the parent is not yet present. The build repeats passes until every row
 * fits or the pass limit is reached. Lookups search the whole tree depth first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Toolbox.Core.Logic
{
    public class PackageCache
    {
        internal class Node
        {
            public int Id { get; set; }
            public Node ParentNode { get; set; }
            public NodeList ChildNodes { get; private set; }
            public string Name { get; set; } = string.Empty;

            public Node()
            {
                ChildNodes = new NodeList(this);
            }
        }

        internal class NodeList : List<Node>
        {
            public Node ParentNode { get; set; }

            public NodeList(Node parentNode = null)
            {
                ParentNode = parentNode;
            }

            /// <summary>
            /// True when the IDs are equal or the child lies anywhere in the parent's subtree: with
            /// 1 over 2 over 3, IsChild(1, 3) is true and IsChild(3, 1) is false.
            /// </summary>
            public bool IsChild(int parentId, int childId)
            {
                if (parentId == childId) return true;
                var parent = FindNode(parentId);
                return parent?.ChildNodes.FindNode(childId) != null;
            }

            /// <summary>
            /// Searches depth first, each node before its children, and returns the first node with
            /// the ID, or null.
            /// </summary>
            public Node FindNode(int id, List<Node> list = null)
            {
                Node found;
                foreach (var node in list ?? this)
                {
                    if (node.Id == id) return node;
                    if ((found = FindNode(id, node.ChildNodes)) != null) return found;
                }
                return null;
            }

            public bool AddChild(int parentId, int childId, string name)
            {
                var child = new Node { Id = childId, Name = name, ParentNode = ParentNode };
                // Parent 0 marks a top-level package, added to this list unless an entry with that
                // ID is already there. This duplicate check, and the one below, lets repeated
                // passes feed the same rows again without copies.
                if (parentId == 0)
                {
                    if (this.All(n => n.Id != childId)) Add(child);
                    return true;
                }
                var parent = FindNode(parentId);
                if (parent == null) return false; // We (probably) haven't processed the parent yet, let's try later...
                child.ParentNode = parent;
                if (parent.ChildNodes.All(n => n.Id != childId)) parent.ChildNodes.Add(child);
                return true;
            }
        }

        private EA.Repository _repository;
        private string _projectGuid;
        public EA.Repository Repository
        {
            get { return _repository; }
            set
            {
                if (string.IsNullOrEmpty(_projectGuid) || !string.Equals(_projectGuid, value?.ProjectGUID))
                {
                    _projectGuid = value?.ProjectGUID;
                    _repository = value;
                    InvalidateCache();
                }
            }
        }
        readonly NodeList _cache = new NodeList();

        public PackageCache(EA.Repository repository = null)
        {
            Repository = repository;
        }

        public void InvalidateCache()
        {
            _cache.Clear();
            BuildPackageStructure();
        }

        private void BuildPackageStructure()
        {
            if (Repository == null) return;
            // Sorting by Parent_ID places most parents first but not all. Rows (5, parent 0), (10,
            // parent 2), (2, parent 5) leave 10 unplaced on pass one, and pass two adds it under
            // 2.
            var xDoc = XDocument.Parse(_repository.SQLQuery("Select * from t_package order by Parent_ID, Package_ID"));
            var packages = xDoc.Root.Descendants("Row").Select(row => new
            {
                Id = row.Element("Package_ID").Value,
                ParentId = row.Element("Parent_ID").Value,
                Name = row.Element("Name").Value
            });
            var count = 0;
            bool redo;
            do
            {
                count++;
                redo = false;
                // Each pass walks every row again; rows already in the tree are skipped.
                foreach (var f in packages)
                {
                    int idValue, parentIdValue;
                    int.TryParse(f.Id, out idValue);
                    int.TryParse(f.ParentId, out parentIdValue);
                    if (!_cache.AddChild(parentIdValue, idValue, f.Name)) redo = true;
                }
            } while (redo && count < 100);
        }

        public bool IsValidChild(int parentId, int childId)
        {
            return _cache.IsChild(parentId, childId);
        }

        public string GetPackageName(int packageId)
        {
            return _cache.FindNode(packageId)?.Name;
        }

        /// <summary>
        /// Follows ParentNode up to a top-level package, returning its ID and setting name; for 10
        /// under 2 under 5 it returns 5. An unknown ID returns 0 and leaves name unchanged.
        /// </summary>
        public int GetRootPackage(int packageId, ref string name)
        {
            var pkgNode = _cache.FindNode(packageId);
            if (pkgNode == null) return 0;
            if (pkgNode.ParentNode != null) return GetRootPackage(pkgNode.ParentNode.Id, ref name);
            name = pkgNode.Name;
            return pkgNode.Id;
        }
    }
}
