/*
 * Transfer shapes for orientation setup: the orientation itself, the files attached to it, and
 * per-language subtitle files for each attachment.
 */
namespace Models.AdditionalHR.Orientation
{
    public class OrientationDto
    {
        public int OrientationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime CreationDate { get; set; }
        public bool SendNotifications { get; set; }
        public bool DisplayFromHiringDate { get; set; }
        /// <summary>
        /// Nullable, so an orientation can have no display duration at all. It sits beside
        /// DisplayFromHiringDate.
        /// </summary>
        public int? DurationDisplayOrientations { get; set; }
        public bool AllNewEmployee { get; set; }
        /// <summary>
        /// Not initialised, so this list is null until it is assigned.
        /// </summary>
        public List<OrientationFileDto> OrientationFiles { get; set; }
    }

    public class OrientationFileDto
    {
        public int OrientationFileCode { get; set; }
        public int OrientationCode { get; set; }
        public string FileName { get; set; }
    }

    public class OrientationsFilesSubtitleDto
    {
        public int FileTranslationCode { get; set; }
        public int OrientationFileCode { get; set; }
        public string FileName { get; set; }
        public int LanguageId { get; set; }
    }
}
