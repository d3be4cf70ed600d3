/*
 * AutoMapper profile for the Recruitment layer. Most maps copy members by matching names, some
 * with `ReverseMap` so DTOs can also become entities. A few maps flatten navigation properties
 * into display strings, and paging results are mapped through their element maps.
 */
using AutoMapper;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;

namespace BLL.Recruitment
{
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            // `PositionName` is taken from the position navigation's `Name` property.
            CreateMap<RecruitJob, RecruitJobDto>()
                .ForMember(p => p.PositionName, options => options.MapFrom(x => x.PositionNavigation.Name));
            // One-way map from DTO to entity, used when saving a job.
            CreateMap<RecruitJobDto, RecruitJob>();
            // Maps the page wrapper and relies on the `RecruitJob` to `RecruitJobDto` map for its
            // items.
            CreateMap<PagingResult<RecruitJob>, PagingResult<RecruitJobDto>>();
            // Flattens related data into strings. The country is taken through the work site.
            // Educations and nationalities are joined with ", ", so two educations named BSc and
            // MSc become "BSc, MSc" and none becomes an empty string.
            CreateMap<RecruitJob, RecruitJobDetailsDto>()
                .ForMember(p => p.PositionName, options => options.MapFrom(x => x.PositionNavigation.Name))
                .ForMember(p => p.Arabic_PositionName, options => options.MapFrom(x => x.PositionNavigation.Arabic_Name))
                .ForMember(p => p.Country, options => options.MapFrom(x => x.WorkSiteNavigation.CountryNavigation.Name))
                .ForMember(p => p.Educations, options => options.MapFrom(x => string.Join(", ", x.RecruitJobEducations.Select(e => e.EducationNavigation.Name))))
                .ForMember(p => p.Nationalities, options => options.MapFrom(x => string.Join(", ", x.RecruitJobNationalities.Select(e => e.NationalityNavigation.Name))));
            // `ReverseMap` also creates the DTO-to-entity direction for these child collections.
            CreateMap<RecruitJobEducation, RecruitJobEducationDto>().ReverseMap();
            CreateMap<RecruitJobNationality, RecruitJobNationalityDto>().ReverseMap();
            CreateMap<RecruitJobPosition, RecruitJobPositionDto>().ReverseMap();
            CreateMap<RecruitJobOnlineColumn, RecruitJobOnlineColumnDto>().ReverseMap();
            CreateMap<DocumentsTypes, JobDocumentsTypesDto>();
            CreateMap<PersonalInterviewStages, PersonalInterviewStageDto>();
            CreateMap<ApplyForJob, ApplyForJobDto>()
                .ForMember(p => p.ForeignerUserName, options => options.MapFrom(x => x.ForeignerUserNavigation.Name));
            CreateMap<ForeignerUser, ForeignerUserDto>();
            CreateMap<ForeignerUser, ForeignerUserDetailsDto>();
            CreateMap<RecruitEmployee, RecruitEmployeeDto>();
            // Stage names come from the interview stage navigation, in both languages.
            CreateMap<ForeignerJobStages, ForeignerJobStageDto>()
                .ForMember(p => p.StageName, options => options.MapFrom(x => x.PersonalInterviewStagesNavigation.Name))
                .ForMember(p => p.Arabic_StageName, options => options.MapFrom(x => x.PersonalInterviewStagesNavigation.Arabic_Name));
            // Audit create/modify data maps both ways between entity and DTO.
            CreateMap<CreateModify, CreateModifyDto>().ReverseMap();
            CreateMap<CompanyDomain, CompanyDomainDto>().ReverseMap();
            CreateMap<PagingResult<CompanyDomain>, PagingResult<CompanyDomainDto>>();
            CreateMap<CandidateApplyingStagesSearch, CandidateApplyingStagesSearchDto>();
            CreateMap<CandidateApplyingStagesModel, CandidateApplyingStagesDto>();
            // Paged candidate stage results use the element map registered just above.
            CreateMap<PagingResult<CandidateApplyingStagesModel>, PagingResult<CandidateApplyingStagesDto>>();
            CreateMap<JobApplyingStageDetail, JobApplyingStageDetailDto>().ReverseMap();
            CreateMap<JobApplyingStageEvaluation, JobApplyingStageEvaluationDto>().ReverseMap();
            CreateMap<JobApplyingStageFiles, JobApplyingStageFilesDto>().ReverseMap();
        }
    }
}
