/*
 * Base for API controllers routed under api/ plus the controller name. UserId reads the caller's
 * "UserId" claim and yields Guid.Empty when that claim is missing or is not a valid GUID.
 */
using System;
using Microsoft.AspNetCore.Mvc;

namespace Jalrono.DashboardAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public abstract class BaseController : ControllerBase
    {
        protected Guid UserId
        {
            get
            {
                Guid.TryParse(User.FindFirst("UserId")?.Value, out Guid userId);
                return userId;
            }
        }
    }
}
