/*
 * Carries one ranking answer option for a question template; RankingAnswerCorrect holds an
 * integer, not a flag.
 */
namespace SharedKernel.AdditionalHR.Dtos
{
    public class RankingAnswerDto
    {
        public int? RankingAnswerCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public string AnswerDescription { get; set; } = null!;
        public string? AnswerDescription_Arabic { get; set; }
        public int RankingAnswerCorrect { get; set; }
    }
}
