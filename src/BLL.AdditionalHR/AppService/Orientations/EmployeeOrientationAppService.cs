/*
 * Serves an employee's orientation screens: listing the orientations visible today, loading their
 * questions with any saved answers, grading and storing submitted answers, and marking an
 * orientation closed. Grading sends each answer to a type-specific checker that compares it with
 * the answer rows stored for its question template. The shared unit of work gathers the deletes
 * and inserts made by Save, and they are committed once per batch. Write methods copy LogData into
 * the unit of work first, so it must be set before they are called.
 */
using AutoMapper;
using BLL.AdditionalHR.IAppSerivce;
using BLL.AdditionalHR.IAppSerivce.Orientations;
using DAL.AdditionalHR;
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.Entities.Orientations;
using DAL.AdditionalHR.UnitOfWork;
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Models.AdditionalHR.Orientation;
using SharedKernel.AdditionalHR;
using SharedKernel.AdditionalHR.Dtos;
using SharedKernel.Global;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.AdditionalHR.AppService.Orientations
{
    public class EmployeeOrientationAppService : IEmployeeOrientationAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public EmployeeOrientationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public DAL.Recruitment.LogData LogData { get; set; }

        /// <summary>
        /// Returns only this employee's orientations whose display window contains the current
        /// local time, with both ends inclusive. The projection builds the DTO and its nested
        /// orientation summary inside the query itself.
        /// </summary>
        public List<EmployeeOrientationDto> GetAll(int employeCode)
        {
            return _unitOfWork.Repository<EmployeeOrientation>().GetAllQueryable()
            .Include(x => x.OrientationCodeNavigation)
            .Where(x => x.EmployeCode == employeCode)
            .Where(p => DateTime.Now >= p.DisplayOrientationFromDate)
            .Where(p => DateTime.Now <= p.DisplayOrientationToDate)
            .Select(x => new EmployeeOrientationDto
            {
                EmployeOrientationCode = x.EmployeOrientationCode,
                OrientationCode = x.OrientationCode,
                EmployeCode = x.EmployeCode,
                Closed = x.Closed,
                ClosedDate = x.ClosedDate,
                EmployeNote = x.EmployeNote,
                DisplayOrientationFromDate = x.DisplayOrientationFromDate,
                DisplayOrientationToDate = x.DisplayOrientationToDate,
                Orientation = new OrientationDto
                {
                    Name = x.OrientationCodeNavigation.Name,
                    Arabic_Name = x.OrientationCodeNavigation.Arabic_Name,
                    CreationDate = x.OrientationCodeNavigation.CreationDate,
                    SendNotifications = x.OrientationCodeNavigation.SendNotifications,
                    DisplayFromHiringDate = x.OrientationCodeNavigation.DisplayFromHiringDate,
                    DurationDisplayOrientations = x.OrientationCodeNavigation.DurationDisplayOrientations,
                    AllNewEmployee = x.OrientationCodeNavigation.AllNewEmployee
                }
            }).ToList();
        }

        /// <summary>
        /// A closed answer is correct if any stored ClosedAnswer row for the template has the same
        /// value, so a template can accept more than one value.
        /// </summary>
        private bool IsClosedAnswerCorrect(int questionTemplateCode, int questionAnswer)
        {
            return _unitOfWork.Repository<ClosedAnswer>().GetAllQueryable()
                .Any(p => p.QuestionTemplateCode == questionTemplateCode && p.AnswerValue == questionAnswer);
        }

        /// <summary>
        /// Correct if the answer falls inside any stored range, with both ends included: for a
        /// range 10–20, an answer of 20 passes and 21 fails.
        /// </summary>
        private bool IsNumRangeAnswerCorrect(int questionTemplateCode, int questionAnswer)
        {
            return _unitOfWork.Repository<NumRangeAnswer>().GetAllQueryable().Any(p => p.QuestionTemplateCode == questionTemplateCode && (questionAnswer >= p.FromNumber && questionAnswer <= p.ToNumber));
        }

        /// <summary>
        /// Same inclusive test as the numeric range, but on full DateTime values, so any time part
        /// of the answer and the bounds is compared too.
        /// </summary>
        private bool IsDateRangeAnswerCorrect(int questionTemplateCode, DateTime questionAnswer)
        {
            return _unitOfWork.Repository<DateRangeAnswer>().GetAllQueryable().Any(p => p.QuestionTemplateCode == questionTemplateCode && (questionAnswer >= p.FromDate && questionAnswer <= p.ToDate));
        }

        /// <summary>
        /// The answer is the code of the chosen option. It counts only if that option belongs to
        /// this template and is flagged IsTrue.
        /// </summary>
        private bool IsMultiChoiceAnswerCorrect(int questionTemplateCode, int questionAnswer)
        {
            return _unitOfWork.Repository<MultiChoiceAnswer>().GetAllQueryable()
                .Any(p => p.QuestionTemplateCode == questionTemplateCode && p.MultiChoiceAnswerCode == questionAnswer && p.IsTrue == true);
        }

        /// <summary>
        /// The expected order is the template's ranking codes sorted by RankingAnswerCorrect. For
        /// rows (code 7, rank 2) and (code 5, rank 1), the expected list is [5, 7], so "5,7" is
        /// correct and "7,5" is not.
        /// </summary>
        private bool IsRankingAnswerCorrect(int questionTemplateCode, List<int> questionAnswers)
        {
            var questionAnswersDb = _unitOfWork.Repository<RankingAnswer>().GetAllQueryable()
                .Where(p => p.QuestionTemplateCode == questionTemplateCode)
                .OrderBy(p => p.RankingAnswerCorrect)
                .Select(p => p.RankingAnswerCode).ToList();

            // A missing or extra item fails at once. If both lists are empty, the loop is skipped
            // and the result is true.
            if (questionAnswersDb.Count != questionAnswers.Count) return false;

            for (int i = 0; i < questionAnswersDb.Count; i++)
            {
                if (questionAnswersDb[i] != questionAnswers[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps one answer per orientation, employee and question template by removing earlier
        /// rows before adding the new one. Nothing is committed here; the caller commits.
        /// </summary>
        private void Save(OrientationQuestionAnswerDto model)
        {
            var employeeQuestionAnswerDal = _mapper.Map<OrientationQuestionAnswerDto, OrientationQuestionAnswer>(model);

            var employeQuestionsAnswersDal = _unitOfWork
                .Repository<OrientationQuestionAnswer>().GetAllQueryable()
                .Where(p => p.OrientationCode == model.OrientationCode && p.EmployeCode == model.EmployeCode &&
                p.QuestionTemplateCode == model.QuestionTemplateCode);

            _unitOfWork.Repository<OrientationQuestionAnswer>().RemoveRange(employeQuestionsAnswersDal);
            _unitOfWork.Repository<OrientationQuestionAnswer>().Add(employeeQuestionAnswerDal);
        }

        /// <summary>
        /// Grades each submitted answer, stores its grade and replaces its earlier row, then
        /// commits the whole list at once. Any exception is rethrown as a CustomException before
        /// Commit is reached, so one bad answer stops the batch.
        /// </summary>
        public int SaveOrientationQuestionAnswer(List<OrientationQuestionAnswerDto> questionLst)
        {
            _unitOfWork.LogData = LogData;
            foreach (var item in questionLst)
            {
                try
                {
                    // Question types without a checker keep IsTrue null, which later gives them a
                    // grade of 0.
                    item.IsTrue = null;
                    if (item.QuestionTypeCode == (int)QuestionTypes.ClosedQuestion)
                    {
                        // Convert.ToInt32 turns a null string into 0 and throws on text that is
                        // not a number; the throw ends up in the catch below.
                        int intAnswer = Convert.ToInt32(item.QuestionAnswer);
                        var isCorrect = IsClosedAnswerCorrect(item.QuestionTemplateCode, intAnswer);
                        item.IsTrue = isCorrect;
                    }
                    if (item.QuestionTypeCode == (int)QuestionTypes.NumRangeQuestion)
                    {
                        int intAnswer = Convert.ToInt32(item.QuestionAnswer);
                        var isCorrect = IsNumRangeAnswerCorrect(item.QuestionTemplateCode, intAnswer);
                        item.IsTrue = isCorrect;
                    }
                    if (item.QuestionTypeCode == (int)QuestionTypes.DateRangeQuestion)
                    {
                        // A null answer becomes DateTime.MinValue, while unparseable text throws.
                        DateTime Answer = Convert.ToDateTime(item.QuestionAnswer);
                        var isCorrect = IsDateRangeAnswerCorrect(item.QuestionTemplateCode, Answer);
                        item.IsTrue = isCorrect;
                    }
                    if (item.QuestionTypeCode == (int)QuestionTypes.MultiChoiceQuestion)
                    {
                        int intAnswer = Convert.ToInt32(item.QuestionAnswer);
                        var isCorrect =IsMultiChoiceAnswerCorrect(item.QuestionTemplateCode,intAnswer);
                        item.IsTrue = isCorrect;
                    }
                    if (item.QuestionTypeCode == (int)QuestionTypes.RankingQuestions)
                    {
                        // The answer is a comma-separated list of codes, and empty pieces are
                        // dropped: "3, 1,,2" gives [3, 1, 2]. A piece that is not a number makes
                        // int.Parse throw.
                        var questionAnswersDal = (item.QuestionAnswer??"").Split(',')
                            .Where(a => !string.IsNullOrWhiteSpace(a))
                            .Select(int.Parse)
                            .ToList();
                        var isCorrectAnswer=IsRankingAnswerCorrect(item.QuestionTemplateCode, questionAnswersDal);
                        item.IsTrue = isCorrectAnswer;
                    }

                    // The question's grade comes from its OrientationsQuestion row. If there is no
                    // row, FirstOrDefault gives the default value.
                    var answerGrade = _unitOfWork.Repository<OrientationsQuestion>().GetAllQueryable()
                        .Where(p => p.OrientationCode == item.OrientationCode && p.QuestionTemplateCode == item.QuestionTemplateCode)
                        .Select(p => p.AnswerGrade).FirstOrDefault();
                    // Full grade only for a correct answer: with a grade of 5, a correct answer
                    // stores 5, and a wrong or ungraded one stores 0.
                    item.AnswerGrade = item.IsTrue == true ? answerGrade : 0; 
                    
                    Save(item);
                   
                }
                catch (System.Exception c)
                {
                    throw new CustomException(c.Message);
                }
            }
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Marks the employee's orientation closed and uses the date the caller supplies. It throws
        /// MsgNoData if the employee has no such orientation.
        /// </summary>
        public int SetEmployeeOrientationRead(int orientationCode, int employeeCode, DateTime closingDate)
        {
            _unitOfWork.LogData = LogData;
            var _employeeOrientationDal = _unitOfWork.Repository<EmployeeOrientation>().GetAllQueryable()
                .Where(p => p.OrientationCode == orientationCode && p.EmployeCode == employeeCode)
                .FirstOrDefault();
            if (_employeeOrientationDal == null)
            {
                throw new CustomException(CommonRes.MsgNoData);
            }

            _employeeOrientationDal.Closed = true;
            _employeeOrientationDal.ClosedDate = closingDate;

            _unitOfWork.Repository<EmployeeOrientation>().Edit(_employeeOrientationDal.EmployeOrientationCode,
                _employeeOrientationDal);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Saved answers are loaded first; then the orientation's questions are loaded, limited to
        /// one file when orientationFileCode is given or covering all files when it is null. Names
        /// and option texts come in Arabic or English depending on languageId.
        /// </summary>
        public List<OrientationsQuestionDto> GetOrientationQuestion(Languages languageId, int orientaionCode, int employeeCode, int? orientationFileCode)
        {
            var arabic = languageId == Languages.Arabic;
            var answers = _unitOfWork.Repository<OrientationQuestionAnswer>().GetAllQueryable()
                .Where(p => p.OrientationCode == orientaionCode && p.EmployeCode == employeeCode).ToList();
            var questions = _unitOfWork.Repository<OrientationsQuestion>().GetAllQueryable()
                .Where(p => p.OrientationCode == orientaionCode && (orientationFileCode == null || p.OrientationFileCode == orientationFileCode))
                .Select(p => new OrientationsQuestionDto
                {
                    OrientationsQuestionCode = p.OrientationsQuestionCode,
                    OrientationCode = p.OrientationCode,
                    OrientationFileCode = p.OrientationFileCode,
                    QuestionTemplateCode = p.QuestionTemplateCode,
                    QuestionTypeCode = p.QuestionTemplateCodeNavigation.QuestionTypeCode,
                    QuestionName = arabic ? p.QuestionTemplateCodeNavigation.Arabic_Name : p.QuestionTemplateCodeNavigation.Name,
                    AnswerGrade = p.AnswerGrade,
                    LstMultiChoiceAnswerModel = p.QuestionTemplateCodeNavigation.MultiChoiceAnswers.Select(a => new MultiChoiceAnswerDto
                    {
                        MultiChoiceAnswerCode = a.MultiChoiceAnswerCode,
                        QuestionTemplateCode = a.QuestionTemplateCode,
                        AnswerDescription = arabic ? a.AnswerDescription_Arabic : a.AnswerDescription
                    }).ToList(),
                    LstRankingAnswerModel = p.QuestionTemplateCodeNavigation.RankingAnswers.Select(a => new RankingAnswerDto
                    {
                        RankingAnswerCode = a.RankingAnswerCode,
                        QuestionTemplateCode = a.QuestionTemplateCode,
                        AnswerDescription = arabic ? a.AnswerDescription_Arabic : a.AnswerDescription
                    }).ToList()
                }).ToList();
            // Each question gets the employee's saved answer text for the same template in this
            // orientation, or null if none was saved.
            questions.ForEach(q => q.QuestionAnswer = answers.FirstOrDefault(a => a.QuestionTemplateCode == q.QuestionTemplateCode)?.QuestionAnswer);
            return questions;
        }

        /// <summary>
        /// Throws MsgNoData if the employee has no row for this orientation, instead of returning
        /// false.
        /// </summary>
        public bool IsEmployeOrientationClosed(int orientaionCode, int employeCode)
        {
            var employeeOrientationDal = _unitOfWork.Repository<EmployeeOrientation>().GetAllQueryable()
                .FirstOrDefault(p => p.OrientationCode == orientaionCode && p.EmployeCode == employeCode);
            if (employeeOrientationDal == null)
            {
                throw new CustomException(CommonRes.MsgNoData);
            }
            return employeeOrientationDal.Closed;
        }
    }
}
