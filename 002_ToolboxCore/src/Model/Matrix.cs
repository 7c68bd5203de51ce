using System;
using System.Collections.Generic;
using Toolbox.Core.Logic;

namespace Toolbox.Core.Model
{
    /// <summary>
    /// Class representing a Enterprise Architect composition type matrix.
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Each entry is an already-formatted list of values, ready to be dropped into an SQL
        /// VALUES clause.
        /// </summary>
        public List<string> EntryList { get; } = new List<string>();
        public bool HasEntries => EntryList.Count > 0;
        public string MatrixType { get; private set; }

        public Matrix(string matrixType)
        {
            MatrixType = matrixType;
        }

        public void AddEntry(int partition, string name, string type, string description)
        {
            // The "B" format wraps the guid in braces, for example
            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            string id = Guid.NewGuid().ToString("B");
            // Single quotes in the name, type and description are doubled to stay inside their
            // literals.
            EntryList.Add($"'{id}', '{DBLogic.EscapeSqlLiteral(name)}', '{DBLogic.EscapeSqlLiteral(type)}', 'Public', '', '', '', '', {partition}, '{DBLogic.EscapeSqlLiteral(description)}'");
        }
    }
}
