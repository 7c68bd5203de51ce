/*
 * Keeps one DiagramProxy per diagram ID for the current repository. The cache is filled in bulk
 * from a single t_diagram query whenever the repository changes to another project. GetOrAdd fills
 * gaps with proxies built from the ID alone, while GetDiagram only reads what is already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Toolbox.Core.Model;

namespace Toolbox.Core.Logic
{
    public class DiagramCache
    {
        private EA.Repository _repository;
        private string _projectGuid;
        public EA.Repository Repository
        {
            get { return _repository; }
            set
            {
                // The cache reloads only when no project is loaded yet or the new repository's
                // ProjectGUID differs. Assigning another repository of the same project keeps both
                // the cache and the old repository object; assigning null clears the cache.
                if (string.IsNullOrEmpty(_projectGuid) || !string.Equals(_projectGuid, value?.ProjectGUID))
                {
                    _projectGuid = value?.ProjectGUID;
                    _repository = value;
                    InvalidateCache();
                }
            }
        }
        readonly Dictionary<int, DiagramProxy> _cache = new Dictionary<int, DiagramProxy>();

        public DiagramCache(EA.Repository repository = null)
        {
            Repository = repository;
        }

        public void InvalidateCache()
        {
            _cache.Clear();
            FetchBasicDiagramInfo();
        }

        private void FetchBasicDiagramInfo()
        {
            if (Repository == null) return;
            // One query fetches every diagram, so later lookups need no per-diagram round trip; an
            // ID, package or parent that does not parse becomes 0.
            var xDoc = XDocument.Parse(_repository.SQLQuery("Select * from t_diagram"));
            var diagrams = xDoc.Root.Descendants("Row").Select(row => new
            {
                Id = row.Element("Diagram_ID").Value,
                Guid = row.Element("ea_guid").Value,
                Name = row.Element("Name").Value,
                Type = row.Element("Diagram_Type").Value,
                ParentId = row.Element("ParentID").Value,
                PackageId = row.Element("Package_ID").Value
            });
            foreach (var d in diagrams)
            {
                int idValue, packageIdValue, parentIdValue;
                int.TryParse(d.Id, out idValue);
                int.TryParse(d.PackageId, out packageIdValue);
                int.TryParse(d.ParentId, out parentIdValue);
                _cache.Add(idValue, new DiagramProxy(Repository, idValue, packageIdValue, parentIdValue, d.Guid, d.Name, d.Type));
            }
        }

        // This method will always return the requested diagram, no matter, if it was already cached or not
        public EA.IDualDiagram GetOrAdd(int key)
        {
            if (_repository == null) return null;
            DiagramProxy diag;
            if (_cache.TryGetValue(key, out diag)) return diag;
            // A miss builds a proxy from the ID alone and keeps it, so the next call returns the
            // same object.
            diag = new DiagramProxy(_repository, key);
            _cache.Add(key, diag);
            return diag;
        }

        // This method will only return a cached diagram or null
        public EA.Diagram GetDiagram(int key)
        {
            if (_repository == null) return null;
            DiagramProxy diag;
            return !_cache.TryGetValue(key, out diag) ? null : diag.Diagram;
        }
        
        public List<EA.IDualDiagram> GetCachedDiagrams()
        {
            // Returns a new list, so callers can change it without touching the cache; the proxies
            // inside are shared.
            return _cache.Values.ToList<EA.IDualDiagram>();
        }
    }
}
