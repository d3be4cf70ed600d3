/*
 * Keeps survey types and their links to survey categories, using the same list, search, save and
 * delete pattern as the other survey lookups. On update, the type's category links are rebuilt
 * from the model: existing links are removed and the submitted ones added, all in the same commit.
 * A type flagged WithoutCategories is saved with no links. Names must be unique in both languages,
 * and a delete blocked by a reference constraint becomes a readable CustomException.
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
    public class SurveyTypeAppService : ISurveyTypeAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        public SurveyTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public required DAL.Recruitment.LogData LogData { get; set; }

        public IReadOnlyList<SurveyTypeDto> GetAll()
        {
            var lst = _unitOfWork.Repository<SurveyType>().GetAll();

            return _mapper.Map<IReadOnlyList<SurveyTypeDto>>(lst);
        }

        /// <summary>
        /// The quick-search filter applies only when search is on and the text is not empty.
        /// Matching on either name happens before paging.
        /// </summary>
        public PagingResult<SurveyTypeDto> GetAllSearch(QuickSearchDto quickSearch)
        {
            var lst = _unitOfWork.Repository<SurveyType>().GetAllQueryable()
                .WhereIf(quickSearch.IsQuickSearch && !string.IsNullOrEmpty(quickSearch.SrchQuickSearch),
                p =>
                p.Arabic_Name.Contains(quickSearch.SrchQuickSearch) ||
                p.Name.Contains(quickSearch.SrchQuickSearch)).ToPagingResult(quickSearch.PagingRequest);

            return _mapper.Map<PagingResult<SurveyTypeDto>>(lst);
        }

        /// <summary>
        /// Loads the category links along with the type. If no type has this id, the mapper
        /// receives null.
        /// </summary>
        public SurveyTypeDto GetById(int id)
        {
            var x = _unitOfWork.Repository<SurveyType>().GetAllQueryable().Include(t => t.SurveyTypeCategories).Where(t => t.SurveyTypeCode == id).FirstOrDefault();
            return _mapper.Map<SurveyTypeDto>(x);
        }

        /// <summary>
        /// Validation runs before any change is made, so a duplicate name throws with nothing
        /// written.
        /// </summary>
        public int Save(SurveyTypeDto model, int id = 0)
        {
            _unitOfWork.LogData = this.LogData;
            CheckValidation(model);
            // Clearing the list here means a type flagged WithoutCategories gets no category
            // links, and on update any old links are removed with none re-added.
            if (model.WithoutCategories)model.SurveyTypeCategories = null;
            var x = _mapper.Map<SurveyType>(model);
            if (id == 0)
                _unitOfWork.Repository<SurveyType>().Add(x);
            else
            {
                x.SurveyTypeCode = id;
                // Existing links are deleted and then re-created from the model, so a category
                // missing from the submitted list loses its link, and an empty or null list leaves
                // the type with none.
                _unitOfWork.Repository<SurveyType>().Edit(id, x);
                var lstSurveyTypeCategoryDal = _unitOfWork.Repository<SurveyTypeCategory>().GetAll().
                    Where(x => x.SurveyTypeCode == id).ToList();
                _unitOfWork.Repository<SurveyTypeCategory>().RemoveRange(lstSurveyTypeCategoryDal);
                if (model.SurveyTypeCategories != null && model.SurveyTypeCategories.Count > 0)
                {
                    foreach (var item in model.SurveyTypeCategories)
                    {
                        var SurveyTypeCategory = new SurveyTypeCategory
                        {
                            SurveyTypeCode = x.SurveyTypeCode,
                            SurveyCategoryCode = item.SurveyCategoryCode
                        };
                        _unitOfWork.Repository<SurveyTypeCategory>().Add(SurveyTypeCategory);
                    }
                }
            }          
            // The edit, the link removal and the new links all go through one Commit. The key is
            // then copied back so the caller's model holds the saved row's code.
            var result=_unitOfWork.Commit();
            model.SurveyTypeCode = x.SurveyTypeCode;
            return result;
        }

        /// <summary>
        /// A blocked delete caused by a reference constraint is reported with the "can't delete"
        /// message. Any other DbUpdateException is rethrown as is.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;
            var x = _unitOfWork.Repository<SurveyType>().GetById(id);

            try
            {
                _unitOfWork.Repository<SurveyType>().Remove(x);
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
        /// Throws on the first duplicate, English name before Arabic. A row is not compared with
        /// itself only when model.SurveyTypeCode holds its code.
        /// </summary>
        bool CheckValidation(SurveyTypeDto model)
        {
            if (_unitOfWork.Repository<SurveyType>().GetAllQueryable().Where(s =>
            s.Name == model.Name &&
            s.SurveyTypeCode != model.SurveyTypeCode).Any())
                throw new CustomException(SurveyRes.NameAlreadyExist);

            if (_unitOfWork.Repository<SurveyType>().GetAllQueryable().Where(s =>
            s.Arabic_Name == model.Arabic_Name &&
            s.SurveyTypeCode != model.SurveyTypeCode).Any())
                throw new CustomException(SurveyRes.ArabicNameAlreadyExist);

            return true;
        }

        /// <summary>
        /// Returns only types whose WithoutCategories flag is true.
        /// </summary>
        public IReadOnlyList<SurveyTypeDto> GetSurveyTypesWithoutCategories()
        {
            var lst = _unitOfWork.Repository<SurveyType>().GetAllQueryable().Where(t=>t.WithoutCategories==true);

            return _mapper.Map<IReadOnlyList<SurveyTypeDto>>(lst);
        }
    }
}
