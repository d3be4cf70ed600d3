// Stand-in for DALTATO.ApiCoreBase (the maker's controller base with its sign-in and permission service):
// the acting user comes from the "UserCode" request header, the menu code from the action's permission attribute
// (put into HttpContext.Items["MenuCode"]); every request is let through.
using DALTATO.Integration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace DALTATO.ApiCoreBase
{
    [ApiController]
    [Route("api/[controller]")]
    public abstract class DALTATOControllerBaseController : ControllerBase
    {
        private readonly IConfiguration _configuration;

        protected DALTATOControllerBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        {
            _configuration = configuration;
        }

        protected int ActionBy => int.TryParse(Request.Headers["UserCode"], out int userCode) ? userCode : 0;
        protected DateTime ActionDate => DateTime.Now;
        protected int MenuCode => HttpContext.Items["MenuCode"] is int menuCode ? menuCode : 0;
        protected string IPAddress => HttpContext.Connection.RemoteIpAddress?.ToString();
        protected string WinUserName => Environment.UserName;
        protected bool IsAuditingDataEnabled => _configuration.GetValue<bool>("IsAuditingDataEnabled");

        protected IActionResult GetOk(object value) => Ok(value);
    }
}
