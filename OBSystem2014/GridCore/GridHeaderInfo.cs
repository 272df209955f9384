/*
 * A grid is stored as a name plus a list of columns. Each Column holds its caption, width,
 * visibility and display position.
 */
using System.Collections.Generic;

namespace OBSystem2014.GridCore
{
    /// <summary>A grid's saved layout: its columns in order.</summary>
    public class GridHeaderInfo
    {
        public string GridName { get; set; }
        /// <summary>
        /// A new object starts with an empty list, so callers can add columns without creating one;
        /// assigning null through the setter is still possible.
        /// </summary>
        public List<Column> Columns { get; set; } = new List<Column>();

        public class Column
        {
            public string Text { get; set; }
            public int Width { get; set; }
            public bool Visble { get; set; }
            public int VisbleIndex { get; set; }
        }
    }
}
