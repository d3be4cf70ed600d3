/*
 * Contract for employee competency evaluations. It covers checking whether an employee may submit,
 * saving an evaluation, notifying the first approver in the track, and lookups of user types,
 * setting detail codes, employees by user type and self evaluations.
 */
using Models.PMS.PerformanceSystem;

namespace BLL.PMS._IAppServices.PerformanceSystem
{
    public interface IAppEmployeeCompetencyEvaluationAppService
    {
        bool CheckCanSubmit(int competencySettingCode, int employeeCode);
        void SaveEmployeeCompetencyEvaluation(CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime);
        void SendMailAndNotfToFirstApprovalInTrack(CompetencyEvaluationMasterSaveDto competencyEvaluation, int sentToUserCode, int actionBy);
        string GetUserTypeName(int userTypeId);
        List<int> GetlistCompetencyTypeSettingDetailCodeHierarchies(int appraisalSettingDetailCode, int employeeCode);
        List<int> GetSpecificUserListCompetencyTypeSettingDetailCode(int appraisalSettingDetailCode, int employeeCode);
        /// <summary>
        /// `employeeTypeId` and `userId` are nullable, so callers may omit them.
        /// </summary>
        int GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId);
        List<CompetencyEvaluationDto> GetCompetencySelfEvaluation(int competencySettingCode, int userCode, int periodCode);
    }
}
