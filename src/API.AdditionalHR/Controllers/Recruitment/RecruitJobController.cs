using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using BLL.Recruitment._IAppServices;
using Models.Recruitment;
using SharedKernel.Global;
using SharedKernel.Global.Filters;
using SharedKernel.Global.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using static SharedKernel.Global.DALTATOFramework.DALTATOFramework;
using DAL.Recruitment;

/// <summary>
/// API Controller for RecruitJob resource.
/// </summary>
namespace API.AdditionalHR.Controllers.Recruitment
{
    /// <summary>
    /// Thin HTTP layer over IRecruitJobService. Every action runs the service call inside try/catch
    /// and returns whatever DALTATOException.GetException builds from the exception, so service
    /// errors come back as a result instead of leaving the action unhandled.
    /// </summary>
    public class RecruitJobController : DALTATOControllerBaseController
    {
        #region Constructor(s)

        /// <summary>
        /// Registered as scoped in Program, so each request gets its own instance. The LogData
        /// assigned by the write actions is therefore not seen by other requests.
        /// </summary>
        private readonly IRecruitJobService _appService;

        /// <summary>
        /// API/Controller Constructor
        /// </summary>
        /// <param name="appService">Application service</param>
        public RecruitJobController(IRecruitJobService appService, IConfiguration configuration, DALTATO.Integration.IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #endregion Constructor(s)

        #region CRUD Actions

        /// <summary>
        /// Get all data
        /// </summary>
        /// <returns>List of <see cref="RecruitJobDto"/></returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_List)]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJob()
        {
            try
            {
                // The service call is synchronous. The action is async only because the catch
                // block awaits GetException.
                var list = _appService.GetAll();
                return GetOk(list);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get exist <see cref="RecruitJobDto"/> by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns><see cref="RecruitJobDto"/></returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Details)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var RecruitJob = _appService.GetById(id);
                return GetOk(RecruitJob);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Update exist <see cref="RecruitJobDto"/> by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="value"><see cref="RecruitJobDto"/></param>
        /// <returns></returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Details, (int)RecruitmentMenuCodeEnum.RecruitJob_Edit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, RecruitJobDto value)
        {
            // Stamped from the base controller's current user and time, which replaces any audit
            // values sent by the client. OnModify marks this as an edit; Post uses OnCreate for
            // the same Save call.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.OnModify);
            try
            {
                // LogData must be assigned before Save so the service has the caller's IP, user
                // and menu for its logging. Every write action here does this, and the read-only
                // actions never do.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The id comes from the route, not from the body, and is passed separately to
                // Save.
                _appService.Save(value, id);
                // The response is the request DTO as it stands after Save, not a reloaded record.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Create new <see cref="RecruitJobDto"/>
        /// </summary>
        /// <param name="value"><see cref="RecruitJobDto"/></param>
        /// <returns>RecruitJobDto</returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Create, (int)RecruitmentMenuCodeEnum.RecruitJob_Edit)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] RecruitJobDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.OnCreate);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The only difference from Put's call to Save is this fixed 0 in place of a route
                // id.
                _appService.Save(value, 0);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete <see cref="RecruitJobDto"/>
        /// </summary>
        /// <param name="id">Code</param>
        /// <returns></returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Delete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK value itself, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Search in the system
        /// </summary>
        /// <param name="search">search body</param>
        /// <returns></returns>
        [Route("GetRecruitJobSearch")]
        [HttpPost]
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_List)]
        public async Task<IActionResult> GetRecruitJobSearch(RecruitJobSearch search)
        {
            try
            {
                var result = _appService.GetRecruitJobDetial(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get the recruit job stages for personal interviews stages by recruit job code
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code - if null return all recruit job stages</param>
        /// <returns>Recruit jobs stages</returns>
        [Route("GetPersonalInterviewStagesRecJob")]
        [HttpGet]
        public async Task<IActionResult> GetPersonalInterviewStagesRecJob(int? recruitJobCode)
        {
            try
            {
                // A missing query value arrives as null and is passed through unchanged.
                var result = _appService.GetPersonalInterviewStagesRecJob(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get apply jobs list by recruit job
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code</param>
        /// <returns>List apply jobs</returns>
        [Route("GetApplyForJobListByRecruitJobCode")]
        [HttpGet]
        public async Task<IActionResult> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetApplyForJobListByRecruitJobCode(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Publish the job online.
        /// </summary>
        /// <param name="recruitJobCode">The recruitment job code.</param>
        /// <returns>Returns the online job code.</returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Details, (int)RecruitmentMenuCodeEnum.RecruitJob_Edit)]
        [Route("PublishOnline")]
        [HttpGet]
        public async Task<IActionResult> PublishOnline(int recruitJobCode)
        {
            try
            {
                // Publishing writes data, so log context is set just as for Put and Post.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The int returned by the service is the response body.
                int result = _appService.PublishOnline(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get recruit job position name by recruit job code.
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code.</param>
        /// <returns>Returns recruit job position name.</returns>
        [Route("GetRecruitJobPositionName")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobPositionName(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetRecruitJobPositionName(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get recruit job online columns.
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code.</param>
        /// <returns>Recruit job columns.</returns>
        [Route("GetRecruitJobOnlineColumns")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobOnlineColumns(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetRecruitJobOnlineColumns(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Save fields display online by candidate eacruitment job apply.
        /// </summary>
        /// <returns>Returns the recruit job online column saved.</returns>
        
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Details_JobApplyColumns)]
        [Route("SaveFieldsDisplayOnline")]
        [HttpPost]
        public async Task<IActionResult> SaveFieldsDisplayOnline(List<RecruitJobOnlineColumnDto> lstRecruitJobOnlineColumn)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The response body is the submitted list, not the value returned by the service.
                var result = _appService.SaveFieldsDisplayOnline(lstRecruitJobOnlineColumn);
                return GetOk(lstRecruitJobOnlineColumn);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get online jobs.
        /// </summary>
        /// <returns>Returns all online jobs.</returns>
        [Route("GetOnlineJobs")]
        [HttpGet]
        public async Task<IActionResult> GetOnlineJobs()
        {
            try
            {
                var result = _appService.GetOnlineJobs();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get foreigner users.
        /// </summary>
        /// <returns>List of foreigner users.</returns>
        [Route("GetForeignerUser")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerUser()
        {
            try
            {
                var result = _appService.GetForeignerUser();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get foreigner user by id.
        /// </summary>
        /// <param name="foreignerUserId">Foreigner user code.</param>
        /// <returns>Foreigner user.</returns>
        [Route("GetForeignerUserByCode/{foreignerUserId}")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerUserByCode(int foreignerUserId)
        {
            try
            {
                var result = _appService.GetForeignerUserByCode(foreignerUserId);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get foreigner user by recruitment job code.
        /// </summary>
        /// <param name="recruitJobCode">Recruitment job code.</param>
        /// <returns>List of foreigner users.</returns>
        [Route("GetForeignerUserByRecruitJobCode")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetForeignerUserByRecruitJobCode(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get recruit job candicates stages.
        /// </summary>
        /// <param name="recruitJobCode">Recruitment job code.</param>
        /// <param name="foreignerUserCode">Foreigner user code.</param>
        /// <returns>Returns a list of foreigner job stages.</returns>
        [Route("GetForeignerJobStage")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode)
        {
            try
            {
                var result = _appService.GetForeignerJobStage(recruitJobCode, foreignerUserCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get foreigner user and candidate details by id.
        /// </summary>
        /// <param name="foreignerUserId">Foreigner user code.</param>
        /// <returns>Foreigner user and candidate details.</returns>
        [Route("GetForeignerUserAndCandidateDetailsByCode/{foreignerUserId}")]
        [HttpGet]
        public async Task<IActionResult> GetForeignerUserAndCandidateDetailsByCode(int foreignerUserId)
        {
            try
            {
                // The route and action say "Code", but the service method takes the same value as
                // an id.
                var result = _appService.GetForeignerUserAndDetailsById(foreignerUserId);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Checks if the recruitment job has a submitted applicant.
        /// </summary>
        /// <param name="recruitJobCode">The recruitment job code.</param>
        /// <returns>Returns a true or false, if a the recruitment job has a submitted applicant.</returns>
        [Route("IsRecJobSubmitedInApplyForJob")]
        [HttpGet]
        public async Task<IActionResult> IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            try
            {
                var result = _appService.IsRecJobSubmitedInApplyForJob(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        ///<summary>
        ///Get Apply For Job By apply for job code
        ///<para/>RouteName: GetApplyForJobById
        ///</summary>
        /// <param name="applyJobCode">Apply for job code.</param>
        /// <returns>Returns the ApplyForJobDto.</returns>
        [Route("GetApplyForJobById")]
        [HttpGet]
        public async Task<IActionResult> GetApplyForJobById(int applyJobCode)
        {
            try
            {
                var result = _appService.GetApplyForJobById(applyJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// This service gets a list of enabled position codes by recruitment job code.
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code.</param>
        /// <returns>Returns a list of enabled position codes by recruitment job code.</returns>
        [Route("GetRecruitJobPositionCodeList")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            try
            {
                var result = _appService.GetRecruitJobPositionCodeList(recruitJobCode);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get Recruit Job Country
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code</param>
        /// <returns>String</returns>
        [Route("GetRecruitJobCountry/{recruitJobCode}")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobCountry(int recruitJobCode)
        {
            try
            {
                var recruitJobCountry = _appService.GetRecruitJobCountry(recruitJobCode);
                return GetOk(recruitJobCountry);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get Recruit Job Educations
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code</param>
        /// <returns>String</returns>
        [Route("GetRecruitJobEducations/{recruitJobCode}")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobEducations(int recruitJobCode)
        {
            try
            {
                var recruitJobEducations = _appService.GetRecruitJobEducations(recruitJobCode);
                return GetOk(recruitJobEducations);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get Recruit Job Nationaliaties
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code</param>
        /// <returns>String</returns>
        [Route("GetRecruitJobNationalities/{recruitJobCode}")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobNationalities(int recruitJobCode)
        {
            try
            {
                var recruitJobNationalties = _appService.GetRecruitJobNationalities(recruitJobCode);
                return GetOk(recruitJobNationalties);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get recruit job based on parameter
        /// </summary>
        /// <param name="id">Recruit job code</param>
        /// <returns>RecruitJobDetailsDto</returns>
        [Route("GetJobDetails/{id}")]
        [HttpGet]
        public async Task<IActionResult> GetJobDetails(int id)
        {
            try
            {
                var jobDetails = _appService.GetJobDetails(id);
                return GetOk(jobDetails);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get Recruit Job Document Types By recruit job code
        /// </summary>
        /// <param name="recruitJobCode">Recruit job code</param>
        /// <returns>List of JobDocumentsTypesDto</returns>
        [Route("GetRecruitJobDocumentTypes/{recruitJobCode}")]
        [HttpGet]
        public async Task<IActionResult> GetRecruitJobDocumentTypes(int recruitJobCode)
        {
            try
            {
                var recruitJobDocumentTypes = _appService.GetRecruitJobDocumentTypes(recruitJobCode);
                return GetOk(recruitJobDocumentTypes);

            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        /// <summary>
        /// Save the document types of a recruit job
        /// </summary>
        /// <param name="dto"><see cref="SaveJobDocumentType"/></param>
        /// <returns></returns>
        [DALTATOPermissionAction((int)RecruitmentMenuCodeEnum.RecruitJob_Details, (int)RecruitmentMenuCodeEnum.RecruitJob_Edit)]
        [HttpPost("SaveJobDocumentTypes")]
        public async Task<IActionResult> SaveJobDocumentTypes(SaveJobDocumentType dto)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Only these two fields of the body reach the service. SaveJobDocumentType is just
                // the transport for them.
                _appService.SaveJobDocumentTypes(dto.recruitJobCode, dto.selectedIds);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    
        #endregion CRUD Actions
    }
}
