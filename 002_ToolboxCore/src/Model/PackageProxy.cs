using System;
using System.Windows;
using System.Windows.Controls;

namespace Toolbox.Core.Model
{
	/// <summary>
	/// Unlike ElementProxy, this reads every cached field from a loaded package object at
	/// construction, so the values hold only as of that read until UpdateProxyFromSource is called.
	/// </summary>
	public class PackageProxy : EA.IDualPackage
	{
		// ----------- internal data
		private readonly EA.Repository _repository;
		private string _guid;
        private string _name;
        private string _notes;
        private int _parentID;
        private DateTime _created;
        private string _version;
        private string _flags;
        private string _owner;
        private string _codePath;
        private string _umlVersion;
        private int _treePos;
        private int _batchLoad;
        private int _batchSave;
        private string _alias;
        private string _stereotypeEx;
        private DateTime _modified;
        private bool _isControlled;
        private bool _isProtected;
        private bool _useDTD;
        private bool _logXML;
        private string _xMLPath;
        private bool _isNamespace;

		/// <summary>
		/// The EA object this object represents. Setting it initializes the "proxy" object
		/// </summary>
		public EA.Package Package { get; private set; }

		/// <summary>
		/// Returns false instead of throwing on null input. The repository argument is checked but
		/// not stored.
		/// </summary>
		public bool SetPackage(EA.Repository repository, EA.Package package)
		{
			if (package == null || repository == null)
				return false;
			Package = package;
			FetchBasicElementInfo();
			return true;
		}

		public PackageProxy(EA.Repository repository, EA.Package package)
		{
			// A lookup by id or guid that finds nothing, and so returns null, fails here.
			if (package == null)
				throw new Exception("Error in constructor of PackageProxy: \"package\" cannot be null");
			_repository = repository;
			Package = package;
			FetchBasicElementInfo();
		}

		/// <summary>
		/// The lookup runs before the constructor body, so a null repository throws before the
		/// null-package check is reached.
		/// </summary>
		public PackageProxy(EA.Repository repository, int packageID) : this(repository, repository.GetPackageByID(packageID)) {}

		public PackageProxy(EA.Repository repository, string guid) : this(repository, repository.GetPackageByGuid(guid)) {}

		private void FetchBasicElementInfo()
		{
			// Every field is copied from Package, including the collections, so each call makes
			// several calls into the tool.
			PackageID = Package.PackageID;
			_guid = Package.PackageGUID;
			_name = Package.Name;
			_notes = Package.Notes;
			_parentID = Package.ParentID;
			_created = Package.Created;
			_version = Package.Version;
			_flags = Package.Flags;
			_owner = Package.Owner;
			_codePath = Package.CodePath;
			_umlVersion = Package.UMLVersion;
			_treePos = Package.TreePos;
			IsModel = Package.IsModel;
			_batchLoad = Package.BatchLoad;
			_batchSave = Package.BatchSave;
			_alias = Package.Alias;
			IsVersionControlled = Package.IsVersionControlled;
			ObjectType = Package.ObjectType;
			_stereotypeEx = Package.StereotypeEx;
			Packages = Package.Packages;
			Elements = Package.Elements;
			Diagrams = Package.Diagrams;
			_modified = Package.Modified;
			_isControlled = Package.IsControlled;
			_isProtected = Package.IsProtected;
			_useDTD = Package.UseDTD;
			_logXML = Package.LogXML;
			_xMLPath = Package.XMLPath;
			_isNamespace = Package.IsNamespace;
			LastLoadDate = Package.LastLoadDate;
			LastSaveDate = Package.LastSaveDate;
			Element = Package.Element;
			Connectors = Package.Connectors;
        }

		/// <summary>
		/// Refreshes values in the proxy so changes in the the data in the package are synched to this 
		/// proxied object
		/// </summary>
		public void UpdateProxyFromSource()
		{
            // Needed after the package is changed outside this proxy, because the getters return
            // cached values.
            FetchBasicElementInfo();
        }

		// ----------- proxy methods - they all simply call back to the master record
		public string GetLastError()
		{
			return Package.GetLastError();
		}

		public bool Update()
		{
			return Package.Update();
		}

		public EA.CodeObject GetCodeObject(string CodeID)
		{
			return Package.GetCodeObject(CodeID);
		}

		public void SetCodeProject(string GUID, string ProjectType)
		{
			Package.SetCodeProject(GUID, ProjectType);
		}

		public EA.CodeObject GetClassCodeObjects(string CodeIDs)
		{
			return Package.GetClassCodeObjects(CodeIDs);
		}

		public void GenerateSourceCode()
		{
			Package.GenerateSourceCode();
		}

		public void GetCodeProject(out string GUID, out string ProjectType)
		{
			Package.GetCodeProject(out GUID, out ProjectType);
		}

		public EA.CodeObject ShallowGetClassCodeObjects(string CodeIDs)
		{
			return Package.ShallowGetClassCodeObjects(CodeIDs);
		}

		public object FindObject(string DottedID)
		{
			return Package.FindObject(DottedID);
		}

		public void VersionControlAdd(string ConfigGuid, string XMLFile, string Comment, bool KeepCheckedOut)
		{
			Package.VersionControlAdd(ConfigGuid, XMLFile, Comment, KeepCheckedOut);
		}

		public void VersionControlRemove()
		{
			Package.VersionControlRemove();
		}

		/// <summary>
		/// The cast calls the interface member directly. The default comment "0" is passed on as it
		/// is.
		/// </summary>
		public void VersionControlCheckout(string Comment = "0")
		{
			((EA.IDualPackage)Package).VersionControlCheckout(Comment);
		}

		public void VersionControlCheckin(string Comment = "0")
		{
			((EA.IDualPackage)Package).VersionControlCheckin(Comment);
		}

		public int VersionControlGetStatus()
		{
			return Package.VersionControlGetStatus();
		}

		public EA.Package Clone()
		{
			return Package.Clone();
		}

		public bool ApplyUserLock()
		{
			return Package.ApplyUserLock();
		}

		public bool ReleaseUserLock()
		{
			return Package.ReleaseUserLock();
		}

		public bool ApplyGroupLock(string aGroupName)
		{
			return Package.ApplyGroupLock(aGroupName);
		}

		public void VersionControlGetLatest(bool ForceImport)
		{
			Package.VersionControlGetLatest(ForceImport);
		}

		public void VersionControlResynchPkgStatus(bool ClearSettings)
		{
			Package.VersionControlResynchPkgStatus(ClearSettings);
		}

		public void VersionControlPutLatest(string Comment = "0")
		{
            ((EA.IDualPackage)Package).VersionControlPutLatest(Comment);
		}

		public void VersionControlCheckinEx(string Comment, bool PreserveCrossPkgRefs)
		{
			Package.VersionControlCheckinEx(Comment, PreserveCrossPkgRefs);
		}

		public void SetReadOnly(bool ReadOnly, bool IncludeSubPkgs)
		{
			Package.SetReadOnly(ReadOnly, IncludeSubPkgs);
		}

		public bool ApplyUserLockRecursive(bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages)
		{
			return Package.ApplyUserLockRecursive(IncludeElements, IncludeDiagrams, IncludeSubPackages);
		}

		public bool ReleaseUserLockRecursive(bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages)
		{
			return Package.ReleaseUserLockRecursive(IncludeElements, IncludeDiagrams, IncludeSubPackages);
		}

		public bool ApplyGroupLockRecursive(string aGroupName, bool IncludeElements, bool IncludeDiagrams, bool IncludeSubPackages)
		{
			return Package.ApplyGroupLockRecursive(aGroupName, IncludeElements, IncludeDiagrams, IncludeSubPackages);
		}

		//------------------------------ many, many properties

		/// <summary>
		/// Name for the object
		/// </summary>
		public string Name
		{
			// Returns the cached value; the setter writes to the cache and to Package, and the
			// change is stored only by Update().
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				Package.Name = value;
			}
		}

		/// <summary>
		/// Collection of sub-packages
		/// </summary>
		public EA.Collection Packages { get; private set; }

		/// <summary>
		/// Collection of top-level elements in this package
		/// </summary>
		public EA.Collection Elements { get; private set; }

		/// <summary>
		/// Collection of top-level diagrams in this package
		/// </summary>
		public EA.Collection Diagrams { get; private set; }

        /// <summary>
        /// Descriptive notes for the object
        /// </summary>
        public string Notes
		{
			get
			{
				return _notes;
			}
			set
			{
				_notes = value;
				Package.Notes = value;
			}
		}

		/// <summary>
		/// Gets or sets whether or not the Package is a namespace
		/// </summary>
		public bool IsNamespace
		{
			get
			{
				return _isNamespace;
			}
			set
			{
				_isNamespace = value;
				Package.IsNamespace = value;
			}
		}

		/// <summary>
		/// Unique identifier for the object
		/// </summary>
		public int PackageID { get; private set; }
		
		/// <summary>
		/// Read-only in effect: assignments are accepted and ignored, so the cached guid never
		/// changes.
		/// </summary>
		public string PackageGUID
		{
			get { return _guid; }
			set { }
		}

		public int ParentID
		{
			get
			{
				return _parentID;
			}
			set
			{
				_parentID = value;
				Package.ParentID = value;
			}
		}

		/// <summary>
		/// Creation date of the object
		/// </summary>
		public DateTime Created
		{
			get
			{
				return _created;
			}
			set
			{
				_created = value;
				Package.Created = value;
			}
		}

		/// <summary>
		/// Last modified date of the object
		/// </summary>
		public DateTime Modified
		{
			get
			{
				return _modified;
			}
			set
			{
				_modified = value;
				Package.Modified = value;
			}
		}

		/// <summary>
		/// Internal version-control flag
		/// </summary>
		public bool IsControlled
		{
			get
			{
				return _isControlled;
			}
			set
			{
				_isControlled = value;
				Package.IsControlled = value;
			}
		}

		/// <summary>
		/// If true, the package is protected and children can only be accessed by a CORBA operation
		/// </summary>
		public bool IsProtected
		{
			get
			{
				return _isProtected;
			}
			set
			{
				_isProtected = value;
				Package.IsProtected = value;
			}
		}

		/// <summary>
		/// If true, use the package to load and save a DTD
		/// </summary>
		public bool UseDTD
		{
			get
			{
				return _useDTD;
			}
			set
			{
				_useDTD = value;
				Package.UseDTD = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the package should load and save model data to/from an XML file
		/// </summary>
		public bool LogXML
		{
			get
			{
				return _logXML;
			}
			set
			{
				_logXML = value;
				Package.LogXML = value;
			}
		}

		/// <summary>
		/// Gets or sets the filename of the XML file where this model will be logged to
		/// </summary>
		public string XMLPath
		{
			get
			{
				return _xMLPath;
			}
			set
			{
				_xMLPath = value;
				Package.XMLPath = value;
			}
		}

		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
				Package.Version = value;
			}
		}

		/// <summary>
		/// Gets the last date the package was loaded into Enterprise Architect
		/// </summary>
		public DateTime LastLoadDate { get; private set; }

		/// <summary>
		/// Gets the last date the package was saved from Enterprise Architect to a file
		/// </summary>
		public DateTime LastSaveDate { get; private set; }

		/// <summary>
		/// Unused
		/// </summary>
		public string Flags
		{
			get
			{
				return _flags;
			}
			set
			{
				_flags = value;
				Package.Flags = value;
			}
		}

		public string Owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = value;
				Package.Owner = value;
			}
		}

		public string CodePath
		{
			get
			{
				return _codePath;
			}
			set
			{
				_codePath = value;
				Package.CodePath = value;
			}
		}

		public string UMLVersion
		{
			get
			{
				return _umlVersion;
			}
			set
			{
				_umlVersion = value;
				Package.UMLVersion = value;
			}
		}

		public int TreePos
		{
			get
			{
				return _treePos;
			}
			set
			{
				_treePos = value;
				Package.TreePos = value;
			}
		}

		/// <summary>
		/// If true, we represents a Project/Model
		/// </summary>
		public bool IsModel { get; private set; }

		/// <summary>
		/// Taken once at load; refreshed only by FetchBasicElementInfo.
		/// </summary>
		public EA.Element Element { get; private set; }

		public int BatchLoad
		{
			get
			{
				return _batchLoad;
			}
			set
			{
				_batchLoad = value;
				Package.BatchLoad = value;
			}
		}

		public int BatchSave
		{
			get
			{
				return _batchSave;
			}
			set
			{
				_batchSave = value;
				Package.BatchSave = value;
			}
		}

		public EA.Collection Connectors { get; private set; }

		public string Alias
		{
			get
			{
				return _alias;
			}
			set
			{
				_alias = value;
				Package.Alias = value;
			}
		}

		public bool IsVersionControlled { get; private set; }

		public EA.ObjectType ObjectType { get; private set; }

		/// <summary>
		/// Stereotype of the package, if any
		/// </summary>
		public string StereotypeEx
		{
			get
			{
				return _stereotypeEx;
			}
			set
			{
				// Package is written first; if that throws, the cache keeps its old value.
				Package.StereotypeEx = value;
				_stereotypeEx = value;
			}
		}
	}   
}   
