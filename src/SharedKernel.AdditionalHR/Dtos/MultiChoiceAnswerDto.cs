/*
 * Carries one multi-choice answer option, linked to a question template by code, with an IsTrue
 * flag.
 */
namespace SharedKernel.AdditionalHR.Dtos
{
    public class MultiChoiceAnswerDto
    {
        public int? MultiChoiceAnswerCode { get; set; }
        /// <summary>
        /// The null! initializer only silences nullable warnings, so the value stays null until it
        /// is set.
        /// </summary>
        public string AnswerDescription { get; set; } = null!;
        public bool IsTrue { get; set; }
        public string? AnswerDescription_Arabic { get; set; }
        public int QuestionTemplateCode { get; set; }
    }
}
