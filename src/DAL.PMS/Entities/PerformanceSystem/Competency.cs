/*
 * Competency catalogue: a Competency groups CompetencyElement rows through
 * CompetencyElementCompetency link rows, and each element can be tied to positions, sections and
 * levels through its own link tables. The foreign keys of these collections sit on the link side
 * and are named through nameof of the link's property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.PMS.Entities.PerformanceSystem
{
    public class Competency
    {
        [Key]
        public int CompetencyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Foreign key is CompetencyElementCompetency.CompetencyCode; the link row's
        /// CompetencyElement navigation then reaches the element itself.
        /// </summary>
        [ForeignKey(nameof(CompetencyElementCompetency.CompetencyCode))]
        public virtual ICollection<CompetencyElementCompetency> CompetencyElementCompetencies { get; set; }
    }

    public class CompetencyElement
    {
        [Key]
        public int CompetencyElementCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string DescriptionEn { get; set; }
        public string DescriptionAr { get; set; }
        /// <summary>
        /// Flag kept alongside the position, section and level link collections below.
        /// </summary>
        public bool ForAllCompany { get; set; }
        /// <summary>
        /// Each of the three collections uses the link table's CompetencyElementCode as foreign
        /// key; an element may have any number of rows in each, including none.
        /// </summary>
        [ForeignKey(nameof(CompetencyElementPosition.CompetencyElementCode))]
        public virtual ICollection<CompetencyElementPosition> CompetencyElementPositions { get; set; }
        [ForeignKey(nameof(CompetencyElementSection.CompetencyElementCode))]
        public virtual ICollection<CompetencyElementSection> CompetencyElementSections { get; set; }
        [ForeignKey(nameof(CompetencyElementLevel.CompetencyElementCode))]
        public virtual ICollection<CompetencyElementLevel> CompetencyElementLevels { get; set; }
    }

    public class CompetencyElementCompetency
    {
        [Key]
        public int CompetencyElementCompetencyCode { get; set; }
        public int CompetencyCode { get; set; }
        public int CompetencyElementCode { get; set; }
        [ForeignKey(nameof(CompetencyElementCode))]
        public virtual CompetencyElement CompetencyElement { get; set; }
    }

    /// <summary>
    /// Holds a position code as a plain int with no navigation; Employee also has a PositionCode
    /// column, and the section and level links follow the same pattern.
    /// </summary>
    public class CompetencyElementPosition
    {
        [Key]
        public int CompetencyElementPositionCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public int PositionCode { get; set; }
    }

    public class CompetencyElementSection
    {
        [Key]
        public int CompetencyElementSectionCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public int SectionCode { get; set; }
    }

    public class CompetencyElementLevel
    {
        [Key]
        public int CompetencyElementLevelCode { get; set; }
        public int CompetencyElementCode { get; set; }
        public int LevelCode { get; set; }
    }
}
