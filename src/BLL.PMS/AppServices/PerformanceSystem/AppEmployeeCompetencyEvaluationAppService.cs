/*
 * Saves and reads an employee's competency evaluations for an appraisal period, and starts the
 * approval signature track once enough evaluators have submitted. SaveEmployeeCompetencyEvaluation
 * is the main write path. It checks mandatory comments and the approval state, then finds or
 * creates the employee-period, sub-evaluation, type-evaluation and competency-evaluation rows in
 * that order, committing between levels so later queries can see the new keys. It then adds or
 * edits element evaluations and the course entry. On a manager submit, CheckCompetencyApproval
 * counts submitting evaluators against a configured threshold and mails the step-one signer, using
 * GetEmailTemplate for the message. GetCompetencySelfEvaluation is the read path: it filters
 * elements by the employee's position, section and level and merges in saved results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using Models.PMS.PerformanceSystem;

namespace BLL.PMS.AppServices.PerformanceSystem
{
    public partial class AppEmployeeCompetencyEvaluationAppService :
        _IAppServices.PerformanceSystem.IAppEmployeeCompetencyEvaluationAppService, _IAppServices.ILogData, SharedKernel.Global.SendEmailSetting.ISendMailData
    {
        #region Feild
        /// <summary>
        /// Used only in GetEmailTemplate, to turn the stored template model into the DTO that is
        /// sent.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Shared by every method. Adds and edits stay pending until Commit, so where a method
        /// commits decides what later queries can see.
        /// </summary>
        private readonly DAL.PMS.IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller and copied onto the unit of work at the start of each save.
        /// </summary>
        public DAL.Recruitment.LogData LogData { get; set; }
        /// <summary>
        /// Passed unchanged to PMSHelper.SendMail when the first signer of the approval track is
        /// notified.
        /// </summary>
        public SharedKernel.Global.SendEmailSetting.SendMailData SendMailData { get; set; }

        #endregion Feild

        #region Constructor

        public AppEmployeeCompetencyEvaluationAppService(DAL.PMS.IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;

            _mapper = mapper;
        }

        #endregion Constructor

        /// <summary>
        /// Returns true only when at least one saved element evaluation has Submit set and no
        /// approval with status 3 exists for the same appraisal setting detail, period and
        /// employee. With no submitted row it returns false without querying. With submitted rows
        /// and a status-3 approval present it also returns false. The detail's
        /// CompetencyTypeSetting.CompetencySetting navigation must be reachable, because the query
        /// reads it.
        /// </summary>
        private bool CheckIsSubmited(int employeeCode, int periodCode, List<DAL.PMS.Entities.PerformanceSystem.CompetencyElementEvaluation> savedEmpElementEvaluations, DAL.PMS.Entities.PerformanceSystem.CompetencyTypeSettingDetail appraisalSettingDetail)
        {
            if (savedEmpElementEvaluations.Any(y => y.Submit))
            {
                return !_unitOfWork.CompetencyApprovalRepo.GetAllQueryable()
                    .Where(p => p.AppraisalSettingDetailCode == appraisalSettingDetail.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode)
                    .Where(p => p.AppraisalSettingPeriodCode == periodCode)
                    .Where(p => p.EmployeeCode == employeeCode)
                    .Where(p => p.Status == 3)
                    .Any();
            }

            return false;
        }

        /// <summary>
        /// Finds the appraisal setting detail that owns the competency setting, then collects every
        /// manager-type type setting under that detail. The result is true only if the employee has
        /// at least one competency evaluation for each of them. An empty list of type settings
        /// gives true.
        /// </summary>
        public bool CheckCanSubmit(int competencySettingCode, int employeeCode)
        {
            var appraisalSettingDetailCode = _unitOfWork.CompetencySettingRepo.GetAllQueryable().Where(p => p.CompetencySettingCode == competencySettingCode).Select(p => p.AppraisalSettingDetailCode).FirstOrDefault();

            List<int> competencyTypeSettingCodes = _unitOfWork.CompetencyTypeSettingDetailRepo.GetAllQueryable()
                .Where(p => p.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode == appraisalSettingDetailCode)
                .Where(p => p.EvaluationTypeCode == (byte)CompetencyEvaluationTypeEnum.Manager)
                .Select(p => p.CompetencyTypeSettingCode).ToList();

            foreach (var code in competencyTypeSettingCodes)
            {
                // Runs one query per type setting and stops at the first that has no evaluation.
                // The filter is on employee and type setting only, so an evaluation from any
                // period counts.
                var empCompetencyEvaluationEntity = _unitOfWork.CompetencyEvaluationRepo.GetAllQueryable()
                    .Where(p => p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.EmployeeCode == employeeCode)
                    .Where(e => e.CompetencyTypeSettingCode == code).ToList();

                if (!empCompetencyEvaluationEntity.Any())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the element codes shown to an employee in two passes. Elements flagged
        /// ForAllCompany are always included. Any other element is included only if each of its
        /// position, section and level lists is empty or contains the employee's value. Example: an
        /// element limited to positions {4, 7}, with no sections and no levels, is kept for an
        /// employee in position 7 and dropped for position 5. An element linked to several
        /// competencies can appear more than once, which is harmless because callers only test
        /// Contains.
        /// </summary>
        private List<int> GetEmployeeCompetencyElementCodesForEvaluation(int employeeCode, List<DAL.PMS.Entities.PerformanceSystem.CompetencyTypeSetting> listCompetencyEvaluationEntity)
        {
            var result = new List<int>();

            var competencyElementCodeForAllCompaniesList = listCompetencyEvaluationEntity
                .Select(p => p.Competency)
                .SelectMany(p => p.CompetencyElementCompetencies.Where(x => x.CompetencyElement.ForAllCompany))
                .Select(p => p.CompetencyElementCode).ToList();

            result.AddRange(competencyElementCodeForAllCompaniesList);

            // Loaded once and read by all three attribute filters below.
            var employeeEntity = _unitOfWork.EmployeeRepo.GetById(employeeCode);

            var competencyElementCodeForEmployeeList = listCompetencyEvaluationEntity
                .Select(p => p.Competency)
                .SelectMany(p => p.CompetencyElementCompetencies)
                .Where(p => !p.CompetencyElement.ForAllCompany)
                .Where(p => p.CompetencyElement.CompetencyElementPositions.Count == 0 || p.CompetencyElement.CompetencyElementPositions.Any(x => x.PositionCode == employeeEntity.PositionCode))
                .Where(p => p.CompetencyElement.CompetencyElementSections.Count == 0 || p.CompetencyElement.CompetencyElementSections.Any(x => x.SectionCode == employeeEntity.SectionCode))
                .Where(p => p.CompetencyElement.CompetencyElementLevels.Count == 0 || p.CompetencyElement.CompetencyElementLevels.Any(x => x.LevelCode == employeeEntity.LevelCode))
                .Select(p => p.CompetencyElementCode).ToList();

            result.AddRange(competencyElementCodeForEmployeeList);

            return result;
        }

        /// <summary>
        /// Returns the type setting codes the current user may evaluate for an employee. It joins
        /// two sources without removing duplicates. The first source is hierarchy rows where the
        /// current employee is the evaluated employee's manager for the row's user type. The second
        /// is details whose manager evaluator type is 2 and whose user list contains userCode. The
        /// first detail in the queryable fixes the appraisal setting detail. When isgetcompetency
        /// is set, the hierarchy rows are further narrowed to that detail's competency setting.
        /// </summary>
        private List<int> GetListCompetencyTypeSettingCode(int userCode, int curentEmployeeCode, int employeeCode, IQueryable<DAL.PMS.Entities.PerformanceSystem.CompetencyTypeSettingDetail> CompetencyTypeSettingDetailAsQueryable, bool isgetcompetency = false)
        {
            var result = new List<int>();

            var appraisalSettingDetail = CompetencyTypeSettingDetailAsQueryable.FirstOrDefault();

            var competencyManagerHierarchies = _unitOfWork.CompetencyManagerHierarchyRepo.GetAllQueryable()
                .Where(p => p.CompetencyManagerEvaluation.CompetencyTypeSettingDetail.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode == appraisalSettingDetail.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode)
                .WhereIf(isgetcompetency, p => p.CompetencyManagerEvaluation.CompetencyTypeSettingDetail.CompetencyTypeSetting.CompetencySettingCode == appraisalSettingDetail.CompetencyTypeSetting.CompetencySettingCode)
                .ToList();

            var hierarchyCompetencyTypeSettingCodes = new List<int>();

            foreach (var hierarchy in competencyManagerHierarchies)
            {
                // One manager lookup per hierarchy row, keyed by the row's user type.
                var managerCode = _unitOfWork.AppEmployeeEvaluationRepo.GetEmployeeMangerCode(employeeCode, hierarchy.UserTypeCode);

                // The HasValue test keeps a missing manager from ever matching the current
                // employee.
                if (managerCode.HasValue && curentEmployeeCode == managerCode)
                    hierarchyCompetencyTypeSettingCodes.Add(hierarchy.CompetencyManagerEvaluation.CompetencyTypeSettingDetail.CompetencyTypeSettingCode);
            }

            result.AddRange(hierarchyCompetencyTypeSettingCodes);

            var specificUserCompetencyTypeSettingCodes = CompetencyTypeSettingDetailAsQueryable
                .Where(p => p.CompetencyManagerEvaluations.ManagerEvaluatorType == 2)
                .Where(p => p.CompetencyManagerEvaluations.CompetencyManagerUsers.Any(x => x.UserCode == userCode))
                .Select(p => p.CompetencyTypeSettingCode).ToList();

            result.AddRange(specificUserCompetencyTypeSettingCodes);

            return result;
        }

        public void SaveEmployeeCompetencyEvaluation(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime)
        {
            // Copied here so that every repository write in this save carries the caller's log
            // data.
            _unitOfWork.LogData = LogData;
            // Any type other than Self takes the manager path. It applies the manager
            // mandatory-comment rule, rejects the save if an approval is already in status 1 or 2,
            // and on submit updates the approval count. CheckCompetencyApproval commits on its
            // own, so its changes are stored before the evaluation rows below are written.
            if (competencyEvaluation.Type != (byte)CompetencyEvaluationTypeEnum.Self)
            {
                CheckValidationMandatoryComment(competencyEvaluation, (byte)CompetencyEvaluationTypeEnum.Manager);
                CheckHaveCompetencyApprovalPendingORApproved(competencyEvaluation);

                if (competencyEvaluation.Submit)
                    CheckCompetencyApproval(competencyEvaluation, actionBy, dateTime);
            }
            else
            {
                // A self evaluation only has its mandatory comments checked; approvals are not
                // touched.
                CheckValidationMandatoryComment(competencyEvaluation, (byte)CompetencyEvaluationTypeEnum.Self);
            }

            var appraisalSettingDetail = _unitOfWork.AppraisalSettingDetailRepo.GetById(competencyEvaluation.AppraisalSettingDetailCode);

            // FirstOrDefault yields 0 when no employee-period row exists for this appraisal
            // setting and period. That case skips the branch below and builds the whole chain from
            // the period down, starting at the new AppraisalEmployeeperiod.
            var appraisalEmployeeperiodCode = _unitOfWork.AppraisalEmployeeperiodRepo.GetAllQueryable()
                .Where(p => p.AppraisalSettingCode == appraisalSettingDetail.AppraisalSettingCode)
                .Where(p => p.AppraisalperiodCode == competencyEvaluation.PeriodCode)
                .Select(p => p.AppraisalEmployeeperiodCode).FirstOrDefault();

            // Three cases follow: no sub-evaluation for the employee; a sub-evaluation without
            // type evaluations; or both present, where the specific competency evaluation is found
            // or created and its element rows are edited or added.
            if (appraisalEmployeeperiodCode > 0)
            {
                // Matches on period, appraisal setting, sub-evaluation and employee, so each
                // employee has at most one row picked per sub-evaluation in a period.
                var appraisalEmployeeSubEvaluation = _unitOfWork.AppraisalEmployeeSubEvaluationRepo.GetAllQueryable()
                    .Where(p => p.AppraisalEmployeeperiod.AppraisalEmployeeperiodCode == appraisalEmployeeperiodCode)
                    .Where(p => p.AppraisalEmployeeperiod.AppraisalSettingCode == appraisalSettingDetail.AppraisalSettingCode)
                    .Where(p => p.SubEvaluationCode == appraisalSettingDetail.SubEvaluationCode)
                    .Where(p => p.EmployeeCode == competencyEvaluation.EmployeeCode)
                    .FirstOrDefault();

                if (appraisalEmployeeSubEvaluation == null)
                {
                    // The new sub-evaluation already carries its type evaluations, so one AddRange
                    // stores both levels once it is linked to the existing period.
                    var appraisalEmployeeSubEvaluations = PrepareAddAppraisalEmployeeSubEvaluations(competencyEvaluation, actionBy, dateTime, appraisalSettingDetail, competencyEvaluation.Type);

                    foreach (var subEvaluation in appraisalEmployeeSubEvaluations)
                        subEvaluation.AppraisalEmployeeperiodCode = appraisalEmployeeperiodCode;

                    _unitOfWork.AppraisalEmployeeSubEvaluationRepo.AddRange(appraisalEmployeeSubEvaluations);
                    // Commit before adding element rows. AddCompetencyElementEvaluationSaveList
                    // finds the competency evaluation by querying the database, so uncommitted
                    // rows would not be found.
                    _unitOfWork.Commit();

                    AddCompetencyElementEvaluationSaveList(competencyEvaluation, actionBy, dateTime);

                    if (competencyEvaluation.Course != null)
                        SaveCompetencyEvaluationCourse(competencyEvaluation, actionBy, dateTime);
                }
                else if (appraisalEmployeeSubEvaluation.CompetencyTypeEvaluations == null || appraisalEmployeeSubEvaluation.CompetencyTypeEvaluations.Count == 0)
                {
                    // The sub-evaluation exists but has no type evaluations. New ones are linked
                    // to it by key and committed, for the same query-after-commit reason as above.
                    var competencyTypeEvaluations = GetprepareCompetencyTypeEvaluation(competencyEvaluation, actionBy, dateTime, competencyEvaluation.Type);

                    foreach (var competencyTypeEvaluation in competencyTypeEvaluations)
                        competencyTypeEvaluation.AppraisalEmployeeSubEvaluationCode = appraisalEmployeeSubEvaluation.AppraisalEmployeeSubEvaluationCode;

                    _unitOfWork.CompetencyTypeEvaluationRepo.AddRange(competencyTypeEvaluations);
                    _unitOfWork.Commit();

                    AddCompetencyElementEvaluationSaveList(competencyEvaluation, actionBy, dateTime);

                    if (competencyEvaluation.Course != null)
                        SaveCompetencyEvaluationCourse(competencyEvaluation, actionBy, dateTime);
                }
                else
                {
                    // Both levels exist, so this looks for the competency evaluation of the
                    // requested type setting among those already stored.
                    var competencyEvaluationEntity = appraisalEmployeeSubEvaluation.CompetencyTypeEvaluations
                        .SelectMany(p => p.CompetencyEvaluations)
                        .Where(p => p.CompetencyTypeSettingCode == competencyEvaluation.CompetencyTypeSettingCode)
                        .FirstOrDefault();

                    if (competencyEvaluationEntity == null)
                    {
                        // Attached to the first type evaluation of the sub-evaluation. The empty
                        // collections let the reads of CompetencyElementEvaluations and
                        // CompetencyEvaluationCourses below run on the new entity. Commit assigns
                        // the key that is passed on at the add step.
                        competencyEvaluationEntity = new DAL.PMS.Entities.PerformanceSystem.CompetencyEvaluation()
                        {
                            CompetencyTypeEvaluationCode = appraisalEmployeeSubEvaluation.CompetencyTypeEvaluations.First().CompetencyTypeEvaluationCode,
                            CompetencyTypeSettingCode = competencyEvaluation.CompetencyTypeSettingCode,
                            CompetencyElementEvaluations = new List<DAL.PMS.Entities.PerformanceSystem.CompetencyElementEvaluation>(),
                            CompetencyEvaluationCourses = new List<DAL.PMS.Entities.PerformanceSystem.CompetencyEvaluationCourse>()
                        };

                        _unitOfWork.CompetencyEvaluationRepo.Add(competencyEvaluationEntity);
                        _unitOfWork.Commit();
                    }

                    // Only rows written by this evaluator (actionBy) are updated, so each
                    // evaluator keeps a separate set of element results under the same competency
                    // evaluation.
                    var savedElementEvaluations = competencyEvaluationEntity.CompetencyElementEvaluations.Where(p => p.EvaluationBy == actionBy).ToList();

                    if (savedElementEvaluations != null && savedElementEvaluations.Count > 0)
                    {
                        foreach (var item in savedElementEvaluations)
                        {
                            // Each stored row takes the incoming item with the same element code.
                            // Submit comes from the master flag here, while newly added rows take
                            // Submit from each item.
                            var elementEvaluation = competencyEvaluation.CompetencyElementEvaluationSaveList.Where(p => p.CompetencyElementCode == item.CompetencyElementCode).FirstOrDefault();

                            item.Result = elementEvaluation.Result;
                            item.Comment = elementEvaluation.Comment;
                            item.Submit = competencyEvaluation.Submit;

                            _unitOfWork.CompetencyElementEvaluationRepo.Edit(item.CompetencyElementEvaluationCode, item);
                        }
                    }
                    else
                    {
                        // The code passed in overrides the one the method would look up, tying new
                        // rows to the evaluation found or created just above.
                        AddCompetencyElementEvaluationSaveList(competencyEvaluation, actionBy, dateTime, competencyEvaluationEntity.CompetencyEvaluationCode);
                    }

                    // The course entry is also per evaluator. When none exists for actionBy, a
                    // null goes to SaveCompetencyEvaluationCourse and a new entry is added instead
                    // of edited.
                    var savedCourse = competencyEvaluationEntity.CompetencyEvaluationCourses.Where(p => p.EvaluationBy == actionBy).FirstOrDefault();

                    if (competencyEvaluation.Course != null)
                        SaveCompetencyEvaluationCourse(competencyEvaluation, actionBy, dateTime, savedCourse);
                }

                // Stores the element and course adds or edits left pending by whichever of the
                // three cases ran.
                _unitOfWork.Commit();
                return;
            }

            // No employee-period exists yet. The period, its sub-evaluation and type evaluations
            // are built as one object graph, so a single Add and Commit stores all levels and
            // their keys.
            var appraisalEmployeeperiod = new DAL.PMS.Entities.PerformanceSystem.AppraisalEmployeeperiod()
            {
                AppraisalSettingCode = appraisalSettingDetail.AppraisalSettingCode,
                AppraisalperiodCode = competencyEvaluation.PeriodCode,
                AppraisalEmployeeSubEvaluations = PrepareAddAppraisalEmployeeSubEvaluations(competencyEvaluation, actionBy, dateTime, appraisalSettingDetail, competencyEvaluation.Type),
                Audit = new SharedKernel.Global.Entities.CreateModify() { CreatedBy = actionBy, CreationDate = dateTime }
            };

            _unitOfWork.AppraisalEmployeeperiodRepo.Add(appraisalEmployeeperiod);
            _unitOfWork.Commit();

            // Runs after the commit so the lookup inside finds the competency evaluation just
            // created.
            AddCompetencyElementEvaluationSaveList(competencyEvaluation, actionBy, dateTime);

            if (competencyEvaluation.Course != null)
                SaveCompetencyEvaluationCourse(competencyEvaluation, actionBy, dateTime);

            // Stores the pending element rows and the course entry.
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Tracks how many evaluators have submitted for an employee, appraisal setting detail and
        /// period. Once the count reaches the configured threshold it sets status 1 and notifies
        /// the first signer. All changes are committed at the end of the method.
        /// </summary>
        private void CheckCompetencyApproval(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime)
        {
            var competencyApproval = _unitOfWork.CompetencyApprovalRepo.GetAllQueryable()
                .Where(p => p.AppraisalSettingDetailCode == competencyEvaluation.AppraisalSettingDetailCode)
                .Where(p => p.AppraisalSettingPeriodCode == competencyEvaluation.PeriodCode)
                .Where(p => p.EmployeeCode == competencyEvaluation.EmployeeCode)
                .FirstOrDefault();

            // The threshold comes from a configuration parameter converted with Convert.ToInt32.
            var evaluatorNumStartSignature = Convert.ToInt32(_unitOfWork.ConfigParameterRepository.GetConfigParameterValueByKey(DAL.PMS.ConfigParametersKeys.EvaluatorNumStartCompetencySignature));

            if (competencyApproval != null)
            {
                // Example: with a threshold of 3 and a stored count of 2, the new count is 3, so
                // status becomes 1 and the step-one signer is mailed. With a stored count of 1,
                // the count becomes 2 and nothing else changes. Once status is 1,
                // CheckHaveCompetencyApprovalPendingORApproved rejects further manager saves
                // before they reach here.
                var countEvaluatorSubmited = competencyApproval.CountEvaluatorSubmited + 1;

                if (countEvaluatorSubmited >= evaluatorNumStartSignature)
                {
                    competencyApproval.CountEvaluatorSubmited = countEvaluatorSubmited;
                    competencyApproval.Status = 1;

                    // The step-one signer is read from the signatures built on the first submit.
                    var firstApprovalUserCode = competencyApproval.CompetencyApprovalSignatures.Where(p => p.StepNumber == 1).Select(p => p.UserCode).FirstOrDefault();

                    SendMailAndNotfToFirstApprovalInTrack(competencyEvaluation, firstApprovalUserCode, actionBy);
                }
                else
                {
                    competencyApproval.CountEvaluatorSubmited = countEvaluatorSubmited;
                }

                _unitOfWork.CompetencyApprovalRepo.Edit(competencyApproval);
            }
            else
            {
                // First submit for this employee and period. The approval starts with a count of 1
                // and is set to status 1 at once only when the threshold is 1; for example, a
                // threshold of 2 leaves status 0 and sends no mail.
                var appraisalSettingDetail = _unitOfWork.AppraisalSettingDetailRepo.GetAllQueryable()
                    .Where(p => p.AppraisalSettingDetailCode == competencyEvaluation.AppraisalSettingDetailCode)
                    .FirstOrDefault();

                var newCompetencyApproval = new DAL.PMS.Entities.PerformanceSystem.CompetencyApproval()
                {
                    AppraisalSettingDetailCode = competencyEvaluation.AppraisalSettingDetailCode,
                    AppraisalSettingPeriodCode = competencyEvaluation.PeriodCode,
                    EmployeeCode = competencyEvaluation.EmployeeCode,
                    CountEvaluatorSubmited = 1,
                    Status = (byte)(evaluatorNumStartSignature == 1 ? 1 : 0),
                    TrackCode = appraisalSettingDetail.CompetencyTrackCode.GetValueOrDefault(),
                    Audit = new SharedKernel.Global.Entities.CreateModify() { CreatedBy = actionBy, CreationDate = dateTime }
                };

                var signatures = new List<DAL.PMS.Entities.PerformanceSystem.CompetencyApprovalSignature>();
                int stepNumber = 1;
                byte turn = 0;

                // One signature per track detail, in the track's order. Step numbers run 1, 2, 3
                // and so on; the first signature gets turn 0 and every later one turn 1. Example:
                // three details give steps 1, 2 and 3 with turns 0, 1 and 1.
                foreach (var trackDetail in appraisalSettingDetail.CompetencyTrack.EvaluationTrackDetail)
                {
                    // Resolves the employee's manager for the detail's user type, then maps that
                    // manager to a security user. A result of 0 throws with the user type name,
                    // before the approval has been added.
                    var managerCode = _unitOfWork.CompetencyApprovalRepo.GetEmployeeMangerCode(competencyEvaluation.EmployeeCode, trackDetail.UserTypeCode, "", "");

                    var signatureUserCode = GetEmployeeByUserType(managerCode.GetValueOrDefault(), trackDetail.UserTypeCode, null);

                    if (signatureUserCode == 0)
                        throw new DALTATO.Exceptions.CustomException(string.Format(Models.PMS.Resource.PerformanceSystemCommonRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeCode)));

                    signatures.Add(new DAL.PMS.Entities.PerformanceSystem.CompetencyApprovalSignature()
                    {
                        UserCode = signatureUserCode,
                        UserTypeCode = trackDetail.UserTypeCode,
                        StepNumber = stepNumber,
                        Turn = turn,
                        Approved = 0
                    });

                    stepNumber++;
                    turn = 1;
                }

                newCompetencyApproval.CompetencyApprovalSignatures = signatures;

                // Added here and stored by the Commit at the end, together with the new
                // signatures.
                _unitOfWork.CompetencyApprovalRepo.Add(newCompetencyApproval);

                var firstApprovalUserCode = signatures.Where(p => p.StepNumber == 1).Select(p => p.UserCode).FirstOrDefault();

                // Mail goes out only when the first submit already meets the threshold.
                if (newCompetencyApproval.Status == 1)
                    SendMailAndNotfToFirstApprovalInTrack(competencyEvaluation, firstApprovalUserCode, actionBy);
            }

            _unitOfWork.Commit();
        }

        /// <summary>
        /// Builds the rendered template, looks up the recipient's security user, and sends to that
        /// single recipient. The appraisal setting detail code and SendMailData are passed through
        /// to PMSHelper.SendMail.
        /// </summary>
        public void SendMailAndNotfToFirstApprovalInTrack(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int sentToUserCode, int actionBy)
        {
            var emailTemplate = GetEmailTemplate(competencyEvaluation);

            var securityUser = _unitOfWork.SecurityUserRepo.GetById(sentToUserCode);

            // The mail helper takes a list of employee DTOs, so the recipient's security-user
            // fields are copied into one. A missing employee code becomes 0.
            var employee = new SharedKernel.Global.Dto.EmployeeDto()
            {
                EMail = securityUser.Email,
                Name = securityUser.Name,
                Arabic_Name = securityUser.Arabic_Name,
                EmployeeCode = securityUser.EmployeeCode.GetValueOrDefault()
            };

            var employees = new List<SharedKernel.Global.Dto.EmployeeDto>();
            employees.Add(employee);

            BLL.PMS.Helper.PMSHelper.SendMail(_unitOfWork, emailTemplate, actionBy, employees, SendMailData, competencyEvaluation.AppraisalSettingDetailCode, true);
        }

        /// <summary>
        /// Loads the appraisal setting detail together with its evaluation, sub-evaluation and
        /// period details through Include. It then fills English and Arabic fields for the period
        /// matching PeriodCode and the evaluated employee, and renders the template body with
        /// RazorParse. Only the body is rendered; other template fields are returned as mapped.
        /// </summary>
        private SharedKernel.Global.Dto.EmailTemplateDto GetEmailTemplate(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation)
        {
            var appraisalSettingDetail = _unitOfWork.AppraisalSettingDetailRepo.GetAllQueryable()
                .Include(p => p.AppraisalSetting).ThenInclude(p => p.Evaluation)
                .Include(p => p.SubEvaluation)
                .Include(p => p.AppraisalSettingPeriodDetails).ThenInclude(p => p.AppraisalSettingPeriod)
                .Where(p => p.AppraisalSettingDetailCode == competencyEvaluation.AppraisalSettingDetailCode)
                .FirstOrDefault();

            var periodDetail = appraisalSettingDetail.AppraisalSettingPeriodDetails.Where(p => p.AppraisalSettingPeriodCode == competencyEvaluation.PeriodCode).FirstOrDefault();

            var employee = _unitOfWork.EmployeeRepo.GetById(competencyEvaluation.EmployeeCode);

            // Template 502 is fetched by this fixed id.
            var emailTemplateModel = _unitOfWork.PerformanceSysCommonRepo.GetEmailTemplate(502);

            var emailTemplate = _mapper.Map<SharedKernel.Global.Dto.EmailTemplateDto>(emailTemplateModel);

            var signatureFields = new Models.PMS.PerformanceSystem.CompetencySignatureFields();
            signatureFields.EvaluationName = appraisalSettingDetail.AppraisalSetting.Evaluation.Name;
            signatureFields.EvaluationNameAR = appraisalSettingDetail.AppraisalSetting.Evaluation.Arabic_Name;
            signatureFields.PYear = appraisalSettingDetail.AppraisalSetting.PYear.ToString();
            signatureFields.SubEvaluationName = appraisalSettingDetail.SubEvaluation.Name;
            signatureFields.SubEvaluationNameAR = appraisalSettingDetail.SubEvaluation.Arabic_Name;
            // A missing date becomes DateTime's default, so it is formatted as 0001-01-01 in the
            // mail.
            signatureFields.PeriodFrom = periodDetail.CompetencyFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            signatureFields.PeriodTo = periodDetail.CompetencyToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            signatureFields.PeriodName = periodDetail.AppraisalSettingPeriod.Name;
            signatureFields.PeriodNameAR = periodDetail.AppraisalSettingPeriod.Arabic_Name;
            signatureFields.EmployeeName = employee.Name;
            signatureFields.EmployeeNameAR = employee.Arabic_Name;

            emailTemplate.Body = SharedKernel.Global.Helper.ExtentionMethods.RazorParse(emailTemplate.Body, signatureFields);

            return emailTemplate;
        }

        /// <summary>
        /// Returns the Arabic name only when the current language is Arabic, and the Name field for
        /// every other language.
        /// </summary>
        public string GetUserTypeName(int userTypeId)
        {
            if (SharedKernel.PMS.HeaderDataProperties.CurrentLanguage != SharedKernel.Global.Languages.Arabic)
                return _unitOfWork.UserTypeRepository.GetById(userTypeId).Name;

            return _unitOfWork.UserTypeRepository.GetById(userTypeId).Arabic_Name;
        }

        /// <summary>
        /// Throws when an approval for the same detail, period and employee is in status 1 or 2.
        /// Status 0 or any other value lets the save go on.
        /// </summary>
        private void CheckHaveCompetencyApprovalPendingORApproved(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation)
        {
            var haveCompetencyApproval = _unitOfWork.CompetencyApprovalRepo.GetAllQueryable()
                .Where(p => p.AppraisalSettingDetailCode == competencyEvaluation.AppraisalSettingDetailCode)
                .Where(p => p.AppraisalSettingPeriodCode == competencyEvaluation.PeriodCode)
                .Where(p => p.EmployeeCode == competencyEvaluation.EmployeeCode)
                .Where(p => p.Status == 2 || p.Status == 1)
                .Any();

            if (haveCompetencyApproval)
                throw new DALTATO.Exceptions.CustomException(Models.PMS.Resource.PerformanceSystemCommonRes.MsgCantSubmitHaveCompetencyApproval);
        }

        /// <summary>
        /// Reads DegreeMandatoryComment for the type setting and evaluation type, taking only the
        /// first matching detail. It then treats that value as a comma-separated list of result
        /// values that require a comment. Entries that are not integers are skipped, so "3,,x"
        /// gives [3], and a null setting gives an empty list and no check. Example: with "3,5", an
        /// element with result 5 and a blank comment throws; result 4 with a blank comment passes.
        /// </summary>
        private void CheckValidationMandatoryComment(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, byte type)
        {
            var degreeMandatoryComment = _unitOfWork.CompetencyTypeSettingDetailRepo.GetAllQueryable()
                .Where(p => p.CompetencyTypeSetting.CompetencyTypeSettingCode == competencyEvaluation.CompetencyTypeSettingCode)
                .WhereIf(type == (byte)CompetencyEvaluationTypeEnum.Manager, p => p.EvaluationTypeCode == (byte)CompetencyEvaluationTypeEnum.Manager)
                .WhereIf(type == (byte)CompetencyEvaluationTypeEnum.Self, p => p.EvaluationTypeCode == (byte)CompetencyEvaluationTypeEnum.Self)
                .Select(p => p.DegreeMandatoryComment)
                .FirstOrDefault();

            var listMandatoryComment = (degreeMandatoryComment ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => int.TryParse(x, out var degree) ? degree : (int?)null)
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToList();

            if (competencyEvaluation.CompetencyElementEvaluationSaveList.Any(p => listMandatoryComment.Contains((int)p.Result) && string.IsNullOrWhiteSpace(p.Comment)))
                throw new DALTATO.Exceptions.CustomException(Models.PMS.Resource.PerformanceSystemCommonRes.CompetencyEvaluationCommentMandatoryRequired);
        }

        /// <summary>
        /// Adds one element evaluation per incoming item, stamped with actionBy and dateTime. The
        /// rows are left pending, and each caller commits afterwards. The competency evaluation is
        /// found by type setting, employee and period, unless a positive competencyEvaluationCod is
        /// passed, which takes precedence.
        /// </summary>
        private void AddCompetencyElementEvaluationSaveList(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime, int competencyEvaluationCod = 0)
        {
            var competencyEvaluationCode = _unitOfWork.CompetencyEvaluationRepo.GetAllQueryable()
                .Where(p => p.CompetencyTypeSettingCode == competencyEvaluation.CompetencyTypeSettingCode)
                .Where(p => p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.EmployeeCode == competencyEvaluation.EmployeeCode && p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.AppraisalEmployeeperiod.AppraisalperiodCode == competencyEvaluation.PeriodCode)
                .Select(p => p.CompetencyEvaluationCode)
                .FirstOrDefault();

            if (competencyEvaluationCod > 0)
                competencyEvaluationCode = competencyEvaluationCod;

            var competencyElementEvaluations = competencyEvaluation.CompetencyElementEvaluationSaveList.Select(z => new DAL.PMS.Entities.PerformanceSystem.CompetencyElementEvaluation()
            {
                CompetencyEvaluationCode = competencyEvaluationCode,
                CompetencyElementCode = z.CompetencyElementCode,
                Result = z.Result,
                Comment = z.Comment,
                Submit = z.Submit,
                EvaluationBy = actionBy,
                EvaluationDate = dateTime
            }).ToList();

            _unitOfWork.CompetencyElementEvaluationRepo.AddRange(competencyElementEvaluations);
        }

        /// <summary>
        /// With no existing entry, adds a new course linked to the competency evaluation found by
        /// type setting, employee and period. With an existing entry, only Course and Comment
        /// change; the original evaluator and date are kept.
        /// </summary>
        private void SaveCompetencyEvaluationCourse(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime, DAL.PMS.Entities.PerformanceSystem.CompetencyEvaluationCourse course = null)
        {
            if (course == null)
            {
                var competencyEvaluationCode = _unitOfWork.CompetencyEvaluationRepo.GetAllQueryable()
                    .Where(p => p.CompetencyTypeSettingCode == competencyEvaluation.CompetencyTypeSettingCode)
                    .Where(p => p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.EmployeeCode == competencyEvaluation.EmployeeCode && p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.AppraisalEmployeeperiod.AppraisalperiodCode == competencyEvaluation.PeriodCode)
                    .Select(p => p.CompetencyEvaluationCode)
                    .FirstOrDefault();

                var newCourse = new DAL.PMS.Entities.PerformanceSystem.CompetencyEvaluationCourse()
                {
                    CompetencyEvaluationCode = competencyEvaluationCode,
                    Course = competencyEvaluation.Course,
                    Comment = competencyEvaluation.Comment,
                    EvaluationBy = actionBy,
                    EvaluationDate = dateTime
                };

                _unitOfWork.CompetencyEvaluationCourseRepo.Add(newCourse);
                return;
            }

            course.Course = competencyEvaluation.Course;
            course.Comment = competencyEvaluation.Comment;

            _unitOfWork.CompetencyEvaluationCourseRepo.Edit(course.CompetencyEvaluationCourseCode, course);
        }

        /// <summary>
        /// Returns one new, unsaved sub-evaluation holding the type evaluations for the given type.
        /// Its period link is set either by the caller or by being nested under a new period.
        /// </summary>
        private List<DAL.PMS.Entities.PerformanceSystem.AppraisalEmployeeSubEvaluation> PrepareAddAppraisalEmployeeSubEvaluations(Models.PMS.PerformanceSystem.CompetencyEvaluationMasterSaveDto competencyEvaluation, int actionBy, DateTime dateTime, DAL.PMS.Entities.PerformanceSystem.AppraisalSettingDetail appraisalSettingDetail, byte type)
        {
            return new List<DAL.PMS.Entities.PerformanceSystem.AppraisalEmployeeSubEvaluation>()
            {
                new DAL.PMS.Entities.PerformanceSystem.AppraisalEmployeeSubEvaluation()
                {
                    // DepartmentCode is set to a fixed literal, not taken from the employee.
                    SubEvaluationCode = appraisalSettingDetail.SubEvaluationCode,
                    EmployeeCode = competencyEvaluation.EmployeeCode,
                    DepartmentCode = "0110",
                    CompetencyTypeEvaluations = GetprepareCompetencyTypeEvaluation(competencyEvaluation, actionBy, dateTime, type)
                }
            };
        }

        /// <summary>
        /// For each hierarchy row under the appraisal setting detail, adds the row's detail code
        /// when the employee has any manager for that user type. Unlike
        /// GetListCompetencyTypeSettingCode, it does not check who that manager is. A code can
        /// appear more than once when several hierarchy rows share a detail.
        /// </summary>
        public List<int> GetlistCompetencyTypeSettingDetailCodeHierarchies(int appraisalSettingDetailCode, int employeeCode)
        {
            var competencyManagerHierarchies = _unitOfWork.CompetencyManagerHierarchyRepo.GetAllQueryable()
                .Where(p => appraisalSettingDetailCode == p.CompetencyManagerEvaluation.CompetencyTypeSettingDetail.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode)
                .ToList();

            var result = new List<int>();

            foreach (var hierarchy in competencyManagerHierarchies)
            {
                if (_unitOfWork.AppEmployeeEvaluationRepo.GetEmployeeMangerCode(employeeCode, hierarchy.UserTypeCode).HasValue)
                    result.Add(hierarchy.CompetencyTypeSettingDetailCode);
            }

            return result;
        }

        /// <summary>
        /// Returns the detail codes of manager-user rows under the appraisal setting detail that
        /// either list the employee or have EvaluateAllEmployee set.
        /// </summary>
        public List<int> GetSpecificUserListCompetencyTypeSettingDetailCode(int appraisalSettingDetailCode, int employeeCode)
        {
            return _unitOfWork.CompetencyManagerUserRepo.GetAllQueryable()
                .Where(p => appraisalSettingDetailCode == p.CompetencyManagerEvaluation.CompetencyTypeSettingDetail.CompetencyTypeSetting.CompetencySetting.AppraisalSettingDetailCode)
                .Where(p => p.CompetencyManagerUserEmployees.Any(x => x.EmployeeCode == employeeCode) || p.EvaluateAllEmployee)
                .Select(p => p.CompetencyTypeSettingDetailCode)
                .ToList();
        }

        /// <summary>
        /// Maps a user type and an employee or user id to a security user code, returning 0 when
        /// nothing is found. Above 50 with no employee id: if the user type has employees, the
        /// employee id is used; otherwise it takes the given userId, or the first user of that type
        /// when userId is null. Type 15 with no employee id: the userId is looked up directly.
        /// Otherwise: the employee's own security user. Example: CheckCompetencyApproval passes a
        /// manager code of 0 with a null userId, so type 15 yields 0 and the caller throws.
        /// </summary>
        public int GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId)
        {
            int userCode = 0;

            if (userType > 50 && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {
                if (_unitOfWork.UserTypeRepository.GetById(userType).HaveEmployee.GetValueOrDefault())
                {
                    var emp = _unitOfWork.EmployeeRepo.GetById(employeeTypeId.GetValueOrDefault());

                    if (emp != null)
                        userCode = _unitOfWork.SecurityUserRepo.GetAllQueryable().Where(p => p.EmployeeCode == emp.EmployeeCode).Select(p => p.SecurityUserCode).FirstOrDefault();
                }
                else if (!userId.HasValue)
                {
                    userCode = _unitOfWork.SecurityUserRepo.GetAllQueryable().Where(p => p.UserTypeCode == userType).Select(p => p.SecurityUserCode).FirstOrDefault();
                }
                else
                {
                    userCode = _unitOfWork.SecurityUserRepo.GetById(userId.Value).SecurityUserCode;
                }
            }
            else if (userType == 15 && (employeeTypeId == 0 || !employeeTypeId.HasValue))
            {
                userCode = _unitOfWork.SecurityUserRepo.GetById(userId.GetValueOrDefault())?.SecurityUserCode ?? 0;
            }
            else
            {
                var emp = _unitOfWork.EmployeeRepo.GetById(employeeTypeId.GetValueOrDefault());

                if (emp != null)
                    userCode = _unitOfWork.SecurityUserRepo.GetAllQueryable().Where(p => p.EmployeeCode == emp.EmployeeCode).Select(p => p.SecurityUserCode).FirstOrDefault();
            }

            return userCode;
        }

        /// <summary>
        /// Builds the self-evaluation form for the employee linked to userCode. It returns an empty
        /// list when the user has no employee.
        /// </summary>
        public List<Models.PMS.PerformanceSystem.CompetencyEvaluationDto> GetCompetencySelfEvaluation(int competencySettingCode, int userCode, int periodCode)
        {
            var curentemployeeCode = _unitOfWork.SecurityUserRepo.GetAllQueryable().Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();

            if (!curentemployeeCode.HasValue)
                return new List<Models.PMS.PerformanceSystem.CompetencyEvaluationDto>();

            // The Self-type type settings of the competency setting decide which competencies
            // appear on the form.
            var listCompetencyTypeSettingCode = _unitOfWork.CompetencyTypeSettingDetailRepo.GetAllQueryable()
                .Where(p => p.EvaluationTypeCode == (byte)Models.PMS.PerformanceSystem.CompetencyEvaluationTypeEnum.Self)
                .Where(p => p.CompetencyTypeSetting.CompetencySettingCode == competencySettingCode)
                .Select(p => p.CompetencyTypeSettingCode).ToList();

            var subEvaluationCode = _unitOfWork.CompetencySettingRepo.GetAllQueryable().Where(p => p.CompetencySettingCode == competencySettingCode).Select(p => p.AppraisalSettingDetail.SubEvaluationCode).FirstOrDefault();

            // Loads the element results this user has already written for their own sub-evaluation
            // in the given period. They are used to limit and prefill the elements below.
            var savedEmpElementEvaluations = _unitOfWork.CompetencyEvaluationRepo.GetAllQueryable()
                .Where(p => p.CompetencyTypeEvaluation != null && p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation != null
                && p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.EmployeeCode == curentemployeeCode.Value
                && p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.SubEvaluationCode == subEvaluationCode)
                .Where(p => p.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.AppraisalEmployeeperiod.AppraisalSettingPeriod.AppraisalSettingPeriodCode == periodCode)
                .SelectMany(p => p.CompetencyElementEvaluations).Where(p => p.EvaluationBy == userCode).ToList();

            // Every type setting row is loaded, then narrowed in memory to the Self codes found
            // above.
            var listCompetencyEvaluationEntity = _unitOfWork.CompetencyTypeSettingRepo.GetAllQueryable().ToList();

            listCompetencyEvaluationEntity = listCompetencyEvaluationEntity.Where(p => listCompetencyTypeSettingCode.Contains(p.CompetencyTypeSettingCode)).ToList();

            var listCompetencyElementCode = GetEmployeeCompetencyElementCodesForEvaluation(curentemployeeCode.Value, listCompetencyEvaluationEntity);

            return listCompetencyEvaluationEntity.Select(x =>
            {
                // Once saved rows exist for a type setting, its elements are limited to those
                // saved, so a reopened form shows what was evaluated; otherwise every eligible
                // element appears. A missing saved result gives the default Result. Comment is
                // null when nothing has been saved at all. DegreeMandatoryComment comes from the
                // Self detail, or null when the type setting has no details.
                var result = new Models.PMS.PerformanceSystem.CompetencyEvaluationDto()
                {
                    CompetencyTypeSettingCode = x.CompetencyTypeSettingCode,
                    CompetencyName = SharedKernel.PMS.HeaderDataProperties.IsArabicLanguage
                        ? x.Competency.Arabic_Name
                        : x.Competency.Name,
                    DegreeMandatoryComment = x.CompetencyTypeSettingDetails.Count > 0 ? x.CompetencyTypeSettingDetails.Where(p => p.EvaluationTypeCode == (byte)Models.PMS.PerformanceSystem.CompetencyEvaluationTypeEnum.Self).FirstOrDefault().DegreeMandatoryComment : null,
                    CompetencyElementEvaluationList = x.Competency.CompetencyElementCompetencies
                        .Where(z => listCompetencyElementCode.Contains(z.CompetencyElementCode))
                        .WhereIf(savedEmpElementEvaluations.Any(y => y.CompetencyEvaluation.CompetencyTypeSettingCode == x.CompetencyTypeSettingCode),
                        z => savedEmpElementEvaluations.Where(y => y.CompetencyEvaluation.CompetencyTypeSettingCode == x.CompetencyTypeSettingCode).Select(y => y.CompetencyElementCode).ToList().Contains(z.CompetencyElementCode))
                        .Select(z => new Models.PMS.PerformanceSystem.CompetencyElementEvaluationDto
                        {
                            ElementCode = z.CompetencyElementCode,
                            ElementName = SharedKernel.PMS.HeaderDataProperties.IsArabicLanguage ? z.CompetencyElement.Arabic_Name : z.CompetencyElement.Name,
                            Description = SharedKernel.PMS.HeaderDataProperties.IsArabicLanguage ? z.CompetencyElement.DescriptionAr : z.CompetencyElement.DescriptionEn,
                            Result = savedEmpElementEvaluations.Where(y => y.CompetencyEvaluation.CompetencyTypeSettingCode == x.CompetencyTypeSettingCode)
                            .Where(y => y.CompetencyElementCode == z.CompetencyElementCode).Select(y => y.Result).FirstOrDefault(),
                            Comment = savedEmpElementEvaluations.Count > 0
                            ? savedEmpElementEvaluations.Where(y => y.CompetencyEvaluation.CompetencyTypeSettingCode == x.CompetencyTypeSettingCode)
                            .Where(y => y.CompetencyElementCode == z.CompetencyElementCode).Select(y => y.Comment).FirstOrDefault() : null,
                        }).ToList(),
                };

                return result;
            }).ToList();
        }
    }
}
