/*
 * Prepares, for a competency evaluation save, the list of type evaluations to store. It holds a
 * single `CompetencyTypeEvaluation` stamped with the acting user and time, with one empty
 * `CompetencyEvaluation` per competency type setting of the given appraisal setting detail.
 */
using DAL.PMS.Entities.PerformanceSystem;

namespace BLL.PMS.AppServices.PerformanceSystem
{
    public partial class AppEmployeeCompetencyEvaluationAppService
    {
        /// <summary>
        /// Runs the settings query immediately through `ToList`. If no type setting matches
        /// `AppraisalSettingDetailCode`, the single type evaluation has an empty evaluation list.
        /// </summary>
        private List<CompetencyTypeEvaluation> GetprepareCompetencyTypeEvaluation(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime, byte type)
        {
            return new List<CompetencyTypeEvaluation>
            {
                new CompetencyTypeEvaluation
                {
                    Audit = new SharedKernel.Global.Entities.CreateModify { CreatedBy = actionBy, CreationDate = dateTime },
                    CompetencyEvaluations = _unitOfWork.CompetencyTypeSettingRepo.GetAllQueryable()
                        .Where(p => p.CompetencySetting.AppraisalSettingDetailCode == competencyEvaluation.AppraisalSettingDetailCode)
                        .Select(p => new CompetencyEvaluation { CompetencyTypeSettingCode = p.CompetencyTypeSettingCode }).ToList()
                }
            };
        }
    }
}
