/*
 * Shapes for evaluation parameters attached to an interview stage. The fields match the columns
 * the interview result migration adds.
 */
namespace Models.Recruitment
{
    public class EvaluationParameterDto
    {
        public int EvaluationInterviewStageCode { get; set; }
        public int EvaluationParameterCode { get; set; }
        public int ParameterTypeCode { get; set; }
        /// <summary>
        /// Nullable, matching the nullable MaxValueDegree column.
        /// </summary>
        public int? MaxValueDegree { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ParameterName { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Null until it is assigned, because it has no initialiser.
        /// </summary>
        public List<EvaluationParameterChoiceDto> EvaluationParameterChoice { get; set; }
    }

    public class EvaluationParameterChoiceDto
    {
        public int EvaluationParameterChoiceCode { get; set; }
        public string Description { get; set; }
        public bool IsTrue { get; set; }
    }
}
