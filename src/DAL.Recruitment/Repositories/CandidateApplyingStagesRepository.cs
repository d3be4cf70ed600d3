/*
 * Lists candidates' stage attempts for interview-result entry and records a result, moving the
 * candidate's application on. SaveInterviewResult upserts the detail with its evaluations and
 * reconciles files by name. It then sets the application's stage and PassedStages from the
 * candidate's ordered stage plan. Nothing here calls SaveChanges, so every change stays pending on
 * the shared context until that context is saved.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.IRepositories;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using SharedKernel.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class CandidateApplyingStagesRepository : ICandidateApplyingStagesRepository
    {
        private RecruitmentContext _context;
        public CandidateApplyingStagesRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewResult(CandidateApplyingStagesSearchDto search)
        {
            // Read once when the query is built, so the language is fixed for this query even
            // though it runs later.
            bool arabic = HeaderDataProperties.IsArabicLanguage;
            // An inner join on the job and user pair drops stage rows without an application. Each
            // null search criterion switches its filter off: with only SrchRecruitJobCode set to
            // 5, every stage row of job 5 comes back.
            return from stage in _context.JobApplyingStages
                   join apply in _context.ApplyForJobs on new { stage.RecruitJobCode, stage.ForeignerUserCode } equals new { apply.RecruitJobCode, apply.ForeignerUserCode }
                   where (search.SrchRecruitJobCode == null || stage.RecruitJobCode == search.SrchRecruitJobCode)
                      && (search.SrchInterviewStageCode == null || stage.PersonalInterviewStageCode == search.SrchInterviewStageCode)
                      && (search.SrchApplyForJobCode == null || apply.ApplyForJobCode == search.SrchApplyForJobCode)
                   orderby stage.JobApplyingStageCode
                   select new CandidateApplyingStagesModel
                   {
                       // Navigation properties in the projection become joins in the generated
                       // SQL, so no Include is needed.
                       JobApplyingStageCode = stage.JobApplyingStageCode,
                       ApplyForJobCode = apply.ApplyForJobCode,
                       RecruitJobCode = stage.RecruitJobCode,
                       ForeignerUserCode = stage.ForeignerUserCode,
                       PersonalInterviewStageCode = stage.PersonalInterviewStageCode,
                       CandidateName = arabic ? stage.ForeignerUserNavigation.Arabic_Name : stage.ForeignerUserNavigation.Name,
                       JobName = arabic ? stage.RecruitJobNavigation.PositionNavigation.Arabic_Name : stage.RecruitJobNavigation.PositionNavigation.Name,
                       PersonalInterviewStageName = arabic ? stage.PersonalInterviewStagesNavigation.Arabic_Name : stage.PersonalInterviewStagesNavigation.Name
                   };
        }

        public JobApplyingStageDetail GetJobApplyingStageById(int jobApplyingStageCode)
        {
            // Takes the last row of the ascending list, that is, the detail with the highest code,
            // or null when the attempt has none.
            return GetJobApplyingStageLst(jobApplyingStageCode).LastOrDefault();
        }

        public List<JobApplyingStageDetail> GetJobApplyingStageLst(int jobApplyingStageCode)
        {
            return _context.Set<JobApplyingStageDetail>().Include(p => p.JobApplyingStageEvaluations)
                .Where(p => p.JobApplyingStageCode == jobApplyingStageCode).OrderBy(p => p.JobApplyingStageDetailCode).ToList();
        }

        public List<JobApplyingStageFiles> GetJobApplyingStageFiles(int jobApplyingStageCode)
        {
            return _context.Set<JobApplyingStageFiles>().Where(p => p.JobApplyingStageCode == jobApplyingStageCode).ToList();
        }

        public void SaveInterviewResult(JobApplyingStageDetail entity, List<JobApplyingStageFiles> files)
        {
            var saved = _context.Set<JobApplyingStageDetail>().Include(p => p.JobApplyingStageEvaluations).FirstOrDefault(p => p.JobApplyingStageDetailCode == entity.JobApplyingStageDetailCode);
            // When no row has that detail code, the incoming entity is added together with its
            // evaluations.
            if (saved == null)
                _context.Add(entity);
            else
            {
                // Copies scalar values only; the evaluation collection is replaced wholesale by
                // the next two lines.
                _context.Entry(saved).CurrentValues.SetValues(entity);
                _context.RemoveRange(saved.JobApplyingStageEvaluations);
                saved.JobApplyingStageEvaluations = entity.JobApplyingStageEvaluations;
            }

            var savedFiles = GetJobApplyingStageFiles(entity.JobApplyingStageCode);
            // With a.pdf and b.pdf saved and b.pdf and c.pdf sent, a.pdf is removed, c.pdf is
            // added and b.pdf is left as it is.
            _context.RemoveRange(savedFiles.Where(p => !files.Any(f => f.FileName == p.FileName)));
            foreach (var file in files.Where(f => !savedFiles.Any(p => p.FileName == f.FileName)))
            {
                // The key is reset so the database assigns a new one, and the stage code is forced
                // so the file belongs to this attempt.
                file.JobApplyingStageFileCode = 0;
                file.JobApplyingStageCode = entity.JobApplyingStageCode;
                _context.Add(file);
            }

            // If no stage attempt has this code, stage is null and the next line throws.
            var stage = _context.JobApplyingStages.Find(entity.JobApplyingStageCode);
            // Single throws unless exactly one application exists for the job and user.
            var applyForJob = _context.ApplyForJobs.Single(p => p.RecruitJobCode == stage.RecruitJobCode && p.ForeignerUserCode == stage.ForeignerUserCode);
            // Any status other than Accepted, including null, fails the application without
            // changing its current stage.
            if (entity.ResultStatus != (byte)InterviewStageResultStatus.Accepted)
            {
                applyForJob.PassedStages = false;
                return;
            }
            var stages = new ApplyForJobsRepository(_context).GetForeignerJobStages(stage.RecruitJobCode, stage.ForeignerUserCode);
            // The attempt's stage must appear exactly once in the plan, or Single throws.
            var step = stages.Single(p => p.PersonalInterviewStageCode == stage.PersonalInterviewStageCode).StepNumber;
            // With steps 1, 2 and 4 and the current stage at step 2, the next stage is the one at
            // step 4.
            var next = stages.FirstOrDefault(p => p.StepNumber > step);
            if (next == null)
                applyForJob.PassedStages = true;
            else
            {
                // Moves the application to the next stage and resets PassedStages to null while
                // stages remain.
                applyForJob.PersonalInterviewStageCode = next.PersonalInterviewStageCode;
                applyForJob.PassedStages = null;
            }
        }
    }
}
