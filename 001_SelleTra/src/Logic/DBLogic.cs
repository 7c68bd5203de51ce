/*
 * Reports where the element selected in the project browser sits inside a matrix laid out on a
 * diagram. It reads each placement of the element from t_diagramobjects, then reads the
 * cross-reference rows from t_xref for the diagram of the first placement and treats them as
 * column and row definitions. For each placement, the centre of its rectangle is walked against
 * cumulative column widths and row heights. A message box then shows the matching column and row,
 * or says that the element lies outside the matrix.
 */
using EA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;

namespace SelleTra.Logic
{
    public class DBLogic
    {
        private const string SqlLikeOperatorStar = "*";
        private const string SqlLikeOperatorPercent = "%";

        /// <summary>
        /// Defaults to the star wildcard; the percent constant is the other value callers can
        /// assign.
        /// </summary>
        public static string SqlLikeOperator { get; set; } = SqlLikeOperatorStar;

        public static void SearchMatrixLocation(Repository repository)
        {
            //Get Element ID(Integer) from Treeselected Object(Element)
            Element el = repository.GetTreeSelectedObject();
            int elid = el.ElementID;


            var tab = from row in XDocument.Parse(repository.
                SQLQuery("Select Diagram_ID, RectTop, RectLeft, RectRight, RectBottom " +
                "from t_diagramobjects where Object_ID = " + elid + ";")).Root.Descendants("Row")
                      select new
                      {
                          diagid = row.Element("Diagram_ID").Value,
                          top = row.Element("RectTop").Value,
                          left = row.Element("RectLeft").Value,
                          right = row.Element("RectRight").Value,
                          bottom = row.Element("RectBottom").Value,
                      };

            // Uses only the diagram of the first placement, so every placement is measured against
            // that diagram's matrix. Rows come back sorted by Description as text.
            var res = from row in XDocument.Parse(repository.
                SQLQuery("SELECT Partition, Description " +
                "FROM t_xref INNER JOIN " +
                "t_diagram ON t_xref.Client = t_diagram.ea_guid " +
                "WHERE t_diagram.Diagram_ID = " + int.Parse(tab.FirstOrDefault().diagid) + ";")).Root.Descendants("Row")
                      orderby row.Element("Description").Value
                      select new
                      {
                          part = row.Element("Partition").Value,
                          desc = row.Element("Description").Value,
                      };

            // The first four rows by Description are the column definitions, ordered by Partition
            // as text. The remaining rows are row definitions, ordered by Partition as a number,
            // so a partition that is not an integer makes the later enumeration throw.
            var query_hor = res.Take(4);

            var res_hor = from c in query_hor
                          orderby c.part
                          select c;

            var query_ver = res.Skip(4);

            var res_ver = from c in query_ver
                          orderby int.Parse(c.part)
                          select c;

            Dictionary<string, int> hor_lst = new Dictionary<string, int>();
            Dictionary<string, int> ver_lst = new Dictionary<string, int>();

            foreach (var match in res_hor)
            {
                string[] arr = match.desc.Split(',');
                // Each Description is split on commas. For a column, fields 1 and 2 form the key
                // "a / b" and the third field from the end is its width; for a row, field 1 is the
                // key and the second field from the end is its height. A repeated key makes Add
                // throw.
                hor_lst.Add(arr[1] + ' ' + '/' + ' ' + arr[2], Int32.Parse(arr[arr.Length - 3]));
            }

            foreach (var match in res_ver)
            {
                string[] arr = match.desc.Split(',');

                ver_lst.Add(arr[1], Int32.Parse(arr[arr.Length - 2]));
            }

            foreach (var match in tab)
            {
                // Centre of the placement rectangle, with y turned positive downwards. Example:
                // left 200, right 400, top -150, bottom -250 give right_mid 400 - 100 = 300 and
                // bottom_mid 250 - 100 / 2 = 200.
                int right_mid = Convert.ToInt32(match.right) - ((Convert.ToInt32(match.right) - Convert.ToInt32(match.left)) / 2);
                int bottom_mid = (Convert.ToInt32(match.bottom) * -1) - (((Convert.ToInt32(match.bottom) - Convert.ToInt32(match.top)) * -1) / 2);

                // Columns start at x 160 and rows at y 100. Each entry's size is added to the
                // edge, and the first entry whose new edge passes the centre wins. Example: widths
                // 200 and 200 give edges 360 and 560, so x 300 falls in the first column, while x
                // 600 or x 100 matches none.
                int ver_edge = 100, hor_edge = 160;

                string hor_res = "", ver_res = "";

                if (right_mid >= hor_edge)
                {
                    foreach (KeyValuePair<string, int> x in hor_lst)
                    {
                        hor_edge += x.Value;

                        if (right_mid < hor_edge)
                        {
                            hor_res = x.Key;
                            break;
                        }
                    }
                }

                if (bottom_mid >= ver_edge)
                {
                    foreach (KeyValuePair<string, int> x in ver_lst)
                    {
                        ver_edge += x.Value;

                        if (bottom_mid < ver_edge)
                        {
                            ver_res = x.Key;
                            break;
                        }
                    }
                }

                // A centre before the start or past the last edge on either axis leaves that
                // result empty. One message box is shown per placement.
                if (hor_res == "" || ver_res == "")
                {
                    MessageBox.Show(@"Not in Matrix!");
                }
                else
                {
                    MessageBox.Show(hor_res + "\n" + ver_res);
                }
            }

        }
        /// <summary>
        /// Takes the assembly's CodeBase URI and unescapes its path, so escaped characters such as
        /// %20 become spaces before the directory name is taken.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                var uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }
    }
}
