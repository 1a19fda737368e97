/*
 * Serves authorized dashboard endpoints that list users and switch users on or off. Each action
 * forwards its input to the user repository unchanged and returns the result. Any exception is
 * logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalrono.Common.Logging;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;

namespace Jalrono.DashboardAPI.Controllers
{
    /// <summary>
    /// Every action requires an authenticated caller.
    /// </summary>
    [Authorize]
    public class UserController : BaseController
    {
        #region Variable Declaration
        private readonly IUserRepository _userRepository;
        private readonly IConfiguration _configuration;
        private IHostingEnvironment _hostingEnvironment;
        #endregion

        #region Constructor
        /// <summary>
        /// Included all imported dependencies through dependency injection
        /// </summary>
        /// <param name="userRepository"></param>
        /// <param name="configuration"></param>
        /// <param name="hostingEnvironment"></param>
        public UserController(IUserRepository userRepository, IConfiguration configuration, IHostingEnvironment hostingEnvironment)
        {
            _userRepository = userRepository;
            _configuration = configuration;
            _hostingEnvironment = hostingEnvironment;
        }
        #endregion

        /// <summary>
        /// To GetAllUsers
        /// </summary>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns all users with their piis</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("GetAllUsersList")]
        public async Task<List<AllUsersResponse>> GetAllUsersList(string alphabet)
        {
            List<AllUsersResponse> response;
            try
            {
                // The alphabet query value is passed through as given, null when omitted; the
                // repository decides how it narrows the list.
                response = _userRepository.GetAllUsersList(alphabet);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ConsumersController", "GetAllConsumersList", ex);
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// To EnableDisableConsumer
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("EnableDisableUsers")]
        public StatusEntity EnableDisableUsers(EnableDisableUsersRequest request)
        {
            // The failure default is replaced by the repository result when the call returns
            // normally. Unlike the product toggles, no item kind or user id is set on the request
            // first.
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                status = _userRepository.EnableDisableUsers(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_UserController", "EnableDisableUsers", ex);
                throw ex;
            }

            return status;
        }
    }
}
