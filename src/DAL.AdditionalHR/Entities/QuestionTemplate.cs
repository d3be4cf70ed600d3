/*
 * Entity classes for question templates and the answer definitions tied to them. A
 * QuestionTemplate row carries a type code and names in English and Arabic, and each answer class
 * points back to its template through its own QuestionTemplateCode. Only multiple-choice and
 * ranking answers are exposed as collections on the template, so the other answer kinds are
 * reached by filtering their own sets on that code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DAL.Recruitment.Entities;

namespace DAL.AdditionalHR.Entities
{
    public class QuestionTemplate
    {
        [Key]
        public int QuestionTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int QuestionTypeCode { get; set; }
        /// <summary>
        /// The attribute names the foreign key on the answer side,
        /// MultiChoiceAnswer.QuestionTemplateCode, and the same holds for RankingAnswers below.
        /// </summary>
        [ForeignKey("QuestionTemplateCode")]
        public virtual ICollection<MultiChoiceAnswer> MultiChoiceAnswers { get; set; } = new List<MultiChoiceAnswer>();
        [ForeignKey("QuestionTemplateCode")]
        public virtual ICollection<RankingAnswer> RankingAnswers { get; set; } = new List<RankingAnswer>();
    }

    public class ClosedAnswer
    {
        [Key]
        public int ClosedAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int AnswerValue { get; set; }
    }

    public class NumRangeAnswer
    {
        [Key]
        public int NumRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int FromNumber { get; set; }
        public int ToNumber { get; set; }
    }

    public class DateRangeAnswer
    {
        [Key]
        public int DateRangeAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class MultiChoiceAnswer
    {
        [Key]
        public int MultiChoiceAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        /// <summary>
        /// Choice text is kept in English and Arabic columns side by side, matching the Name and
        /// Arabic_Name pairs.
        /// </summary>
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public bool IsTrue { get; set; }
    }

    public class RatingAnswer
    {
        [Key]
        public int RatingAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int RatingNumber { get; set; }
        public string RatingSymbolIcon { get; set; }
    }
}
