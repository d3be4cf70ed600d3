/*
 * An answer option tied to a question template by QuestionTemplateCode, with English and Arabic
 * text and an integer RankingAnswerCorrect.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class RankingAnswer
    {
        [Key]
        public int RankingAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string AnswerDescription { get; set; }
        public string AnswerDescription_Arabic { get; set; }
        public int RankingAnswerCorrect { get; set; }
    }
}
