/*
 * Maps a genre row with a sort key and ARGB colours, where 0 stands for no colour. Equality and
 * hash code use GenreId, and each genre can point to a main genre.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_genre", "genreid")]
    public class ts_DataGenre : ts_DataObject
    {
        public int GenreId { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }
        public int BackColorArgb { get; set; }
        public int ForeColorArgb { get; set; }

        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(
            BackColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(BackColorArgb),
            ForeColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ForeColorArgb));

        /// <summary>
        /// The genre this one belongs to; a genre without one is its own main genre.
        /// </summary>
        public ts_DataGenre MainGenre
        {
            // Never null: a genre with no main genre set returns itself, so grouping by MainGenre
            // puts each top-level genre in its own group.
            get => m_mainGenre ?? this;
            set => m_mainGenre = value;
        }
        private ts_DataGenre m_mainGenre;

        public override bool Equals(object obj) => obj is ts_DataGenre other && other.GenreId == GenreId;

        public override int GetHashCode() => GenreId;

        public override string ToString() => Name;
    }
}
