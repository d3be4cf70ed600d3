/*
 * Registers the AutoMapper maps between survey, orientation and shared entities and their DTOs,
 * which the services use through the injected IMapper. Most pairs call ReverseMap, so one map
 * serves both reads (entity to DTO) and writes (DTO to entity).
 */
using AutoMapper;
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.Entities.Orientations;
using DAL.AdditionalHR.Entities.Survey;
using Models.AdditionalHR;
using Models.AdditionalHR.Orientation;
using Models.AdditionalHR.Survey;
using SharedKernel.AdditionalHR.Dtos;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.AdditionalHR
{
    public class AutoMapping : Profile
    {
        public AutoMapping()
        {
            //Survey Maping
            CreateMap<SurveyType, SurveyTypeDto>().ReverseMap();
            CreateMap<SurveyTypeCategory, SurveyTypeCategoryDto>().ReverseMap();
            CreateMap<PagingResult<SurveyType>, PagingResult<SurveyTypeDto>>().ReverseMap();

            CreateMap<SurveyCategory, SurveyCategoryDto>().ReverseMap();
            CreateMap<PagingResult<SurveyCategory>, PagingResult<SurveyCategoryDto>>().ReverseMap();

            CreateMap<Survey, SurveyDto>();
            // Survey is mapped separately in each direction so that a DTO mapped back to an entity
            // never writes the SurveyType navigation property.
            CreateMap<SurveyDto, Survey>()
            .ForMember(s => s.SurveyType, opt => { opt.Ignore(); });
            // This paged map lets GetEmployeeSurveys convert a whole PagingResult of surveys to
            // DTOs in one Map call.
            CreateMap<PagingResult<Survey>, PagingResult<SurveyDto>>().ReverseMap();



            // The DTO's LstMultiChoiceAnswerModel list is filled from the entity's
            // MultiChoiceAnswers, and ReverseMap applies the same pairing when mapping back.
            CreateMap<DAL.AdditionalHR.Entities.QuestionTemplate, QuestionTemplateDto>()
              .ForMember(p => p.LstMultiChoiceAnswerModel, options => options.MapFrom(x => x.MultiChoiceAnswers))
              .ReverseMap();

            CreateMap<DAL.AdditionalHR.Entities.Survey.SurveyQuestion, SurveyQuestionDto>().ReverseMap();
            CreateMap<MultiChoiceAnswer, MultiChoiceAnswerDto>().ReverseMap();
            CreateMap<RatingAnswer, RatingAnswersDto>().ReverseMap();
            CreateMap<DAL.Recruitment.Entities.RankingAnswer, RankingAnswerDto>().ReverseMap();

            #region employee survey answer

            CreateMap<EmployeeSurveyQuestionAnswer, SurveyQuestionDto>().ReverseMap();
            // This pair turns the answer DTOs sent by employees into EmployeeSurveyQuestionAnswer
            // entities in the add and edit methods.
            CreateMap<EmployeeSurveyQuestionAnswer, EmployeeSurveyQuestionAnswerDto>().ReverseMap();

            #endregion

            #region orientation answer model

            CreateMap<OrientationQuestionAnswer, OrientationQuestionAnswerDto>()
               .ReverseMap();
           
            CreateMap<Orientation, OrientationDto>()
                .ReverseMap();

            CreateMap<OrientationFile, OrientationFileDto>()
                .ReverseMap();


            #endregion

            CreateMap<CreateModify, CreateModifyDto>().ReverseMap();

        }
    }
}
