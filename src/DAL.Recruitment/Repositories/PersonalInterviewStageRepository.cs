/*
 * Reads interview stage data in four ways: the stages of one recruit job in stage order, a single
 * stage by key, a stage name in the request language, and the evaluation links between parameters
 * and stages with their choices loaded.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class PersonalInterviewStageRepository : IPersonalInterviewStageRepository<PersonalInterviewStages>
    {
        private RecruitmentContext _context;
        public PersonalInterviewStageRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public List<PersonalInterviewStages> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            // With no job code, every stage is returned in database order.
            if (recruitJobCode == null)
                return _context.Set<PersonalInterviewStages>().ToList();
            // With a job code, the stages are reached through the job's RecruitJobStages rows and
            // ordered by RecruitJobStageCode. A stage linked to the job twice therefore appears
            // twice in the result.
            return _context.Set<RecruitJobStages>().Where(p => p.RecruitJobCode == recruitJobCode)
                .OrderBy(p => p.RecruitJobStageCode).Select(p => p.PersonalInterviewStagesNavigation).ToList();
        }

        public PersonalInterviewStages GetById(int id)
        {
            return _context.Set<PersonalInterviewStages>().Find(id);
        }

        public string GetPersonalInterviewStageName(int personalInterviewStageCode)
        {
            // HeaderDataProperties.IsArabicLanguage chooses between Arabic_Name and Name. The
            // result is null when no stage has the given code.
            return _context.Set<PersonalInterviewStages>().Where(p => p.PersonalInterviewStageCode == personalInterviewStageCode)
                .Select(p => HeaderDataProperties.IsArabicLanguage ? p.Arabic_Name : p.Name).FirstOrDefault();
        }

        public List<EvaluationInterviewStage> GetEvaluationInterviewStage(int? evaluationParameterCode, int? personalInterviewStageCode)
        {
            // Each filter is skipped when its argument is null, so passing two nulls returns every
            // row. Each row comes with its evaluation parameter and that parameter's choices.
            return _context.Set<EvaluationInterviewStage>().Include(p => p.EvaluationParameterNavigation.EvaluationParameterChoices)
                .Where(p => (evaluationParameterCode == null || p.EvaluationParameterCode == evaluationParameterCode)
                    && (personalInterviewStageCode == null || p.PersonalInterviewStageCode == personalInterviewStageCode)).ToList();
        }
    }
}
