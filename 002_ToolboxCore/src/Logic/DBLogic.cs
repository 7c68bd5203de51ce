/*
 * Adapts SQL to the repository's database and seeds reference data into it.
 * SetSqlLikeOperatorAccordingToDb probes the database and stores the wildcard in the static
 * SqlLikeOperator. UpdateReferenceData then appends that wildcard to its LIKE pattern, so the
 * probe should run first; until it does, the wildcard is "*". UpdateReferenceData hands the file
 * to InsertReferenceData only when no t_trxtypes row matches the add-in's short name.
 * InsertReferenceData either writes rows itself with SQL or passes the file to the repository's
 * own import. EscapeSqlLiteral is used here and by MatrixLogic on strings placed inside SQL
 * quotes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Logic
{
    public class DBLogic
    {
        private const string SqlLikeOperatorStar = "*";
        private const string SqlLikeOperatorPercent = "%";
        /// <summary>
        /// Shared by every caller in the process; it starts as "*" until
        /// SetSqlLikeOperatorAccordingToDb replaces it.
        /// </summary>
        public static string SqlLikeOperator { get; set; } = SqlLikeOperatorStar;

        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI, so the path is taken out of it and unescaped (a %20 becomes a
                // space) before the directory part is returned.
                var codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                var path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        internal static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside one SQL string literal, e.g.
            // it's becomes it''s; null comes back as null.
            return value?.Replace("'", "''");
        }

        public static void SetSqlLikeOperatorAccordingToDb(EA.Repository repository)
        {
            try
            {
                // The probe itself uses "*" as its wildcard, so a nonzero count shows the database
                // accepts that form.
                var xDoc = XDocument.Parse(repository.SQLQuery("select count(*) as RowCount from usystables where tablename like 't_*'"));

                if (xDoc.Root != null)
                {
                    var tableCount = (from row in xDoc.Root.Descendants("Row")
                                      let xElement = row.Element("RowCount")
                                      where xElement != null
                                      select xElement.Value).FirstOrDefault();

                    // If the count is missing or not a number it stays 0, which selects "%". When
                    // the result has no root, the operator is left unchanged.
                    var tableCountNum = 0;
                    if (tableCount != null)
                        int.TryParse(tableCount, out tableCountNum);

                    SqlLikeOperator = tableCountNum != 0 ? SqlLikeOperatorStar : SqlLikeOperatorPercent;
                }
            }
            catch
            {
                // Without usystables the database is not Jet, so % is used.
                SqlLikeOperator = SqlLikeOperatorPercent;
            }
        }

        public static void UpdateReferenceData(EA.Repository repository, string addinShortName, string referenceDataPath, Logger logger)
        {
            try
            {
                if (string.IsNullOrEmpty(referenceDataPath))
                    return;

                // Counts rows whose TRX starts with the short name; with short name TBX and
                // operator % the pattern is 'TBX%'.
                var sqlQuery = repository.SQLQuery("Select count(*) as RowCount from t_trxtypes where TRX like '" + EscapeSqlLiteral(addinShortName) + SqlLikeOperator + "'");
                logger.Debug(">>> UpdateReferenceData - SQL Query: " + sqlQuery + " ", true);
                var xDoc = XDocument.Parse(sqlQuery);

                logger.Debug($">>> UpdateReferenceData - XML-Result has a root?: {xDoc.Root != null} ", true);
                if (xDoc.Root == null)
                    return;
                var tableCount = (from row in xDoc.Root.Descendants("Row")
                                  let xElement = row.Element("RowCount")
                                  where xElement != null
                                  select xElement.Value).FirstOrDefault();

                var tableCountNum = 0;
                if (tableCount != null)
                    int.TryParse(tableCount, out tableCountNum);
                // Zero matches, including an unreadable count, means the data has not been seeded
                // yet; any existing match skips the import entirely.
                if (tableCountNum == 0)
                    InsertReferenceData(repository, referenceDataPath, logger);
            }
            catch (Exception ex)
            {
                // Failures here and inside InsertReferenceData are logged and shown to the user in
                // a dialog rather than thrown to the caller.
                var dialog = new BaseGUI.MessageDialog
                {
                    ErrorMessageShort = "SQL Error at updating Reference Data",
                    ErrorMessage = ex.Message,
                    Title = "Update Reference Data"
                };
                logger.Error("!! Exception at UpdateReferenceData : " + ex.Message + " !!", true);
                dialog.ShowDialog();
            }
        }

        private static void InsertReferenceData(EA.Repository repository, string referenceDataPath, Logger logger)
        {
            var referenceData = File.ReadAllText(referenceDataPath);

            logger.Debug(">>> InsertReferenceData - Data: " + referenceData.Substring(0, 30) + " ", true);
            var doc = XDocument.Parse(referenceData);

            // A file with any Datatable element is inserted row by row with SQL; any other file
            // goes to the repository's import in the else branch.
            if (doc.Root?.Descendants("Datatable").FirstOrDefault() != null)
            {
                var datatable = doc.Root?.Descendants("Datatable")
                       .FirstOrDefault(d => d.Attribute("name") != null &&
                                            d.HasAttributes && d.Attribute("name").Value.Equals("t_trxtypes"));

                if (datatable != null)
                {
                    // New TRX_ID values continue after the current maximum: with a maximum of 41
                    // the rows get 42, 43 and so on, and an empty table or unparsable result
                    // starts at 1.
                    var query = repository.SQLQuery("Select max(TRX_ID) as MaxId from t_trxtypes");
                    var xDoc = XDocument.Parse(query);
                    if (xDoc.Root != null)
                    {
                        var maxId = (from row in xDoc.Root.Descendants("Row")
                                     let xElement = row.Element("MaxId")
                                     where xElement != null
                                     select xElement.Value).FirstOrDefault();

                        var maxIdIdx = 0;
                        if (maxId != null)
                            int.TryParse(maxId, out maxIdIdx);

                        foreach (var row in
                            datatable.Descendants("Row").Select(rows => rows))
                        {
                            // A row missing any of these child elements throws, which stops the
                            // loop and is reported by UpdateReferenceData.
                            var description = EscapeSqlLiteral(row.Element("Description").Value);
                            // Parsing and printing with the invariant culture keeps a decimal
                            // point in the SQL, so 1.5 stays 1.5 even where the machine's culture
                            // writes 1,5.
                            var numericWeight = decimal.Parse(row.Element("NumericWeight").Value, NumberStyles.Float, CultureInfo.InvariantCulture)
                                .ToString(CultureInfo.InvariantCulture);
                            var notes = EscapeSqlLiteral(row.Element("Notes").Value);
                            var trx = EscapeSqlLiteral(row.Element("TRX").Value);
                            var trxid = ++maxIdIdx;
                            var style = EscapeSqlLiteral(row.Element("Style").Value);
                            var sqlStmt = $"INSERT INTO t_trxtypes (Description, NumericWeight, Notes, TRX, TRX_ID, Style) " +
                                          $"VALUES('{description}',{numericWeight},'{notes}','{trx}',{trxid},'{style}');";
                            logger.Debug(">>> InsertReferenceData - Data: " + sqlStmt + " ", true);
                            repository.Execute(sqlStmt);
                        }
                    }
                }

                // Templates are looked up in the same file independently of t_trxtypes, so a file
                // may carry either table or both.
                var template = doc.Root?.Descendants("Datatable").FirstOrDefault(d =>
                    d.Attribute("name") != null && d.HasAttributes && d.Attribute("name").Value.Equals("t_template"));

                if (template != null)
                {
                    foreach (var row in template.Descendants("Row").Select(rows => rows))
                    {
                        var templateId = EscapeSqlLiteral(row.Element("TemplateID").Value);
                        var templateType = EscapeSqlLiteral(row.Element("TemplateType").Value);
                        var templateName = EscapeSqlLiteral(row.Element("TemplateName").Value);
                        var notes = EscapeSqlLiteral(row.Element("Notes").Value);
                        var style = EscapeSqlLiteral(row.Element("Style").Value);
                        var t = EscapeSqlLiteral(row.Element("Template").Value);
                        var sqlStmt = "INSERT INTO t_template (TemplateID, TemplateType, TemplateName, Notes, Style, Template) " +
                                      $"VALUES('{templateId}'," +
                                      $"'{templateType}'," +
                                      $"'{templateName}'," +
                                      $"'{notes}'," +
                                      $"'{style}'," +
                                      $"'{t}');";

                        logger.Debug(">>> InsertReferenceData - Data: " + sqlStmt + " ", true);
                        repository.Execute(sqlStmt);
                    }
                }
            }
            else
            {
                logger.Info(">> Inserting reference data from file \"" + referenceDataPath + "\" using the inbuilt function \"repository.GetProjectInterface().ImportReferenceData(referenceDataPath, \"\");\"", true);
                // Each DataSet name appears once in the semicolon-joined selection, e.g. names A,
                // B, A give "A;B", which is passed as the second argument to ImportReferenceData.
                var result = doc.Descendants("DataSet")
                    .ToList()
                    .Select(p => p.Attribute("name").Value)
                    .Distinct();

                var selectedResults = string.Join(";", result);
                repository.GetProjectInterface().ImportReferenceData(referenceDataPath, selectedResults);
            }
        }
    }
}
