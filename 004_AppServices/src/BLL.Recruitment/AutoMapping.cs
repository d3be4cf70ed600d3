using AutoMapper;
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using DALTATO.ExtensionMethods.Paging;
using Models.Recruitment;

namespace BLL.Recruitment
{
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            CreateMap<CompanyDomain, CompanyDomainDto>().ReverseMap();
            CreateMap<PagingResult<CompanyDomain>, PagingResult<CompanyDomainDto>>();
            CreateMap<CandidateApplyingStagesSearch, CandidateApplyingStagesSearchDto>();
            CreateMap<CandidateApplyingStagesModel, CandidateApplyingStagesDto>();
            CreateMap<PagingResult<CandidateApplyingStagesModel>, PagingResult<CandidateApplyingStagesDto>>();
            CreateMap<JobApplyingStageDetail, JobApplyingStageDetailDto>().ReverseMap();
            CreateMap<JobApplyingStageEvaluation, JobApplyingStageEvaluationDto>().ReverseMap();
            CreateMap<JobApplyingStageFiles, JobApplyingStageFilesDto>().ReverseMap();
        }
    }
}
