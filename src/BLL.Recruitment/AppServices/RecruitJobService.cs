/*
 * Application service for recruitment jobs. It maps between `RecruitJob` entities and DTOs with
 * AutoMapper and reads or writes through the Recruitment unit of work. Every write first copies
 * this service's `LogData` onto the unit of work and ends with one `Commit`, so callers must set
 * `LogData` before saving. It also covers applications, online publishing, online display columns,
 * required document types, positions and foreigner users linked to a job. Lookups by id throw
 * `CustomException` with the not-exist message when nothing is found.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using Models.Recruitment.Resource;

namespace BLL.Recruitment.AppServices
{
    public class RecruitJobService : IRecruitJobService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller. Write methods hand it to the unit of work before committing.
        /// </summary>
        public LogData LogData { get; set; }

        public RecruitJobService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty table is treated as an error and throws instead of returning an empty list.
        /// </summary>
        public IList<RecruitJobDto> GetAll()
        {
            var entityList = _unitOfWork.RecruitJobRepository.GetAllQueryable().ToList();
            if (!entityList.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<IList<RecruitJobDto>>(entityList);
        }

        public RecruitJobDto GetById(int id)
        {
            return _mapper.Map<RecruitJobDto>(GetRecruitJob(id));
        }

        /// <summary>
        /// Shared existence check: returns the job or throws, so callers never continue with a null
        /// entity.
        /// </summary>
        private RecruitJob GetRecruitJob(int id)
        {
            return _unitOfWork.RecruitJobRepository.GetById(id) ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// `id` 0 means insert. Any other value first confirms the job exists and then edits that
        /// id with the mapped values. After the commit, the entity's `RecruitJobCode` is written
        /// back into `model` so the caller sees the stored code. The return value is whatever
        /// `Commit` returns.
        /// </summary>
        public int Save(RecruitJobDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<RecruitJobDto, RecruitJob>(model);
            if (id == 0)
                _unitOfWork.RecruitJobRepository.Add(entity);
            else
            {
                // Called only for its throw. The loaded entity is discarded and the edit uses
                // `entity`.
                GetRecruitJob(id);
                _unitOfWork.RecruitJobRepository.Edit(id, entity);
            }
            var result = _unitOfWork.Commit();
            model.RecruitJobCode = entity.RecruitJobCode;
            return result;
        }

        /// <summary>
        /// Throws when the job does not exist, so nothing is removed or committed.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            _unitOfWork.RecruitJobRepository.Remove(GetRecruitJob(id));
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// The quick-search filter applies only when `IsQuickSearch` is set and the text is
        /// non-empty. It matches the position name, Arabic position name or job description.
        /// Ordering by `RecruitJobCode` keeps page contents stable across requests. A result page
        /// with no items throws instead of returning empty.
        /// </summary>
        public PagingResult<RecruitJobDto> GetRecruitJobDetial(RecruitJobSearch search)
        {
            var srchQuickSearch = search.SrchQuickSearch;
            var entityList = _unitOfWork.RecruitJobRepository.GetAllQueryable()
                .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(srchQuickSearch), p => p.PositionNavigation.Name.Contains(srchQuickSearch)
                    || p.PositionNavigation.Arabic_Name.Contains(srchQuickSearch) || p.JobDescription.Contains(srchQuickSearch))
                .OrderBy(p => p.RecruitJobCode);
            PagingResult<RecruitJob> result = entityList.ToPagingResult(search.PagingRequest);
            if (!result.Items.Any())
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<PagingResult<RecruitJobDto>>(result);
        }

        /// <summary>
        /// The nullable code is passed unchanged to the repository query.
        /// </summary>
        public List<PersonalInterviewStageDto> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            return _mapper.Map<List<PersonalInterviewStageDto>>(_unitOfWork.PersonalInterviewStageRepository.GetPersonalInterviewStagesRecJob(recruitJobCode));
        }

        public List<ApplyForJobDto> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            return _mapper.Map<List<ApplyForJobDto>>(_unitOfWork.ApplyForJobsRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode).ToList());
        }

        /// <summary>
        /// Throws when no application has the given code.
        /// </summary>
        public ApplyForJobDto GetApplyForJobById(int applyJobCode)
        {
            var entity = _unitOfWork.ApplyForJobsRepository.GetAllQueryable().FirstOrDefault(p => p.ApplyForJobCode == applyJobCode);
            return _mapper.Map<ApplyForJobDto>(entity ?? throw new CustomException(RecruitmentCommonRes.NotExistdata));
        }

        /// <summary>
        /// True only when at least one application for the job has been submitted.
        /// </summary>
        public bool IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            return _unitOfWork.ApplyForJobsRepository.GetAllQueryable().Any(p => p.RecruitJobCode == recruitJobCode && p.IsSubmitted);
        }

        /// <summary>
        /// Loads the job, or throws, and sets `IsOnline`. It returns the job code rather than the
        /// `Commit` result, relying on the commit to persist the change made to the loaded entity.
        /// </summary>
        public int PublishOnline(int recruitJobCode)
        {
            _unitOfWork.LogData = LogData;
            var entity = GetRecruitJob(recruitJobCode);
            entity.IsOnline = true;
            _unitOfWork.Commit();
            return entity.RecruitJobCode;
        }

        public List<RecruitJobDto> GetOnlineJobs()
        {
            return _mapper.Map<List<RecruitJobDto>>(_unitOfWork.RecruitJobRepository.GetAllQueryable().Where(p => p.IsOnline).ToList());
        }

        public List<RecruitJobOnlineColumnDto> GetRecruitJobOnlineColumns(int recruitJobCode)
        {
            var entityList = _unitOfWork.RecruitJobOnlineColumnRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode).ToList();
            return _mapper.Map<List<RecruitJobOnlineColumnDto>>(entityList);
        }

        /// <summary>
        /// Replaces the display columns of every job code that appears in the list. For example,
        /// rows for jobs 5, 5 and 7 delete all existing columns of jobs 5 and 7 and add the three
        /// given rows. Jobs absent from the list are untouched. An empty list removes nothing and
        /// still commits.
        /// </summary>
        public int SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn)
        {
            _unitOfWork.LogData = LogData;
            var repository = _unitOfWork.RecruitJobOnlineColumnRepository;
            var recruitJobCodes = lstRecruitJobOnlineColumn.Select(p => p.RecruitJobCode).Distinct().ToList();
            // Deletes and inserts share one `Commit`, so they are persisted together.
            foreach (var entity in repository.GetAllQueryable().Where(p => recruitJobCodes.Contains(p.RecruitJobCode)).ToList())
                repository.Remove(entity);
            foreach (var entity in _mapper.Map<List<RecruitJobOnlineColumn>>(lstRecruitJobOnlineColumn))
                repository.Add(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns the document type navigation of each link row, not the link rows themselves.
        /// </summary>
        public List<JobDocumentsTypesDto> GetRecruitJobDocumentTypes(int recruitJobCode)
        {
            var entityList = _unitOfWork.RecruitJobDocumentTypeRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => p.DocumentsTypeNavigation).ToList();
            return _mapper.Map<List<JobDocumentsTypesDto>>(entityList);
        }

        /// <summary>
        /// Replaces the job's document types with `selectedIds`. An empty list clears them, and a
        /// repeated id adds a repeated link row.
        /// </summary>
        public int SaveJobDocumentTypes(int recruitJobCode, List<int> selectedIds)
        {
            _unitOfWork.LogData = LogData;
            var repository = _unitOfWork.RecruitJobDocumentTypeRepository;
            foreach (var entity in repository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode).ToList())
                repository.Remove(entity);
            foreach (var documentsTypeCode in selectedIds)
                repository.Add(new RecruitJobDocumentType { RecruitJobCode = recruitJobCode, DocumentsTypeCode = documentsTypeCode });
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Only enabled positions are returned. An unknown job code yields an empty list instead of
        /// throwing.
        /// </summary>
        public List<int> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            return _unitOfWork.RecruitJobRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode)
                .SelectMany(p => p.RecruitJobPositions).Where(p => p.IsEnabled).Select(p => p.PositionCode).ToList();
        }

        /// <summary>
        /// Uses the details map, which flattens position, country, educations and nationalities,
        /// and throws for an unknown id.
        /// </summary>
        public RecruitJobDetailsDto GetJobDetails(int id)
        {
            return _mapper.Map<RecruitJobDetailsDto>(GetRecruitJob(id));
        }

        /// <summary>
        /// Each of these accessors runs a full `GetJobDetails` load and throws for an unknown job.
        /// </summary>
        public string GetRecruitJobPositionName(int recruitJobCode) => GetJobDetails(recruitJobCode).PositionName;

        public string GetRecruitJobCountry(int recruitJobCode) => GetJobDetails(recruitJobCode).Country;

        public string GetRecruitJobEducations(int recruitJobCode) => GetJobDetails(recruitJobCode).Educations;

        public string GetRecruitJobNationalities(int recruitJobCode) => GetJobDetails(recruitJobCode).Nationalities;

        public List<ForeignerUserDto> GetForeignerUser()
        {
            return _mapper.Map<List<ForeignerUserDto>>(_unitOfWork.ForeignerUsersRepository.GetAllQueryable().ToList());
        }

        public ForeignerUserDto GetForeignerUserByCode(int foreignerUserId)
        {
            return _mapper.Map<ForeignerUserDto>(GetForeignerById(foreignerUserId));
        }

        public ForeignerUserDetailsDto GetForeignerUserAndDetailsById(int foreignerUserId)
        {
            return _mapper.Map<ForeignerUserDetailsDto>(GetForeignerById(foreignerUserId));
        }

        /// <summary>
        /// Throws when no foreigner user has the code, so both public lookups above fail the same
        /// way.
        /// </summary>
        private ForeignerUser GetForeignerById(int foreignerUserId)
        {
            return _unitOfWork.ForeignerUsersRepository.GetAllQueryable().FirstOrDefault(p => p.ForeignerUserCode == foreignerUserId)
                ?? throw new CustomException(RecruitmentCommonRes.NotExistdata);
        }

        /// <summary>
        /// Collects the users who applied to the job, each listed once through `Distinct`.
        /// </summary>
        public List<ForeignerUserDto> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            var entityList = _unitOfWork.ApplyForJobsRepository.GetAllQueryable().Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => p.ForeignerUserNavigation).Distinct().ToList();
            return _mapper.Map<List<ForeignerUserDto>>(entityList);
        }

        public List<ForeignerJobStageDto> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode)
        {
            return _mapper.Map<List<ForeignerJobStageDto>>(_unitOfWork.ApplyForJobsRepository.GetForeignerJobStages(recruitJobCode, foreignerUserCode));
        }
    }
}
