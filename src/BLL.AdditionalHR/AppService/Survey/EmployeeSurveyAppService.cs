/*
 * Lists the surveys an employee may take and saves or edits that employee's answers.
 * GetEmployeeSurveys runs CheckIfUserInSurvey on each survey, which applies the survey's employee
 * rule filter through Dapper queries on the branch database. AddSurveyEmployeeAnswer writes an
 * EmployeeSurvey header and its answers in one transaction. EditSurveyEmployeeAnswer checks
 * through IsAnswerOfEmployee that the employee owns each answer before changing any of them.
 * LogData is set from outside and copied onto the unit of work before each write.
 */
using AutoMapper;
using BLL.AdditionalHR.IAppSerivce;
using BLL.AdditionalHR.IAppSerivce.Survey;
using DAL.AdditionalHR;
using DAL.AdditionalHR.ApplicationContext;
using DAL.AdditionalHR.Entities.Survey;
using DAL.AdditionalHR.UnitOfWork;
using Models.AdditionalHR.Survey;
using SharedKernel.Global.Dto;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.AdditionalHR.AppService.Survey
{
    public class EmployeeSurveyAppService : IEmployeeSurveyAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        public DAL.Recruitment.LogData LogData { get; set; }


        public EmployeeSurveyAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region employee methods

        /// <summary>
        /// Returns true only when the survey's filter, run for this employee, gives a positive
        /// employee code and that employee has a SecurityUser row with a positive code. A null or
        /// zero filter result leaves securityUserCode at 0, which gives false.
        /// </summary>
        private bool CheckIfUserInSurvey(int surveycode, int? employeeCode)
        {
            var securityUserCode = 0;

            var employeeRuleFilterId = _unitOfWork.Repository<DAL.AdditionalHR.Entities.Survey.Survey>().GetById(surveycode).EmployeeRuleFilterId;

            var filterText = DapperDataLayer.Query<string>(AppConfiguration.BranchConnectionString, @"select EmployeeFilter from EmployeeRuleFilter where EmployeeRuleFilterId = @EmployeeRuleFilterId", new Dictionary<string, object> { { "EmployeeRuleFilterId", employeeRuleFilterId } }).FirstOrDefault();
            int? filteredEmployeeCode = _unitOfWork.EmployeeRepo.GetSurveyEmployeeFilterByEmployee(filterText, AppConfiguration.CurrentLanguage, employeeCode);

            if (filteredEmployeeCode is > 0)
            {
                securityUserCode = DapperDataLayer.Query<int>(AppConfiguration.BranchConnectionString, @"SELECT SecurityUserCode FROM SecurityUser  where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", filteredEmployeeCode.Value } }).FirstOrDefault();
            }
            if (securityUserCode > 0) { return true; }
            return false;
        }

        public PagingResult<SurveyDto> GetEmployeeSurveys(int? employeeCode, QuickSearchDto quickSearch)
        {
            var surveys = _unitOfWork.Repository<DAL.AdditionalHR.Entities.Survey.Survey>().GetAllQueryable();
            // Survey codes are loaded into memory first because the eligibility check is a C#
            // method that makes up to four lookups per survey.
            var surveyCodes = surveys.Select(p => p.SurveyCode).ToList().Where(p => CheckIfUserInSurvey(p, employeeCode)).ToList();
            // The name search applies only when quick search is on and the text is not empty, and
            // it matches either the Arabic or the default name. Paging is applied last.
            var lst = surveys.Where(p => surveyCodes.Contains(p.SurveyCode))
                .WhereIf(quickSearch.IsQuickSearch && !string.IsNullOrEmpty(quickSearch.SrchQuickSearch),
                p => p.Arabic_Name.Contains(quickSearch.SrchQuickSearch) || p.Name.Contains(quickSearch.SrchQuickSearch))
                .ToPagingResult(quickSearch.PagingRequest);
            return _mapper.Map<PagingResult<SurveyDto>>(lst);
        }

        #region employee method

        public int AddSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerDto> model, int employeeCode)
        {
            _unitOfWork.LogData = LogData;

            using (var transaction = _unitOfWork.BeginTransaction())
            {
                try
                {
                    var entitys = _mapper.Map<List<EmployeeSurveyQuestionAnswer>>(model);
                    // The survey code is taken from the first answer only, so an empty list throws
                    // here and ends in the rollback below.
                    var empsurvey = new EmployeeSurvey { SurveyCode = model[0].SurveyCode, EmployeeCode = employeeCode };
                    _unitOfWork.Repository<EmployeeSurvey>().Add(empsurvey);
                    // The header is committed before the answers so that its EmployeeSurveyCode
                    // can be read and set on each answer.
                    _unitOfWork.Commit();
                    foreach (var entity in entitys)
                    {
                        entity.EmployeeSurveyCode = empsurvey.EmployeeSurveyCode;
                        _unitOfWork.Repository<EmployeeSurveyQuestionAnswer>().Add(entity);
                    }

                    var result = _unitOfWork.Commit();
                    transaction.Commit();
                    return result;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    // Any failure, including one from either Commit, rolls back the header and the
                    // answers together. It is then rethrown wrapped, with the original kept as
                    // InnerException.
                    throw new Exception("Transaction failed: " + ex.Message, ex);
                }
            }
        }


        public int EditSurveyEmployeeAnswer(List<EmployeeSurveyQuestionAnswerDto> model,
            int employeeCode)
        {
            _unitOfWork.LogData = LogData;
            var entitys = _mapper.Map<List<EmployeeSurveyQuestionAnswer>>(model);
            // Every answer is checked before any is edited, so one answer that belongs to another
            // employee stops the whole batch with nothing changed.
            foreach (var item in entitys)
            {
                if (!IsAnswerOfEmployee(item.EmployeeSurveyQuestionAnswerCode, employeeCode))
                    throw new UnauthorizedAccessException("The survey answer does not belong to the employee.");
            }
            foreach (var item in entitys)
                _unitOfWork.Repository<EmployeeSurveyQuestionAnswer>().Edit(
                    item.EmployeeSurveyQuestionAnswerCode, item); 
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns false when the answer or its EmployeeSurvey header cannot be found, or when the
        /// header belongs to another employee.
        /// </summary>
        private bool IsAnswerOfEmployee(int answerCode, int employeeCode)
        {
            var existing = _unitOfWork.Repository<EmployeeSurveyQuestionAnswer>().GetById(answerCode);
            if (existing == null)
                return false;
            var employeeSurvey = _unitOfWork.Repository<EmployeeSurvey>().GetById(existing.EmployeeSurveyCode);
            return employeeSurvey != null && employeeSurvey.EmployeeCode == employeeCode;
        }



        #endregion

        #endregion

    }
}
