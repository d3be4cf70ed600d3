/*
 * Question template shape. Its multiple-choice answers use the shared kernel answer type and start
 * out null.
 */
using SharedKernel.AdditionalHR.Dtos;

namespace Models.AdditionalHR
{
    public class QuestionTemplateDto
    {
        public int QuestionTemplateCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int QuestionTypeCode { get; set; }
        public List<MultiChoiceAnswerDto> LstMultiChoiceAnswerModel { get; set; }
    }
}
