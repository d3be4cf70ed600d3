/*
 * Keeps survey categories: listing, paged quick search, lookup by id, insert or update, and
 * delete. Every save first checks that both the English and the Arabic name are unused by another
 * category. A delete blocked by a reference constraint is turned into a readable CustomException.
 */
using AutoMapper;
using BLL.AdditionalHR.IAppSerivce;
using BLL.AdditionalHR.IAppSerivce.Survey;
using DAL.AdditionalHR;
using DAL.AdditionalHR.Entities.Survey;
using DAL.AdditionalHR.UnitOfWork;
using Microsoft.EntityFrameworkCore;
using Models.AdditionalHR.Survey;
using Models.AdditionalHR.Survey.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.AdditionalHR.AppService.Survey
{
    public class SurveyCategoryAppService : ISurveyCategoryAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        public SurveyCategoryAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Copied into the unit of work at the start of Save and Delete, so the unit of work gets
        /// the caller's log data.
        /// </summary>
        public required DAL.Recruitment.LogData LogData { get; set; }

        public IReadOnlyList<SurveyCategoryDto> GetAll()
        {
            var lst = _unitOfWork.Repository<SurveyCategory>().GetAll();

            return _mapper.Map<IReadOnlyList<SurveyCategoryDto>>(lst);
        }

        /// <summary>
        /// The text filter applies only when quick search is on and the text is not empty. A row
        /// matches if either name contains the text, and paging is applied after filtering.
        /// </summary>
        public PagingResult<SurveyCategoryDto> GetAllSearch(QuickSearchDto quickSearch)
        {
            var lst = _unitOfWork.Repository<SurveyCategory>().GetAllQueryable()
                .WhereIf(quickSearch.IsQuickSearch && !string.IsNullOrEmpty(quickSearch.SrchQuickSearch),
                p =>
                p.Arabic_Name.Contains(quickSearch.SrchQuickSearch) ||
                p.Name.Contains(quickSearch.SrchQuickSearch)).ToPagingResult(quickSearch.PagingRequest);

            return _mapper.Map<PagingResult<SurveyCategoryDto>>(lst);
        }

        public SurveyCategoryDto GetById(int id)
        {
            var x = _unitOfWork.Repository<SurveyCategory>().GetById(id);
            return _mapper.Map<SurveyCategoryDto>(x);
        }

        /// <summary>
        /// An id of 0 inserts a new row. Any other id updates that row, and the key is forced to id
        /// whatever the model carries.
        /// </summary>
        public int Save(SurveyCategoryDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;
            CheckValidation(model);
            var x = _mapper.Map<SurveyCategory>(model);

            if (id == 0)
                _unitOfWork.Repository<SurveyCategory>().Add(x);
            else
            {
                x.SurveyCategoryCode = id;
                _unitOfWork.Repository<SurveyCategory>().Edit(id, x);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Only a failure whose inner message names a DELETE reference-constraint conflict becomes
        /// the "can't delete" message. Other database errors are rethrown unchanged.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;
            var x = _unitOfWork.Repository<SurveyCategory>().GetById(id);

            try
            {
                _unitOfWork.Repository<SurveyCategory>().Remove(x);
                return _unitOfWork.Commit();
            }
            catch (DbUpdateException ex)
            {
                if (ex.InnerException?.Message.Contains("The DELETE statement conflicted with the REFERENCE constraint") == true)
                    throw new CustomException(SurveyRes.MsgCantDeleteThisRow);
                throw;
            }
        }

        /// <summary>
        /// Returns true or throws. The self-exclusion uses model.SurveyCategoryCode, not the id
        /// passed to Save, so an edit passes only when the model carries its own row's code. The
        /// English name is checked before the Arabic one.
        /// </summary>
        bool CheckValidation(SurveyCategoryDto model)
        {
            if (_unitOfWork.Repository<SurveyCategory>().GetAllQueryable().Where(s =>
            s.Name == model.Name &&
            s.SurveyCategoryCode != model.SurveyCategoryCode).Any())
                throw new CustomException(SurveyRes.NameAlreadyExist);

            if (_unitOfWork.Repository<SurveyCategory>().GetAllQueryable().Where(s =>
            s.Arabic_Name == model.Arabic_Name &&
            s.SurveyCategoryCode != model.SurveyCategoryCode).Any())
                throw new CustomException(SurveyRes.ArabicNameAlreadyExist);

            return true;
        }
    }
}
