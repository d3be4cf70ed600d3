using System.ComponentModel.DataAnnotations;

namespace DAL.Recruitment.Entities
{
    public class PersonalInterviewStages
    {
        [Key]
        public int PersonalInterviewStageCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class InterviewSchedule
    {
        [Key]
        public int InterviewScheduleCode { get; set; }
    }

    public class EvaluationParameter
    {
        [Key]
        public int EvaluationParameterCode { get; set; }
    }

    public class EvaluationParameterChoice
    {
        [Key]
        public int EvaluationParameterChoiceCode { get; set; }
    }

    public class EvaluationInterviewStage
    {
        [Key]
        public int EvaluationInterviewStageCode { get; set; }
    }

    public class ParameterType
    {
        [Key]
        public int ParameterTypeCode { get; set; }
    }

    public class HirinigDetails
    {
        [Key]
        public int HirinigDetailCode { get; set; }
    }

    public class RecEndorsement
    {
        [Key]
        public int EndorsementCode { get; set; }
    }
}
