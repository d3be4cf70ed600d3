/*
 * Orientation entities: an orientation with display settings and its files, plus per-language
 * subtitle files for each orientation file.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.AdditionalHR.Entities.Orientations
{
    public class Orientation
    {
        [Key]
        public int OrientationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime CreationDate { get; set; }
        public bool SendNotifications { get; set; }
        public bool DisplayFromHiringDate { get; set; }
        /// <summary>
        /// Nullable, so an orientation may have no display duration.
        /// </summary>
        public int? DurationDisplayOrientations { get; set; }
        public bool AllNewEmployee { get; set; }
        /// <summary>
        /// Files are linked through `OrientationFile.OrientationCode`. The collection starts empty,
        /// so adding files needs no null check.
        /// </summary>
        [ForeignKey("OrientationCode")]
        public virtual ICollection<OrientationFile> OrientationFiles { get; set; } = new List<OrientationFile>();
    }

    public class OrientationFile
    {
        [Key]
        public int OrientationFileCode { get; set; }
        public int OrientationCode { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// Stores a subtitle file for one orientation file in one language, keyed by its own code.
    /// </summary>
    public class OrientationsFilesSubtitle
    {
        [Key]
        public int FileTranslationCode { get; set; }
        public int OrientationFileCode { get; set; }
        public string FileName { get; set; }
        public int LanguageId { get; set; }
    }
}
