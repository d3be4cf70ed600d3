/*
 * Before the action runs, stores the first of its menu codes in HttpContext.Items under
 * "MenuCode", or 0 when none are given; any further codes are never stored.
 */
using Microsoft.AspNetCore.Mvc.Filters;

namespace SharedKernel.Global.Filters
{
    public class DALTATOPermissionActionAttribute : ActionFilterAttribute
    {
        public int[] MenuCodes { get; }

        public DALTATOPermissionActionAttribute(params int[] menuCodes)
        {
            MenuCodes = menuCodes;
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            context.HttpContext.Items["MenuCode"] = MenuCodes.FirstOrDefault();
        }
    }
}
