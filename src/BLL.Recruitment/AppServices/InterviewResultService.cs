/*
 * Serves company-domain records and the interview-result workflow of recruitment, all through one
 * shared unit of work. The company-domain methods list, page, fetch, save and remove CompanyDomain
 * rows, mapping between entities and DTOs with AutoMapper and throwing CustomException when
 * nothing is found. The interview-result methods load a candidate's stage detail with its
 * evaluation parameters and attachments. SaveInterviewResult writes the result, stores attachment
 * files on disk, commits, and then emails the candidate; for an accepted result it also emails and
 * notifies the users responsible for the next stage. Callers must set LogData before saving,
 * removing or sending notifications.
 */
using AutoMapper;
using BLL.Recruitment.Helper;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.BLL;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Recruitment;
using SharedKernel.Global.Helper;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Entities = DAL.Recruitment.Entities;
using ApplicationContext = DAL.Recruitment.ApplicationContext;

namespace BLL.Recruitment.AppServices
{
    /// <summary>
    /// Inherits its shared helpers from CommonFunctionsService, which is built on the same unit of
    /// work: EncryptUrl, SendNotificationToUsers and GetClientDateTime.
    /// </summary>
    public class InterviewResultService: CommonFunctionsService, _IAppServices.IInterviewResultService, _IAppServices.ILogData
    {
        private readonly IMapper _mapper;
        /// <summary>
        /// Gives access to every repository this service uses; changes are only persisted when
        /// Commit is called on it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Handed to the unit of work by Save and Remove before they write, and read by
        /// CheckAndSendEmails for the user code that sends the next-stage notification, so it must
        /// be assigned before those calls.
        /// </summary>
        public LogData LogData { get; set; }

        public InterviewResultService(IUnitOfWork unitOfWork, IMapper mapper)
            : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns every company domain, and throws instead of returning an empty list when the
        /// repository yields null or no rows.
        /// </summary>
        public IList<CompanyDomainDto> GetAll()
        {
            var entityList = _unitOfWork.CompanyDomainRepository.GetAll();

            if (entityList == null || !entityList.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            var modelList = _mapper.Map<IList<CompanyDomainDto>>(entityList);
            return modelList;
        }

        /// <summary>
        /// Pages company domains, optionally filtered by a quick-search text matched against both
        /// the Arabic and the English name.
        /// </summary>
        public PagingResult<CompanyDomainDto> GetAllSearch(QuickSearchDto search)
        {
            var entityList = _unitOfWork.CompanyDomainRepository.GetAllQueryable();

            // Filtering applies only when quick search is switched on and the text is non-empty;
            // otherwise the whole set is paged.
            if (search.IsQuickSearch && !String.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The search text is copied into a local variable, so the filter expression
                // captures a plain string rather than the search object.
                var SrchQuickSearch = search.SrchQuickSearch;
                entityList = entityList.WhereIf(search.IsQuickSearch && !String.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(SrchQuickSearch) || p.Name.Contains(SrchQuickSearch));
            }

            // The filter stays deferred until this point, so paging and filtering run as a single
            // query.
            PagingResult<CompanyDomain> result = entityList.ToPagingResult(search.PagingRequest);
            // An empty page throws, including a page number past the last result, not only a
            // search that matched nothing.
            if (result.Items == null || !result.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            var modelList = _mapper.Map<PagingResult<CompanyDomainDto>>(result);
            return modelList;
        }

        /// <summary>
        /// Maps the company domain with the given key, or throws CustomException when no row
        /// exists.
        /// </summary>
        public CompanyDomainDto GetById(int id)
        {
            var entity = _unitOfWork.CompanyDomainRepository.GetById(id);

            if (entity != null)
                return _mapper.Map<CompanyDomainDto>(entity);
            else
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Deletes a company domain unless some employee experience still refers to it.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.CompanyDomainRepository.GetById(id);

            // The usage check runs before the existence check, so an id that is both missing and
            // still referenced reports the "related to jobs" message.
            if (IsCompanyDomainExistinJobs(id))
                throw new CustomException(RecruitmentCommonRes.MsgCompanyDomainRelatedToJobs);

            if (entity == null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.CompanyDomainRepository.Remove(entity);
            // Returns the value of Commit, passed straight through to the caller.
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Inserts when id is 0 and otherwise updates the row with that key; the model passed in
        /// receives the resulting key.
        /// </summary>
        public int Save(CompanyDomainDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<CompanyDomainDto, CompanyDomain>(model);
            if (id == 0)
                _unitOfWork.CompanyDomainRepository.Add(entity);
            else
            {
                // The route id overrides any key carried in the DTO, so an edit always targets the
                // row the caller named.
                entity.CompanyDomainCode = id;
                _unitOfWork.CompanyDomainRepository.Edit(id, entity);
            }

            var result = _unitOfWork.Commit();
            // Copied after Commit, so on an insert the model picks up the key assigned when the
            // row was saved.
            model.CompanyDomainCode = entity.CompanyDomainCode;
            return result;
        }

        /// <summary>
        /// True when at least one recruit-employee experience row carries this company-domain code;
        /// Remove uses it to block deletion.
        /// </summary>
        public bool IsCompanyDomainExistinJobs(int id)
        {
            return _unitOfWork
                 .RecruitEmployeeRepository
                 .GetRecruitEmployeeExperiances()
                 .Any(p => p.CompanyDomainCode == id);
        }
        /// <summary>
        /// Maps the UI search into the repository's search DTO and pages the result; unlike the
        /// company-domain queries, an empty page is returned rather than thrown.
        /// </summary>
        public PagingResult<CandidateApplyingStagesDto> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search)
        {
            var newSearch = _mapper.Map<CandidateApplyingStagesSearchDto>(search);
            PagingResult<CandidateApplyingStagesModel> result = _unitOfWork.CandidateApplyingStagesRepository.GetCandidatesForInterviewResult(newSearch).ToPagingResult(search.PagingRequest);
            var modelList = _mapper.Map<PagingResult<CandidateApplyingStagesDto>>(result);
            return modelList;
        }

        /// <summary>
        /// Throws CustomException when the repository finds no stage detail, so callers never
        /// receive null from it.
        /// </summary>
        public JobApplyingStageDetailDto GetJobApplyingStageById(int jobApplyingStageCode)
        {
            var entity = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageById(jobApplyingStageCode);
            if (entity != null)
                return _mapper.Map<JobApplyingStageDetailDto>(entity);
            else
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Throws only when the repository returns null; an empty list is mapped and returned as
        /// is.
        /// </summary>
        public List<JobApplyingStageFilesDto> GetJobApplyingStageFiles(int jobApplyingStageCode)
        {
            var entityList = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageFiles(jobApplyingStageCode);
            if (entityList != null)
                return _mapper.Map<List<JobApplyingStageFilesDto>>(entityList);
            else
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }
        /// <summary>
        /// Builds everything the result screen needs for one candidate stage. It merges the stage's
        /// configured evaluation parameters with the values already stored, adds attachments and
        /// names, and fills defaults on the detail DTO.
        /// </summary>
        public InvitationResultDataDto GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode, int actionBy)
        {
            // Converts the current UTC time to the client's time, which is then stamped as the
            // modification date in both Gregorian and Hijri form.
            var attendDate = GetClientDateTime(DateTime.UtcNow);
            string attendDateHijri = SharedKernel.Global.Helper.DateUtilities.ConvertDateToHijri(attendDate, 0);
            // Projects the evaluation parameters configured for this interview stage, each with
            // its choices and a display name chosen by the current request language.
            var evaluationParameterLst = _unitOfWork.PersonalInterviewStageRepository.GetEvaluationInterviewStage(null, personalInterviewStageCode)
             .Select(p => new EvaluationParameterDto()
             {
                 EvaluationInterviewStageCode = p.EvaluationInterviewStageCode,
                 MaxValueDegree = p.EvaluationParameterNavigation.MaxValueDegree,
                 EvaluationParameterCode = p.EvaluationParameterCode,
                 ParameterTypeCode = p.EvaluationParameterNavigation.ParameterTypeCode,
                 Name = p.EvaluationParameterNavigation.Name,
                 Arabic_Name = p.EvaluationParameterNavigation.Arabic_Name,
                 ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.EvaluationParameterNavigation.Arabic_Name : p.EvaluationParameterNavigation.Name,
                 IsActive = p.EvaluationParameterNavigation.IsActive,
                 EvaluationParameterChoice = p.EvaluationParameterNavigation.EvaluationParameterChoices.Select(x => new EvaluationParameterChoiceDto()
                 {
                     EvaluationParameterChoiceCode = x.EvaluationParameterChoiceCode,
                     Description = x.Description,
                     IsTrue = x.IsTrue,
                 }).ToList()
             }).ToList();
            // Throws when the stage detail does not exist, which aborts the whole call before
            // anything else is built.
            var jobApplyingStageDetailDto = GetJobApplyingStageById(jobApplyingStageCode);
            // Each parameter takes the stored value whose EvaluationInterviewStageCode matches, or
            // the default when none has been saved yet. For example, parameters A and B with a
            // stored value only for A yield B with a null value. A missing MaxValueDegree becomes
            // 0.
            List<JobApplyingStageEvaluationDto> JobApplyingStageEvaluationLst = evaluationParameterLst.Select(evaluationParameterModel => new JobApplyingStageEvaluationDto()
            {
                EvaluationInterviewStageCode = evaluationParameterModel.EvaluationInterviewStageCode,
                ParameterType = evaluationParameterModel.ParameterTypeCode,
                ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? evaluationParameterModel.Arabic_Name : evaluationParameterModel.Name,
                MaxValueDegree = evaluationParameterModel.MaxValueDegree ?? 0,
                EvaluationParameterChoice = evaluationParameterModel.EvaluationParameterChoice,
                ParameterValue = jobApplyingStageDetailDto.JobApplyingStageEvaluations.Where(p => p.EvaluationInterviewStageCode == evaluationParameterModel.EvaluationInterviewStageCode)
                .Select(s => s.ParameterValue).FirstOrDefault()
            }).ToList();
            // The result object holds the same detail DTO instance, so the assignments below are
            // visible through invitationResultDataModel.JobApplyingStageDetailDto.
            InvitationResultDataDto invitationResultDataModel = new InvitationResultDataDto()
            {
                JobApplyingStageDetailDto = jobApplyingStageDetailDto,
                JobApplyingStageFilesList = GetJobApplyingStageFiles(jobApplyingStageCode),
                JobName = _unitOfWork.RecruitJobRepository.GetJobName(recruitJobCode),
                CandidateName = _unitOfWork.RecruitEmployeeRepository.GetCandidateName(userCode),
                PersonalInterviewStageName = _unitOfWork.PersonalInterviewStageRepository.GetPersonalInterviewStageName(personalInterviewStageCode),
                JobApplyingStageEvaluationLst = JobApplyingStageEvaluationLst
            };


            if (jobApplyingStageDetailDto != null)
            {
                // Copies the resolved names, files and merged evaluations onto the detail so it
                // can be posted back to SaveInterviewResult as a whole.
                jobApplyingStageDetailDto.JobPositionName = invitationResultDataModel.JobName;
                jobApplyingStageDetailDto.PersonalInterviewStageName = invitationResultDataModel.PersonalInterviewStageName;
                jobApplyingStageDetailDto.Rec_JobApplyingStageFiles = invitationResultDataModel.JobApplyingStageFilesList;
                jobApplyingStageDetailDto.CandidateName = invitationResultDataModel.CandidateName;
                jobApplyingStageDetailDto.JobApplyingStageEvaluations = invitationResultDataModel.JobApplyingStageEvaluationLst;
                // The attend time starts as the scheduled FromTime.
                jobApplyingStageDetailDto.AttendTime = jobApplyingStageDetailDto.FromTime;
            }
            jobApplyingStageDetailDto.ForeignerUserCode = userCode;
            // Unset attendance defaults to the WIP tracking value, and an unset
            // HasAnotherInterview defaults to No; values already stored are kept.
            jobApplyingStageDetailDto.AttendInterview = jobApplyingStageDetailDto.AttendInterview ?? (byte)JobInterviewStageTracking.WIP;

            jobApplyingStageDetailDto.HasAnotherInterview = jobApplyingStageDetailDto.HasAnotherInterview ?? (byte)HireCandidate.No;

            // Pre-fills the audit fields with the acting user and the client-time stamp taken at
            // the start of the call.
            jobApplyingStageDetailDto.ModifiedBy = actionBy;
            jobApplyingStageDetailDto.ModificationDate = attendDate;
            jobApplyingStageDetailDto.ModificationDateHijri = attendDateHijri;
            jobApplyingStageDetailDto.PersonalInterviewStageCode = personalInterviewStageCode;
            return invitationResultDataModel;
        }

        /// <summary>
        /// Returns every detail row of a stage code with its attachments and evaluations, together
        /// with the candidate and job names.
        /// </summary>
        public InterviewDetailslDto GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode)
        {
            var interviewDetailsModel = new InterviewDetailslDto();

            // Fetches a list rather than a single row, and each row is handled separately below.
            var entityList = _unitOfWork.CandidateApplyingStagesRepository.GetJobApplyingStageLst(jobApplyingStageCode);
            var modelList = _mapper.Map<List<JobApplyingStageDetailDto>>(entityList);

            //get evaluation parameters list
            var evaluationParameterLst = _unitOfWork.PersonalInterviewStageRepository.GetEvaluationInterviewStage(null, personalInterviewStageCode)
            .Select(p => new EvaluationParameterDto()
            {
                EvaluationInterviewStageCode = p.EvaluationInterviewStageCode,
                MaxValueDegree = p.EvaluationParameterNavigation.MaxValueDegree,
                EvaluationParameterCode = p.EvaluationParameterCode,
                ParameterTypeCode = p.EvaluationParameterNavigation.ParameterTypeCode,
                Name = p.EvaluationParameterNavigation.Name,
                Arabic_Name = p.EvaluationParameterNavigation.Arabic_Name,
                ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? p.EvaluationParameterNavigation.Arabic_Name : p.EvaluationParameterNavigation.Name,
                IsActive = p.EvaluationParameterNavigation.IsActive,
                EvaluationParameterChoice = p.EvaluationParameterNavigation.EvaluationParameterChoices.Select(x => new EvaluationParameterChoiceDto()
                {
                    EvaluationParameterChoiceCode = x.EvaluationParameterChoiceCode,
                    Description = x.Description,
                    IsTrue = x.IsTrue,
                }).ToList()
            }).ToList();

            // Every row receives the same attachment list, because the files are read by the stage
            // code argument rather than by the row.
            modelList.ForEach(jobApplyingStageDetailModel =>
            {
                // Also stores that attachment list on the result object; with several rows this
                // rebuilds the list once per row.
                jobApplyingStageDetailModel.Rec_JobApplyingStageFiles = interviewDetailsModel.JobApplyingStageFiles = GetAttachmentListFiles(jobApplyingStageCode);
                var jobApplyingStageEvaluationLst = new List<JobApplyingStageEvaluationDto>();
                // The parameter list is merged only when the row already has stored evaluations.
                // Otherwise the row's evaluations become an empty list, so a row with no saved
                // values shows no parameters at all.
                if (jobApplyingStageDetailModel.JobApplyingStageEvaluations.Count > 0)// eidt mode
                {
                    evaluationParameterLst.ForEach(evaluationParameterModel =>
                    {
                        jobApplyingStageEvaluationLst.Add(new JobApplyingStageEvaluationDto()
                        {
                            EvaluationInterviewStageCode = evaluationParameterModel.EvaluationInterviewStageCode,
                            ParameterType = evaluationParameterModel.ParameterTypeCode,
                            ParameterName = HeaderDataProperties.CurrentLanguage == Languages.Arabic ? evaluationParameterModel.Arabic_Name : evaluationParameterModel.Name,
                            ParameterValue = jobApplyingStageDetailModel.JobApplyingStageEvaluations.Where(p => p.EvaluationInterviewStageCode == evaluationParameterModel.EvaluationInterviewStageCode)
                        .Select(s => s.ParameterValue).FirstOrDefault(),
                            MaxValueDegree = evaluationParameterModel.MaxValueDegree ?? 0,
                            EvaluationParameterChoice = evaluationParameterModel.EvaluationParameterChoice
                        });
                    });
                }
                // Replaces the mapped evaluations with the merged list, or with the empty list
                // built above.
                jobApplyingStageDetailModel.JobApplyingStageEvaluations = jobApplyingStageEvaluationLst;
                interviewDetailsModel.JobApplyingStageDetails.Add(jobApplyingStageDetailModel);
            });

            interviewDetailsModel.CandidateName = _unitOfWork.RecruitEmployeeRepository.GetCandidateName(foreignerUserCode);

            interviewDetailsModel.JobName = _unitOfWork.RecruitJobRepository.GetJobName(recruitJobCode);

            return interviewDetailsModel;
        }

        /// <summary>
        /// Persists an interview result and then sends the emails that follow from it. File writing
        /// happens before Commit, and emails only after Commit has returned, so an exception from
        /// Commit sends nothing.
        /// </summary>
        public void SaveInterviewResult(JobApplyingStageDetailDto model)
        {
            // Becomes the base of the notification link that CheckAndSendEmails builds for the
            // next stage's responsible users.
            model.NotificationUrl = "/Recruitment/InterviewResult";
            var entity = _mapper.Map<JobApplyingStageDetail>(model);
            var entityFiles = _mapper.Map<List<JobApplyingStageFiles>>(model.Rec_JobApplyingStageFiles);
            // The stage detail and the file entities go to one repository call; nothing is stored
            // until Commit below.
            _unitOfWork.CandidateApplyingStagesRepository.SaveInterviewResult(entity, entityFiles);
            // Disk writes are skipped when the DTO carries no files; SaveAttachment checks this
            // again on its own.
            if (model.Rec_JobApplyingStageFiles != null && model.Rec_JobApplyingStageFiles.Count > 0)
            {
                SaveAttachment(model);
            }

            _unitOfWork.Commit();
            CheckAndSendEmails(model);
        }

        /// <summary>
        /// Emails the candidate the accepted or failed template, then, for an accepted result with
        /// PassedStages unset, tells the users responsible for the candidate's next stage that it
        /// is ready for scheduling.
        /// </summary>
        private void CheckAndSendEmails(JobApplyingStageDetailDto model)
        {
            #region Send interview result email to the candidate
            var connectionString = ApplicationContext.ConnectionManager.BranchConnectionString;
            // Any status other than Accepted uses the failure template.
            var emailtemplateCodes = model.ResultStatus == (byte)InterviewStageResultStatus.Accepted ? EmailTemplateCodes.InterviewSendResultSuccess : EmailTemplateCodes.InterviewSendResultFail;
            // The general type of the recruit job selects the template variant.
            byte? generalType = _unitOfWork.JobApplyingStagesRepository.GetGeneralTypeForRecJob(model.JobApplyingStageCode);
            Entities.EmailTemplate emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailtemplateCodes, null, generalType);
            // Fills the template's Razor placeholders with the candidate, stage, step number and
            // stage count.
            var emailBody = GetEmailBodyFields(model, emailTemplate.Body);

            // Only candidates whose stored address passes IsValidEmailAddress are included, so the
            // list can be empty.
            var mailList = GetToMailingList(new List<int>() { model.ForeignerUserCode });

            var jobApplyingStage = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            // Loads the candidate's application for this job; its PassedStages and
            // PersonalInterviewStageCode drive both branches below.
            var applyJobModel = _unitOfWork.ApplyForJobsRepository.GetByAppliedJob(jobApplyingStage.RecruitJobCode, jobApplyingStage.ForeignerUserCode);

            // The candidate email is withheld only when the config flag is true and PassedStages
            // is null; in every other case it goes through the else branch.
            if (Convert.ToBoolean(_unitOfWork.ConfigParameterRepository.GetConfigParameterValueByKey(ConfigParametersKeys.SendEmailInterviewStageAfterFinalStage)) &&
               applyJobModel.PassedStages == null)
            {

            }
            else
            {

                // A subject supplied on the model overrides the template subject; attachments come
                // from the configured interview-result email folder.
                if (mailList != null && mailList.Any())
                {
                    connectionString.SendMailWithEmbeddedImages(
                        mailList,
                        null, null, null,
                        model.EmailSubject is not null ? model.EmailSubject : emailTemplate.Subject,
                        emailBody,
                        attachedFileUploadPath: ApplicationContext.AppConfiguration.EmailFilesInterviewResultFolder);
                }
            }
            #endregion

            // Runs only for an accepted result whose application has no PassedStages value,
            // independent of whether the candidate email was sent.
            if (emailtemplateCodes == EmailTemplateCodes.InterviewSendResultSuccess && applyJobModel.PassedStages == null)
            {
                // The application's PersonalInterviewStageCode is looked up among the candidate's
                // job stages to find the next stage's entry.
                var personalInterviewStageCodeNext = applyJobModel.PersonalInterviewStageCode;

                var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStage.RecruitJobCode, jobApplyingStage.ForeignerUserCode);
                var foreignerJobStageForNext = foreignerJobStages.Where(x => x.PersonalInterviewStageCode == personalInterviewStageCodeNext).FirstOrDefault();

                // Expects a matching entry; its step number and responsible users are used below.
                var personalInterviewStageNext = _unitOfWork.PersonalInterviewStagesRepository.GetById(foreignerJobStageForNext.PersonalInterviewStageCode);

                // Scheduling mail goes out only for a stage that needs no invitation and has at
                // least one responsible user listed.
                if (!personalInterviewStageNext.NeedInvatition && !string.IsNullOrEmpty(foreignerJobStageForNext.UserCodeResponsibleInterview))
                {
                    #region Send Ready Scheduling Notification for responsible interview
                    var recruitModel = _unitOfWork.RecruitJobRepository.GetById(jobApplyingStage.RecruitJobCode);
                    EmailTemplateCodes templateReadyScheduling = EmailTemplateCodes.NotificationToRecruitmentUserCandidateReadyInterview;
                    Entities.EmailTemplate emailTemplateReadySch = GetEmailTemplateForInterviewStage(recruitModel, jobApplyingStage.ForeignerUserCode, templateReadyScheduling, personalInterviewStageNext, foreignerJobStages.Count, foreignerJobStageForNext.StepNumber);

                    // The responsible users are stored as comma-separated integer codes, for
                    // example "3,7" becomes [3, 7]; any non-numeric part makes int.Parse throw.
                    var lstRecUser = foreignerJobStageForNext.UserCodeResponsibleInterview.Split(',').Select(int.Parse).ToList();

                    // Security users with invalid addresses are dropped; when none remain, neither
                    // the email nor the notification is sent.
                    var toMailList = GetToUserMailingList(lstRecUser);


                    if (toMailList != null && toMailList.Any())
                    {

                        connectionString.SendMailWithEmbeddedImages(
                            toMailList,
                            null, null, null,
                            emailTemplateReadySch.Subject,
                            emailTemplateReadySch.Body,
                            attachedFileUploadPath: ApplicationContext.AppConfiguration.EmailFilesRecruitmentUserInterviewFolder);

                        //اشعار للمستخدم المسئول عن المقابلة 
                        var notificationUrl = model.NotificationUrl + "?SrchApplyForJobCode=" + EncryptUrl(applyJobModel.ApplyForJobCode.ToString()) + "&SrchInterviewStageCode=" + EncryptUrl(personalInterviewStageCodeNext.ToString());
                        // The notification link carries the apply-for-job code and the next stage
                        // code, both passed through EncryptUrl, and is sent on behalf of
                        // LogData.UserCode.
                        SendNotificationToUsers(notificationUrl, LogData.UserCode, applyJobModel.ApplyForJobCode, personalInterviewStageNext.PersonalInterviewStageCode, emailTemplateReadySch, lstRecUser);
                    }
                    #endregion

                }
            }
        }


        /// <summary>
        /// Resolves system user codes to mail addresses, keeping only users whose email passes
        /// IsValidEmailAddress.
        /// </summary>
        private List<System.Net.Mail.MailAddress> GetToUserMailingList(List<int> lstUser)
        {
            return _unitOfWork.SecurityUserRepository.GetUsersByIds(lstUser).Where(p => p.Email.IsValidEmailAddress()).Select(user =>
            new System.Net.Mail.MailAddress(user.Email, user.Name)).ToList();
        }


        /// <summary>
        /// Loads the template for the given code without a general type and renders its body with
        /// the candidate, position and stage names plus the step number and stage count. The Body
        /// of the loaded template object itself is overwritten, and that same object is returned.
        /// </summary>
        private Entities.EmailTemplate GetEmailTemplateForInterviewStage(Entities.RecruitJob recruitModel, int foreignerUserCode, EmailTemplateCodes emailTemplateCodes, Entities.PersonalInterviewStages personalInterviewStage, int recruitJobStageCount, int stageNumber)
        {
            Entities.EmailTemplate emailTemplate = _unitOfWork.EmailTemplateLevelRepository.GetEmailTemplate((int)emailTemplateCodes, null, null);
            Entities.Position position = _unitOfWork.PositionRepository.GetById(recruitModel.PositionCode);

            var foreignerUser = _unitOfWork.ForeignerUsersRepository.GetForeignerById(foreignerUserCode);

            InterviewStageFields interviewStageFields = new InterviewStageFields
            {
                CandidateName = foreignerUser.Name,
                CandidateNameAr = foreignerUser.Arabic_Name,
                RecruitmentJobNameAr = position.Arabic_Name,
                RecruitmentJobNameEn = position.Name,
                StageNameAr = personalInterviewStage.Arabic_Name,
                StageName = personalInterviewStage.Name,
                StageNumber = stageNumber.ToString(),
                StageCount = recruitJobStageCount.ToString()
            };
            // For example, a stage number of 2 with a count of 4 reaches the template as the
            // strings "2" and "4".
            emailTemplate.Body = emailTemplate.Body.RazorParse(interviewStageFields);
            return emailTemplate;
        }
        /// <summary>
        /// Renders a result email body for the candidate of the stage detail, reading the stage
        /// record again rather than relying on the model's own fields.
        /// </summary>
        private string GetEmailBodyFields(JobApplyingStageDetailDto model, string body)
        {
            var jobApplyingStage = _unitOfWork.JobApplyingStagesRepository.GetJobApplyingStages(model.JobApplyingStageCode);
            var foreignerUserModel = _unitOfWork.ForeignerUsersRepository.GetForeignerById(jobApplyingStage.ForeignerUserCode);
            var stageModel = _unitOfWork.PersonalInterviewStageRepository.GetById(jobApplyingStage.PersonalInterviewStageCode);
            var foreignerJobStages = _unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(jobApplyingStage.RecruitJobCode, jobApplyingStage.ForeignerUserCode);
            // The step number comes from the candidate's job-stage entry for the current stage,
            // and the stage count from the number of those entries; a matching entry is expected.
            var stepNumber = foreignerJobStages.FirstOrDefault(p => p.PersonalInterviewStageCode == jobApplyingStage.PersonalInterviewStageCode).StepNumber;

            RecruitmentEvaluationFields fields = new RecruitmentEvaluationFields
            {
                CandidateName = foreignerUserModel.Name,
                CandidateNameAr = foreignerUserModel.Arabic_Name,
                StageName = stageModel.Name,
                StageNameAr = stageModel.Arabic_Name,
                StageNumber = stepNumber.ToString(),
                StageCount = foreignerJobStages.Count.ToString(),
            };

            // Returns the rendered text; the body string passed in is not changed.
            body = body.RazorParse(fields);
            return body;
        }
        /// <summary>
        /// Resolves candidate (foreigner user) codes to mail addresses, keeping only valid ones.
        /// </summary>
        private List<System.Net.Mail.MailAddress> GetToMailingList(List<int> lstForeignerUser)
        {
            return _unitOfWork.ForeignerUsersRepository.GetEmailForeignerUser(lstForeignerUser).Where(p => p.Email.IsValidEmailAddress()).Select(user =>
            new System.Net.Mail.MailAddress(user.Email, user.Name)).ToList();
        }

        /// <summary>
        /// Returns a new DTO for each stored file with its public URL filled in, or an empty list
        /// when there are no files.
        /// </summary>
        private List<JobApplyingStageFilesDto> GetAttachmentListFiles(int JobApplyingStageCode)
        {
            List<JobApplyingStageFilesDto> attachmentFileLst = new List<JobApplyingStageFilesDto>();
            var fileLst = GetJobApplyingStageFiles(JobApplyingStageCode);
            if (fileLst == null || !fileLst.Any())
                return attachmentFileLst;
            foreach (JobApplyingStageFilesDto item in fileLst)
            {
                // The URL is built from the stage code and file name of each file.
                string path = HelperMethods.GetInterviewResultPhotoFileURL(item.JobApplyingStageCode, item.FileName);
                attachmentFileLst.Add(new JobApplyingStageFilesDto()
                {
                    FileName = item.FileName,
                    PathUrl = path,
                    JobApplyingStageCode = item.JobApplyingStageCode,
                    JobApplyingStageFileCode = item.JobApplyingStageFileCode
                });
            }
            return attachmentFileLst;
        }

        /// <summary>
        /// Makes the stage's folder mirror the DTO's file list. Entries that carry base64 content
        /// and a plain file name are written, and any file on disk whose name is not in the list is
        /// deleted. An entry with no base64 content keeps its existing file without rewriting it.
        /// </summary>
        public static void SaveAttachment(JobApplyingStageDetailDto jobApplyingStageDetail)
        {
            // Check if there are no files to process and exit early if none are found.
            if (jobApplyingStageDetail?.Rec_JobApplyingStageFiles == null || !jobApplyingStageDetail.Rec_JobApplyingStageFiles.Any())
                return;

            var localStorageManagement = new LocalStorageManagement();
            // The folder is named after the stage code, padded to seven digits by BuildPath.
            var jobApplyingStageFilesDirectory = BuildPath(jobApplyingStageDetail.JobApplyingStageCode);

            // Save new files.
            foreach (var file in jobApplyingStageDetail.Rec_JobApplyingStageFiles.Where(f => !string.IsNullOrEmpty(f.FileBase64) && IsPlainFileName(f.FileName)))
                localStorageManagement.SaveFile(jobApplyingStageFilesDirectory, file.FileBase64, file.FileName);

            // If the directory exists, clean up files not in the DTO list.
            if (Directory.Exists(jobApplyingStageFilesDirectory))
            {
                var outputDirectory = new DirectoryInfo(jobApplyingStageFilesDirectory);
                foreach (FileInfo file in outputDirectory.GetFiles())
                {
                    // Compares against the full DTO list, so a listed name that was skipped for
                    // empty content still protects the file already on disk.
                    if (!jobApplyingStageDetail.Rec_JobApplyingStageFiles.Any(f => f.FileName == file.Name))
                        file.Delete();
                }
            }
        }
        /// <summary>
        /// Appends the code, zero-padded to seven digits, directly to the configured folder with no
        /// separator; for example, 42 gives "0000042". A null code adds nothing.
        /// </summary>
        private static string BuildPath(int? JobApplyingStageCode) => $"{ApplicationContext.AppConfiguration.RecruitmentFolderInterviewResult}{JobApplyingStageCode:0000000}";

        /// <summary>
        /// Rejects anything that could leave the target folder. For example, "../a.txt" fails
        /// because Path.GetFileName returns "a.txt", and "c:x" fails on the colon. Blank names and
        /// the names "." and ".." are rejected as well.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName)
                && fileName != "." && fileName != ".."
                && fileName == Path.GetFileName(fileName)
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && fileName.IndexOfAny(new[] { '/', '\\', ':' }) < 0;
        }

        /// <summary>
        /// Deletes the stage's whole attachment folder recursively.
        /// </summary>
        public async Task RemoveAttachment(Entities.JobApplyingStageDetail entity)
        {
            var model = _mapper.Map<JobApplyingStageDetailDto>(entity);
            // Leaves the disk untouched only when the mapped model or its file list is null; an
            // empty list still causes the folder to be deleted.
            if (model?.Rec_JobApplyingStageFiles == null)
            {
                return;
            }
            // Uses the same BuildPath folder that SaveAttachment writes to.
            var jobApplyingStageFilesDirectory = BuildPath(model.JobApplyingStageCode);

            // Check if the directory exists
            if (Directory.Exists(jobApplyingStageFilesDirectory))
            {
                // Remove the directory if it exists
                Directory.Delete(jobApplyingStageFilesDirectory, true);
            }
        }
    }
}
