/*
 * Wraps an EA element with a few cached basics and loads the full EA.Element only when some other
 * member needs it. The id, package id, guid, name, type and stereotype come either straight from
 * the seven-argument constructor or from one SQL query on t_object run by the id-only or guid-only
 * constructor. Name, Type, Stereotype, PackageID, ElementGUID and ElementID read these cached
 * values without touching the EA element. Every other member forwards to the Element property,
 * which fetches the element from the repository on first use and keeps it.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq;

namespace Toolbox.Core.Model
{
	/// <summary>
	/// Implementing EA.IDualElement lets this object be used where an EA element is expected, while
	/// cheap reads avoid loading the full element.
	/// </summary>
	public class ElementProxy : EA.IDualElement
	{
		// ----------- internal data
		private readonly EA.Repository _repository;
		/// <summary>
		/// Stays null until the Element getter first runs. After that it is reused, so the
		/// repository is asked for the element at most once per proxy.
		/// </summary>
		private EA.Element _element;
		/// <summary>
		/// These six cached values are set by a constructor or FetchBasicElementInfo. Afterwards
		/// they change only through this class's own setters, so changes made directly on Element
		/// are not reflected here.
		/// </summary>
		private int _id;
		private int _packageId;
		private string _guid;
		private string _name;
		private string _type;
		private string _stereotype;

		// ----------- support access to the size/power of the full EA IDualElement
		public EA.Element Element
		{
			// The element is looked up by guid when one is known, and by id otherwise. Example:
			// new ElementProxy(repo, 42) fills _guid from the query, so the later lookup goes by
			// that guid and not by 42.
			get { return _element ?? (_element = (string.IsNullOrEmpty(_guid) ? _repository.GetElementByID(_id) : _repository.GetElementByGuid(_guid))); }
		}

		/// <summary>
		/// No query runs here, and the values are taken as given. If guid is null or empty, the
		/// later Element load falls back to GetElementByID with the given id.
		/// </summary>
		public ElementProxy(EA.Repository repository, int id, int packageId, string guid, string name, string type, string stereotype)
		{
			_repository = repository;
			_id = id;
			_packageId = packageId;
			_guid = guid;
			_name = name;
			_type = type;
			_stereotype = stereotype;
		}

		/// <summary>
		/// The query fills in the guid, package id, name, type and stereotype for this id.
		/// </summary>
		public ElementProxy(EA.Repository repository, int id)
		{
			_repository = repository;
			_id = id;
			FetchBasicElementInfo();
		}

		/// <summary>
		/// The query fills in the id, package id, name, type and stereotype for this guid.
		/// </summary>
		public ElementProxy(EA.Repository repository, string guid)
		{
			_repository = repository;
			_guid = guid;
			FetchBasicElementInfo();
		}

		/// <summary>
		/// Builds a single-key query on t_object from whichever identifier is known and copies the
		/// row's columns into the cached fields.
		/// </summary>
		private void FetchBasicElementInfo()
		{
			// only known data is either the element id or guid .. try it
			string idName;
			string idValue;
			
			if (string.IsNullOrEmpty(_guid))
			{
				idName = "Object_ID";
				idValue = _id.ToString();
			}
			else
			{
				idName = "ea_guid";
				// The guid becomes a quoted SQL literal with each single quote doubled, so a guid
				// such as {A'B} turns into '{A''B}'.
				idValue = "'" + _guid.Replace("'", "''") + "'";
			}

			// SQLQuery returns the result as XML text, and each result row is a Row element whose
			// children are named after the columns. The Select is deferred, so the rows are only
			// read when the loop below enumerates them.
			var resultElements = XDocument.Parse(_repository.SQLQuery("Select * from t_object where " + idName + " = " + idValue)).Root.Descendants("Row").Select(row =>
					new
					{
						Id = row.Element("Object_ID").Value,
						Guid = row.Element("ea_guid").Value,
						Name = row.Element("Name").Value,
						Type = row.Element("Object_Type").Value,
						Stereotype = row.Element("Stereotype").Value,
						PackageId = row.Element("Package_ID").Value,
					});

			// With no matching row the loop body never runs, and every field other than the lookup
			// key keeps its default. For example, ElementID stays 0 after a guid lookup that finds
			// nothing.
			foreach (var element in resultElements)
			{
				// if the guid was empty on input, set it to the value of the element
				if (string.IsNullOrEmpty(_guid))
					_guid = element.Guid;
				else
					int.TryParse(element.Id, out _id);
				// int.TryParse writes 0 when the text is not a valid integer.
				int.TryParse(element.PackageId, out _packageId);
				_name = element.Name;
				_type = element.Type;
				_stereotype = element.Stereotype;
			}
		}

		// ------------ adapter methods - simply call back to the master record
		public bool Update()
		{
			// Update, like the forwarding methods below, goes through Element, so calling it loads
			// the EA element if it was not loaded yet.
			return Element.Update();
		}

		public string GetLastError()
		{
			return Element.GetLastError();
		}

		public void Refresh()
		{
			// Only the EA element is refreshed. The cached name, type, stereotype and package id
			// are not read again.
			Element.Refresh();
		}

		public void SetAppearance(int Scope, int Item, int Value)
		{
			Element.SetAppearance(Scope, Item, Value);
		}

		public string GetRelationSet(EA.EnumRelationSetType Type)
		{
			return Element.GetRelationSet(Type);
		}

		public string GetStereotypeList()
		{
			return Element.GetStereotypeList();
		}

		public string GetLinkedDocument()
		{
			return Element.GetLinkedDocument();
		}

		public bool LoadLinkedDocument(string FileName)
		{
			return Element.LoadLinkedDocument(FileName);
		}

		public bool SaveLinkedDocument(string FileName)
		{
			return Element.SaveLinkedDocument(FileName);
		}

		public bool ApplyUserLock()
		{
			return Element.ApplyUserLock();
		}

		public bool ReleaseUserLock()
		{
			return Element.ReleaseUserLock();
		}

		public bool ApplyGroupLock(string aGroupName)
		{
			return Element.ApplyGroupLock(aGroupName);
		}

		public bool CreateAssociationClass(int ConnectorID)
		{
			return Element.CreateAssociationClass(ConnectorID);
		}

		public bool UnlinkFromAssociation()
		{
			return Element.UnlinkFromAssociation();
		}

		public bool IsAssociationClass()
		{
			return Element.IsAssociationClass();
		}

		public bool SynchTaggedValues(string sProfile, string sStereotype)
		{
			return Element.SynchTaggedValues(sProfile, sStereotype);
		}

		public bool SynchConstraints(string sProfile, string sStereotype)
		{
			return Element.SynchConstraints(sProfile, sStereotype);
		}

		public string GetBusinessRules()
		{
			return Element.GetBusinessRules();
		}

		public bool DeleteLinkedDocument()
		{
			return Element.DeleteLinkedDocument();
		}

		public bool SetCompositeDiagram(string sGUID)
		{
			return Element.SetCompositeDiagram(sGUID);
		}

		public bool HasStereotype(string stereo)
		{
			return Element.HasStereotype(stereo);
		}

		public bool ImportInternalDocumentArtifact(string filenamne)
		{
			return Element.ImportInternalDocumentArtifact(filenamne);
		}

		public bool ExportInternalDocumentArtifact(string filenamne)
		{
			return Element.ExportInternalDocumentArtifact(filenamne);
		}

		public EA.Element Clone()
		{
			return Element.Clone();
		}

		public string GetDecisionTable()
		{
			return Element.GetDecisionTable();
		}

//------------------------------ many, many properties

		public string Name
		{
			// Returns the cached name, so reading it never loads the EA element.
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				// Updates both the cache and the EA element, so setting the name loads the element
				// if needed.
				Element.Name = _name;
			}
		}

		/// <summary>
		/// This and the other members that use Element read or write the live EA element and
		/// trigger its load on first use.
		/// </summary>
		public EA.Collection Requirements => Element.Requirements;

		public EA.Collection Constraints => Element.Constraints;

		public EA.Collection Scenarios => Element.Scenarios;

		public EA.Collection Files => Element.Files;

		public EA.Collection Efforts => Element.Efforts;

		public EA.Collection Risks => Element.Risks;

		public EA.Collection Metrics => Element.Metrics;

		public EA.Collection Issues => Element.Issues;

		public EA.Collection Tests => Element.Tests;

		public EA.Collection TaggedValues => Element.TaggedValues;

		public EA.Collection Connectors => Element.Connectors;

		public string Notes { get => Element.Notes; set => Element.Notes = value;}

		public bool Locked { get => Element.Locked; set => Element.Locked = value; }

		public string Version { get => Element.Version; set => Element.Version = value; }

		public string Multiplicity { get => Element.Multiplicity; set => Element.Multiplicity = value; }

		/// <summary>
		/// This is always the cached guid. After an id lookup that found no row it stays null.
		/// </summary>
		public string ElementGUID => _guid;

		public string ExtensionPoints { get => Element.ExtensionPoints; set => Element.ExtensionPoints = value; }

		public string Tablespace { get => Element.Tablespace; set => Element.Tablespace = value; }
		public string Tag { get => Element.Tag; set => Element.Tag = value; }

		/// <summary>
		/// Follows the same pattern as Name: reads come from the cache, and writes go to both the
		/// cache and the EA element.
		/// </summary>
		public string Stereotype { get => _stereotype; set { _stereotype = value; Element.Stereotype = _stereotype; } }

		public string Genlinks { get => Element.Genlinks; set => Element.Genlinks = value; }

		public string Abstract { get => Element.Abstract; set => Element.Abstract = value; }

		public string Alias { get => Element.Alias; set => Element.Alias = value; }

		public string Author { get => Element.Author; set => Element.Author = value; }

		public string Complexity { get => Element.Complexity; set => Element.Complexity = value; }
	
		public string Visibility { get => Element.Visibility; set => Element.Visibility = value; }

		public string Priority { get => Element.Priority; set => Element.Priority = value; }

		public string Phase { get => Element.Phase; set => Element.Phase = value; }

		public string Persistence { get => Element.Persistence; set => Element.Persistence = value; }

		public bool IsActive { get => Element.IsActive; set => Element.IsActive = value; }

		public bool IsLeaf { get => Element.IsLeaf; set => Element.IsLeaf = value; }

		public bool IsNew { get => Element.IsNew; set => Element.IsNew = value; }

		public bool IsSpec { get => Element.IsSpec; set => Element.IsSpec = value; }

		public int Subtype { get => Element.Subtype; set => Element.Subtype = value; }

		/// <summary>
		/// Follows the same pattern as Name: reads come from the cache, and writes go to both the
		/// cache and the EA element.
		/// </summary>
		public string Type { get => _type; set { _type = value; Element.Type = _type; } }

		public int ClassfierID { get => Element.ClassfierID; set => Element.ClassfierID = value; }

		public string ClassifierName { get => Element.ClassifierName; set => Element.ClassifierName = value; }

		public string ClassifierType => Element.ClassifierType;

		public DateTime Created { get => Element.Created; set => Element.Created = value; }

		public DateTime Modified { get => Element.Modified; set => Element.Modified = value; }

		public string Difficulty { get => Element.Difficulty; set => Element.Difficulty = value; }

		public string Genfile { get => Element.Genfile; set => Element.Genfile = value; }

		public string Gentype { get => Element.Gentype; set => Element.Gentype = value; }

		public object Header1 { get => Element.Header1; set => Element.Header1 = value; }

		public object Header2 { get => Element.Header2; set => Element.Header2 = value; }

		/// <summary>
		/// This is always the cached id, and it has no setter.
		/// </summary>
		public int ElementID => _id;

		/// <summary>
		/// Reads come from the cache. A write changes both the cache and the EA element's
		/// PackageID.
		/// </summary>
		public int PackageID {
			get { return _packageId; }
			set
			{
				_packageId = value;
				Element.PackageID = _packageId;
			}
		}

		public EA.Collection Methods => Element.Methods;

		public EA.Collection Attributes => Element.Attributes;

		public EA.Collection Resources => Element.Resources;

		public string StyleEx { get => Element.StyleEx; set => Element.StyleEx = value; }

		public string EventFlags { get => Element.EventFlags; set => Element.EventFlags = value; }

		public string ActionFlags { get => Element.ActionFlags; set => Element.ActionFlags = value; }

		public int ClassifierID { get => Element.ClassifierID; set => Element.ClassifierID = value; }

		public string Status { get => Element.Status; set => Element.Status = value; }

		public int TreePos { get => Element.TreePos; set => Element.TreePos = value; }

		public EA.Collection Elements => Element.Elements;

		public EA.Collection Diagrams => Element.Diagrams;

		public int ParentID { get => Element.ParentID; set => Element.ParentID = value; }

		public EA.ObjectType ObjectType => Element.ObjectType;

		public EA.Collection Partitions => Element.Partitions;

		public EA.Collection CustomProperties => Element.CustomProperties;

		public EA.Collection StateTransitions => Element.StateTransitions;

		public EA.Collection EmbeddedElements => Element.EmbeddedElements;

		public EA.Collection BaseClasses => Element.BaseClasses;

		public EA.Collection Realizes => Element.Realizes;

		public EA.Collection TaggedValuesEx => Element.TaggedValuesEx;

		public EA.Collection AttributesEx => Element.AttributesEx;

		public EA.Collection MethodsEx => Element.MethodsEx;

		public EA.Collection ConstraintsEx => Element.ConstraintsEx;

		public EA.Collection RequirementsEx => Element.RequirementsEx;

		/// <summary>
		/// Forwards the index unchanged to the EA element.
		/// </summary>
		public string get_MiscData(int index) { return Element.get_MiscData(index); }

		public string StereotypeEx { get => Element.StereotypeEx; set => Element.StereotypeEx = value; }

		public int PropertyType { get => Element.PropertyType; set => Element.PropertyType = value; }

		public EA.Properties Properties => Element.Properties;

		public string MetaType { get => Element.MetaType; set => Element.MetaType = value; }

		public string RunState { get => Element.RunState; set => Element.RunState = value; }

		public object CompositeDiagram => Element.CompositeDiagram;

		public bool IsComposite { get => Element.IsComposite; set => Element.IsComposite = value; }

		public int AssociationClassConnectorID => Element.AssociationClassConnectorID;

		public EA.Collection TemplateParameters => Element.TemplateParameters;

		public object PropertyTypeName => Element.PropertyTypeName;

		public bool IsInternalDocArtifact => Element.IsInternalDocArtifact;

		public string FQStereotype => Element.FQStereotype;

		/// <summary>
		/// This property is set-only, so reading IsRoot through this proxy is not possible.
		/// </summary>
		public bool IsRoot { set => Element.IsRoot = value; }

		public string FQName => Element.FQName;
	}
}
