/*
 * Unit of work for the performance system: one PMSContext is shared by every repository it hands
 * out, and Commit saves all pending changes at once, auditing them when LogData asks for it.
 * Callers fetch repositories, stage changes through them and set LogData, then call Commit.
 */
using DAL.PMS.Entities.PerformanceSystem;
using DAL.PMS.Repositories;
using SharedKernel.Global.Entities;

namespace DAL.PMS
{
    public interface IUnitOfWork
    {
        /// <summary>
        /// When this is null or auditing is disabled, Commit saves without audit entries; when set,
        /// its UserCode and MenuCode must match SecurityUser and SystemMenu rows, or the audit gets
        /// no entries.
        /// </summary>
        DAL.Recruitment.LogData LogData { get; set; }
        int Commit();
        IRepo<AppraisalSettingDetail> AppraisalSettingDetailRepo { get; }
        IRepo<AppraisalEmployeeperiod> AppraisalEmployeeperiodRepo { get; }
        IRepo<AppraisalEmployeeSubEvaluation> AppraisalEmployeeSubEvaluationRepo { get; }
        IRepo<CompetencySetting> CompetencySettingRepo { get; }
        IRepo<CompetencyTypeSetting> CompetencyTypeSettingRepo { get; }
        IRepo<CompetencyTypeSettingDetail> CompetencyTypeSettingDetailRepo { get; }
        IRepo<CompetencyManagerHierarchy> CompetencyManagerHierarchyRepo { get; }
        IRepo<CompetencyManagerUser> CompetencyManagerUserRepo { get; }
        IRepo<CompetencyTypeEvaluation> CompetencyTypeEvaluationRepo { get; }
        IRepo<CompetencyEvaluation> CompetencyEvaluationRepo { get; }
        IRepo<CompetencyElementEvaluation> CompetencyElementEvaluationRepo { get; }
        IRepo<CompetencyEvaluationCourse> CompetencyEvaluationCourseRepo { get; }
        ICompetencyApprovalRepo CompetencyApprovalRepo { get; }
        IAppEmployeeEvaluationRepo AppEmployeeEvaluationRepo { get; }
        IConfigParameterRepo ConfigParameterRepository { get; }
        IPerformanceSysCommonRepo PerformanceSysCommonRepo { get; }
        IRepo<Employee> EmployeeRepo { get; }
        IRepo<SecurityUser> SecurityUserRepo { get; }
        IRepo<UserType> UserTypeRepository { get; }
        IRepo<Notification> NotificationRepo { get; }
    }

    public class UnitOfWork : IUnitOfWork
    {
        private readonly PMSContext _context;
        public DAL.Recruitment.LogData LogData { get; set; }

        public UnitOfWork(PMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the number of rows SaveChanges wrote, as passed back by AuditTrail.Commit.
        /// </summary>
        public int Commit() => DAL.Recruitment.AuditTrail.Commit(_context, LogData);

        /// <summary>
        /// Each getter builds a new repository on every access; since all share _context, an entity
        /// staged through one is saved along with the others, and keeping the returned instance is
        /// optional.
        /// </summary>
        public IRepo<AppraisalSettingDetail> AppraisalSettingDetailRepo => new Repo<AppraisalSettingDetail>(_context);
        public IRepo<AppraisalEmployeeperiod> AppraisalEmployeeperiodRepo => new Repo<AppraisalEmployeeperiod>(_context);
        public IRepo<AppraisalEmployeeSubEvaluation> AppraisalEmployeeSubEvaluationRepo => new Repo<AppraisalEmployeeSubEvaluation>(_context);
        public IRepo<CompetencySetting> CompetencySettingRepo => new Repo<CompetencySetting>(_context);
        public IRepo<CompetencyTypeSetting> CompetencyTypeSettingRepo => new Repo<CompetencyTypeSetting>(_context);
        public IRepo<CompetencyTypeSettingDetail> CompetencyTypeSettingDetailRepo => new Repo<CompetencyTypeSettingDetail>(_context);
        public IRepo<CompetencyManagerHierarchy> CompetencyManagerHierarchyRepo => new Repo<CompetencyManagerHierarchy>(_context);
        public IRepo<CompetencyManagerUser> CompetencyManagerUserRepo => new Repo<CompetencyManagerUser>(_context);
        public IRepo<CompetencyTypeEvaluation> CompetencyTypeEvaluationRepo => new Repo<CompetencyTypeEvaluation>(_context);
        public IRepo<CompetencyEvaluation> CompetencyEvaluationRepo => new Repo<CompetencyEvaluation>(_context);
        public IRepo<CompetencyElementEvaluation> CompetencyElementEvaluationRepo => new Repo<CompetencyElementEvaluation>(_context);
        public IRepo<CompetencyEvaluationCourse> CompetencyEvaluationCourseRepo => new Repo<CompetencyEvaluationCourse>(_context);
        /// <summary>
        /// Built over the same PMSContext, so its manager lookup sees the same connection and
        /// tracked state.
        /// </summary>
        public ICompetencyApprovalRepo CompetencyApprovalRepo => new CompetencyApprovalRepo(_context);
        public IAppEmployeeEvaluationRepo AppEmployeeEvaluationRepo => new AppEmployeeEvaluationRepo(_context);
        /// <summary>
        /// Both properties return a PerformanceSysCommonRepo, a new one on each access, exposing
        /// only the interface asked for.
        /// </summary>
        public IConfigParameterRepo ConfigParameterRepository => new PerformanceSysCommonRepo(_context);
        public IPerformanceSysCommonRepo PerformanceSysCommonRepo => new PerformanceSysCommonRepo(_context);
        public IRepo<Employee> EmployeeRepo => new Repo<Employee>(_context);
        /// <summary>
        /// SecurityUser comes from the shared kernel; this repository relies on PMSContext
        /// registering it explicitly.
        /// </summary>
        public IRepo<SecurityUser> SecurityUserRepo => new Repo<SecurityUser>(_context);
        public IRepo<UserType> UserTypeRepository => new Repo<UserType>(_context);
        public IRepo<Notification> NotificationRepo => new Repo<Notification>(_context);
    }
}
