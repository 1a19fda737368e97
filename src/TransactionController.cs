/*
 * Serves authorized admin read endpoints for cards and their transaction details through the
 * transaction repository. ViewAllCardsAdmin rewrites each card's small and big logo names into
 * URLs built from MyHttpContext.AppBaseUrl and the Images:PharmacyImageFolder setting.
 * ViewTransactionDetailAdmin returns the repository list as is. Both actions log any exception and
 * rethrow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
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
    public class TransactionController : BaseController
    {
        #region Variable Declaration
        private readonly ITransactionRepository _transactionRepository;
        private readonly IConfiguration _configuration;
        private IHostingEnvironment _hostingEnvironment;
        #endregion

        #region Constructor
        /// <summary>
        /// Included all imported dependencies through dependency injection
        /// </summary>
        /// <param name="transactionRepository"></param>
        /// <param name="configuration"></param>
        /// <param name="hostingEnvironment"></param>
        public TransactionController(ITransactionRepository transactionRepository, IConfiguration configuration, IHostingEnvironment hostingEnvironment)
        {
            _transactionRepository = transactionRepository;
            _configuration = configuration;
            _hostingEnvironment = hostingEnvironment;
        }
        #endregion

        /// <summary>
        /// To ViewAllCardsAdmin
        /// </summary>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns all Cards</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("ViewAllCardsAdmin")]
        public async Task<List<ViewAllCardsAdminResponse>> ViewAllCardsAdmin()
        {
            // Left null only when the repository call throws, and in that case the exception is
            // rethrown, so null is never returned from here.
            List<ViewAllCardsAdminResponse> response = null;

            try
            {
                response = _transactionRepository.ViewAllCardsAdmin();

                // Replaces each logo name in place with its URL: base "host", folder "img/ph" and
                // Logo_Small "c.png" give "host/img/ph/c.png". The same field therefore holds a
                // file name before this loop and a URL after it.
                foreach (var val in response)
                {
                    val.Logo_Small = MyHttpContext.AppBaseUrl + "/" + _configuration.GetValue<string>("Images:PharmacyImageFolder") + "/" + val.Logo_Small;
                    val.Logo_Big = MyHttpContext.AppBaseUrl + "/" + _configuration.GetValue<string>("Images:PharmacyImageFolder") + "/" + val.Logo_Big;

                }


            }

            catch (Exception ex)
            {
                SerilogLogging.LogException("TransactionController", "ViewAllCardsAdmin", ex);
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// To ViewTransactionDetailAdmin
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="subProductId"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns ViewTransactionDetailAdmin</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("ViewTransactionDetailAdmin")]
        public async Task<List<ViewTransactionDetailAdminResponse>> ViewTransactionDetailAdmin(Guid productId, Guid subProductId)
        {
            List<ViewTransactionDetailAdminResponse> response = null;

            try
            {
                // Both IDs are passed straight through, and the repository's list is returned
                // unchanged.
                response = _transactionRepository.ViewTransactionDetailAdmin(productId, subProductId);

            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("TransactionController", "ViewAllCardsAdmin", ex);
                throw ex;
            }

            return response;
        }

    }

}
