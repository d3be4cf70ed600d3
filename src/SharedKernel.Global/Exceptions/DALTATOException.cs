/*
 * Turns a caught exception into an already completed action result: a CustomException gives 400
 * with its message, and any other exception gives 500 with its message.
 */
using DALTATO.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace SharedKernel.Global.Exceptions
{
    public static class DALTATOException
    {
        public static Task<IActionResult> GetException(Exception ex)
        {
            IActionResult result = ex is CustomException
                ? new BadRequestObjectResult(ex.Message)
                : new ObjectResult(ex.Message) { StatusCode = StatusCodes.Status500InternalServerError };
            return Task.FromResult(result);
        }
    }
}
