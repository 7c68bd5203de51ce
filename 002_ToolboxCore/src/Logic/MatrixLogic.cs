/*
 * Manages a diagram's relationship matrix directly in the repository tables. Matrix definitions
 * come from t_trxtypes, and a diagram's use of one is stored as matrixitem rows in t_xref keyed by
 * the diagram GUID. The MatrixActive and SwimlanesActive flags live in t_diagram.StyleEx. Creation
 * reads the definition, writes xref rows and turns the matrix on; removal deletes those rows and
 * turns it off. String values pass through DBLogic.EscapeSqlLiteral before being put in quotes.
 */
using System;
using System.Linq;
using Toolbox.Core.Model;
using System.Xml.Linq;
using System.Windows.Forms;

namespace Toolbox.Core.Logic
{
    public class MatrixLogic
    {
        
        /// <summary>
        /// This function extracts the matrix from the database.
        /// </summary>
        /// <param name="matrixType">the matrix that is provided in the database t_trxtypes as TRX </param>
        public static Matrix ExtractMatrixFromRepository(EA.Repository repository, string matrixType)
        {
            if ((repository == null) || (matrixType == ""))
                return null;
            var entryList = new Matrix (matrixType);
            // Ordering by NumericWeight sets the entry numbers: with rows weighted 2, 1 and 3, the
            // row weighted 1 becomes entry 0, weight 2 entry 1 and weight 3 entry 2.
            var xDoc = XDocument.Parse(repository.SQLQuery("Select TRX, Description, Notes from t_trxtypes where TRX = '"+DBLogic.EscapeSqlLiteral(matrixType)+"' order by NumericWeight;"));
            var items = xDoc.Root.Descendants("Row").Select(row => new
            {
                Type = row.Element("TRX").Value,
                Description = row.Element("Description").Value,
                Notes = row.Element("Notes").Value

            });
            var count = 0;
            foreach (var f in items)
            {
                entryList.AddEntry(count++, f.Type, f.Description, f.Notes);

            }
            return entryList;

        }

        //this function will check if there is already a matrix included in the diagram. If this is the case it will return the matrixtype that is used for reference within the xref table in the ea db
        public static string CheckForExistingMatrix(EA.Repository repository, string diagramGuid)
        {
            if ((repository == null) || (diagramGuid == string.Empty))
                return "";
            // Only the first matching row's Name is returned; an empty string means the diagram
            // has no matrix.
            var xDoc = XDocument.Parse(repository.SQLQuery("Select Name from t_xref where Type = 'matrixitem' and Client = '" + DBLogic.EscapeSqlLiteral(diagramGuid) + "';"));
            var matrixType = xDoc.Root.Descendants("Row").Select(row => new
            {
                Name = row.Element("Name").Value,
            });
            if (matrixType.Any() == false)
                return "";

            return matrixType.First().Name;

        }

        public static void RemoveExistingMatrixFromDiagram(EA.Repository repository, int diagramID, string diagramGuid)
        {
            if ((repository == null) || (diagramGuid == string.Empty) )
                return;
            // The xref rows are deleted before the style is read, so they go even when no diagram
            // row is found.
            repository.Execute("DELETE FROM t_xref WHERE Client='"+ DBLogic.EscapeSqlLiteral(diagramGuid)+"' AND Type='matrixitem'");


            var xDoc = XDocument.Parse(repository.SQLQuery($"Select StyleEx from t_diagram where Diagram_ID = {diagramID};"));
            var matrixType = xDoc.Root.Descendants("Row").Select(row => new
            {
                StyleEx = row.Element("StyleEx").Value,
            });
            if (matrixType.Any() == false)
                return;
            var existingStyle = matrixType.First().StyleEx;
            // Only the exact text MatrixActive=1; is switched; the rest of StyleEx, swimlane
            // settings included, is kept.
            var newStyle = existingStyle.Replace("MatrixActive=1;", "MatrixActive=0;");
            repository.Execute($"UPDATE t_diagram SET StyleEx='{DBLogic.EscapeSqlLiteral(newStyle)}' WHERE Diagram_ID={diagramID};");

        }

        public static void CreateMatrixInDiagram(EA.Repository repository, EA.Diagram diagram, string matrixType)
        {

            if ((repository == null) || ( diagram == null) || (matrixType == "" ))
                return;
            var entryList = ExtractMatrixFromRepository(repository, matrixType);
            
            // ID and GUID are read once from the diagram object and reused for every statement
            // below.
            int diagramID = diagram.DiagramID;
            string diagramGuid = diagram.DiagramGUID;

            foreach (var item in entryList.EntryList)
            {
                repository.Execute("INSERT INTO t_xref (XrefID, Name, Type, Visibility, Namespace, Requirement, [Constraint], Behavior, Partition, Description, Client, Supplier, Link) VALUES("+item+",'"+ DBLogic.EscapeSqlLiteral(diagramGuid) + "', '', '');");
            }

            {
                var xDoc = XDocument.Parse(repository.SQLQuery($"Select StyleEx from t_diagram where Diagram_ID = {diagramID};"));
                var swimLanes = xDoc.Root.Descendants("Row").Select(row => new
                {
                    StyleEx = row.Element("StyleEx").Value,
                });
                if (swimLanes.Any() == false)
                    return;
                var existingStyle = swimLanes.First().StyleEx;

                var newStyle = existingStyle;
                // With a MatrixActive key present, swimlanes are switched off and the matrix on in
                // place, e.g. MatrixActive=0;SwimlanesActive=1; becomes
                // MatrixActive=1;SwimlanesActive=0;, and a missing SwimlanesActive key is not
                // added. Without MatrixActive both flags are prefixed, so an empty StyleEx becomes
                // MatrixActive=1;SwimlanesActive=0;.
                if (existingStyle.Contains("MatrixActive="))
                {
                    newStyle = existingStyle.Replace("SwimlanesActive=1;", "SwimlanesActive=0;");
                    newStyle = newStyle.Replace("MatrixActive=0;", "MatrixActive=1;");
                }
                else
                {
                    newStyle = "MatrixActive=1;SwimlanesActive=0;" + existingStyle;
                }
                repository.Execute($"UPDATE t_diagram SET StyleEx='{DBLogic.EscapeSqlLiteral(newStyle)}' WHERE Diagram_ID={diagramID};");
            }
        }
    }
}
