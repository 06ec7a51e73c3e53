// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the grid's named styles, with the built-in ones.
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> m_styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection()
        {
            Normal = Add("Normal");
            Fixed = Add("Fixed", Normal);
            Fixed.BackColor = SystemColors.Control;
            Frozen = Add("Frozen", Normal);
            Frozen.BackColor = SystemColors.ControlLight;
            Alternate = Add("Alternate", Normal);
            Highlight = Add("Highlight", Normal);
            Highlight.BackColor = SystemColors.Highlight;
            Highlight.ForeColor = SystemColors.HighlightText;
            Focus = Add("Focus", Normal);
        }

        public CellStyle Normal { get; }
        public CellStyle Fixed { get; }
        public CellStyle Frozen { get; }
        public CellStyle Alternate { get; }
        public CellStyle Highlight { get; }
        public CellStyle Focus { get; }

        public CellStyle this[string name] => m_styles.TryGetValue(name, out var style) ? style : null;

        public bool Contains(string name) => m_styles.ContainsKey(name);

        public CellStyle Add(string name) => Add(name, null);

        /// <summary>
        /// A new style of that name based on baseStyle; an existing one of that name is returned as it is.
        /// </summary>
        public CellStyle Add(string name, CellStyle baseStyle)
        {
            if (!m_styles.TryGetValue(name, out var style))
            {
                style = new CellStyle(name, baseStyle);
                m_styles.Add(name, style);
            }
            return style;
        }
    }
}
