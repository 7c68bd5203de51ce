/*
 * Keeps one ElementProxy per object ID for the current repository. It is loaded in bulk from
 * t_object, with name, type, stereotype and package, whenever the repository moves to another
 * project. GetOrAdd fills gaps with ID-only proxies that then stay cached; GetElement reads the
 * cache only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Toolbox.Core.Model;

namespace Toolbox.Core.Logic
{
    public class ElementCache
    {
        private EA.Repository _repository;
        private string _projectGuid;
        public EA.Repository Repository
        {
            get { return _repository; }
            set
            {
                // Reloads only when no project GUID is stored or the new one differs. The same
                // project under a new repository object keeps the old object and its cache, and
                // assigning null empties the cache.
                if (string.IsNullOrEmpty(_projectGuid) || !string.Equals(_projectGuid, value?.ProjectGUID))
                {
                    _projectGuid = value?.ProjectGUID;
                    _repository = value;
                    InvalidateCache();
                }
            }
        }
        readonly Dictionary<int, ElementProxy> _cache = new Dictionary<int, ElementProxy>();

        public ElementCache(EA.Repository repository = null)
        {
            Repository = repository;
        }

        public void InvalidateCache()
        {
            _cache.Clear();
            FetchBasicElementInfo();
        }

        private void FetchBasicElementInfo()
        {
            if (Repository == null) return;
            // Rows whose Object_ID or Package_ID do not parse are stored with 0 in that field.
            var xDoc = XDocument.Parse(_repository.SQLQuery("Select * from t_object"));
            var elements = xDoc.Root.Descendants("Row").Select(row => new
            {
                Id = row.Element("Object_ID").Value,
                Guid = row.Element("ea_guid").Value,
                Name = row.Element("Name").Value,
                Type = row.Element("Object_Type").Value,
                Stereotype = row.Element("Stereotype").Value,
                PackageId = row.Element("Package_ID").Value
            });
            foreach (var f in elements)
            {
                int idValue, packageIdValue;
                int.TryParse(f.Id, out idValue);
                int.TryParse(f.PackageId, out packageIdValue);
                _cache.Add(idValue, new ElementProxy(Repository, idValue, packageIdValue, f.Guid, f.Name, f.Type, f.Stereotype));
            }
        }

        // This method will always return the requested element, no matter, if it was already cached or not
        public EA.IDualElement GetOrAdd(int key)
        {
            if (_repository == null) return null;
            ElementProxy element;
            if (_cache.TryGetValue(key, out element)) return element;
            // A miss creates a proxy from the ID alone; until the project changes, later calls get
            // this same proxy.
            element = new ElementProxy(_repository, key);
            _cache.Add(key, element);
            return element;
        }

        // This method will only return a cached element or null
        public EA.Element GetElement(int key)
        {
            if (_repository == null) return null;
            ElementProxy element;
            // An ID never loaded or added returns null, even if the element exists in the
            // repository.
            return !_cache.TryGetValue(key, out element) ? null : element.Element;
        }

        public List<EA.IDualElement> GetCachedElements()
        {
            return _cache.Values.ToList<EA.IDualElement>();
        }
    }
}
