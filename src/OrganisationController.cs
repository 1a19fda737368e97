/*
 * Exposes organisation endpoints that each forward one call to the injected organisation
 * repository and hand its result straight back. Every action except sign-up logs any exception
 * through SerilogLogging and rethrows it. Sign-up instead logs the exception and returns whatever
 * response it holds. The class requires authentication, but sign-up and the two lookup lists opt
 * out with AllowAnonymous so a new company can register without logging in. Only sign-up uses
 * configuration: it reads SendMail settings to send a verification email once the repository
 * reports success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalrono.Common.Helper;
using Jalrono.Common.Logging;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Jalrono.DashboardAPI.Controllers
{
    /// <summary>
    /// Applies to every action; the three actions marked AllowAnonymous are the only ones reachable
    /// without a signed-in user.
    /// </summary>
    [Authorize]
    public class OrganisationController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private IOrganisationRepository _organisationRepository;
        private readonly IConfiguration _configuration;

        public OrganisationController(IOrganisationRepository organisationRepository, IConfiguration configuration)
        {
            _organisationRepository = organisationRepository;
            _configuration = configuration;
        }

        /// <summary>
        /// To get the all company list
        /// </summary>
        /// <param name="alphabet"></param>
        /// <returns></returns>
        [HttpGet("GetAllCompanyList")]
        public async Task<List<ViewAllCompany>> GetAllCompanyList(string alphabet)
        {
            // The empty list is only a placeholder; on failure the exception is rethrown, so
            // callers never receive it.
            List<ViewAllCompany> response = new List<ViewAllCompany>();
            try
            {
                response = _organisationRepository.GetAllCompanyList(alphabet);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Organisation", "[Organisation].[AllCompanyList]", ex);
                throw ex;
            }
            return response;
        }

        /// <summary>
        /// To get the single company
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        [HttpGet("GetCompanyByCompanyID")]
        public async Task<CompanyDetails> GetCompanyByCompanyID(Guid CompanyID)
        {
            CompanyDetails response = new CompanyDetails();
            try
            {
                response = _organisationRepository.GetCompanyByCompanyID(CompanyID);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Organisation", "GetCompanyByCompanyID", ex);
                throw ex;
            }
            return response;
        }

        /// <summary>
        /// To get the list of employees
        /// </summary>
        /// <param name="alphabet"></param>
        /// <returns></returns>
        [HttpGet("GetAllEmployeesList")]
        public async Task<List<AllEmployeesResponse>> GetAllEmployeesList(string alphabet)
        {
            try
            {
                // The alphabet filter is passed through unchanged, so handling of null or empty
                // values is left to the repository.
                return _organisationRepository.GetAllEmployeesList(alphabet);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ConsumersController", "GetAllEmployeesList", ex);
                throw ex;
            }
        }

        /// <summary>
        /// To add new company with Primary user
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [HttpPost("AddCompanywithPrimaryUser")]
        [AllowAnonymous]
        public async Task<SignUpResponse> AddCompanywithPrimaryUser([FromBody] SignUpRequest value)
        {
            // Returned even when an exception occurs, so callers must check Success; if
            // CorporateSignUp itself throws, this default-constructed response is what comes back.
            SignUpResponse objRes = new SignUpResponse();
            try
            {
                SendVerificationMailReq objSendMail = new SendVerificationMailReq();
                // The password on the request object is replaced by the output of
                // Base64EncodingMethod before CorporateSignUp receives it, so the repository never
                // sees the plain text.
                value.Password = EncryptDecrypt.Base64EncodingMethod(value.Password);
                objRes = _organisationRepository.CorporateSignUp(value);
                // Mail is sent only after a successful sign-up; the UserID, EmailID and
                // EmailTempKey it needs all come from the repository response.
                if (objRes.Success)
                {
                    objSendMail.ApiKey = _configuration.GetValue<string>("SendMail:SendGridKey");
                    objSendMail.UserID = objRes.UserID;
                    objSendMail.ToEmailID = objRes.EmailID;
                    objSendMail.FromMail = _configuration.GetValue<string>("SendMail:NoReplyMailID");
                    objSendMail.Subject = "Please verify your email address";
                    // Resolved against the process current directory, so the template is found
                    // only when the app runs from a folder where that configured relative path
                    // exists.
                    objSendMail.MailTempPath = Path.Combine(Environment.CurrentDirectory, _configuration.GetValue<string>("SendMail:CorporateMailTempPath"));
                    // Plain concatenation with no separator added: a configured prefix P and key K
                    // yield PK, so the prefix must already end where the key belongs.
                    objSendMail.VerifyMailLink = _configuration.GetValue<string>("SendMail:VerifyMailLinkSignUp") + objRes.EmailTempKey;
                    SendEmail.SendMailBySendGrid(objSendMail);
                }
            }
            catch (Exception ex)
            {
                // Covers failures in both sign-up and mail sending; if mailing fails after a
                // successful sign-up, the successful response is still returned because objRes was
                // already assigned.
                SerilogLogging.LogException("Organisation", "CorporateSignUp", ex);
            }
            return objRes;
        }

        /// <summary>
        /// To Get All Industry List
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetIndustryList")]
        [AllowAnonymous]
        public async Task<List<IndustryResponse>> GetIndustryList()
        {
            try
            {
                return _organisationRepository.GetIndustryList();
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("OrganisationController", "GetIndustryList", ex);
                throw ex;
            }
        }

        /// <summary>
        /// To Get No Of Company Employee DropDown List
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetNoOfCompanyEmployeeDropDown")]
        [AllowAnonymous]
        public async Task<List<NoOfCompanyEmployeeDropDownResponse>> GetNoOfCompanyEmployeeDropDown()
        {
            try
            {
                return _organisationRepository.GetNoOfCompanyEmployeeDropDown();
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("OrganisationController", "GetNoOfCompanyEmployeeDropDown", ex);
                throw ex;
            }
        }

        /// <summary>
        /// To Update company Status Active or Inactive
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost("EnableDisableCompany")]
        public StatusEntity EnableDisableCompany(EnableDisableCompanyRequest request)
        {
            // Placeholder built with false and an empty string; it is replaced by the repository
            // result, or never returned if the exception is rethrown.
            StatusEntity objReq = new StatusEntity(false, "");
            try
            {
                objReq = _organisationRepository.EnableDisableCompany(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_OrganisationController", "EnableDisableCompany", ex);
                throw ex;
            }
            return objReq;
        }

        /// <summary>
        /// To Update Edit Organisation
        /// </summary>
        /// <param name="editOrganisationEntity"></param>
        /// <returns></returns>
        [HttpPost("UpdateCompanyDetails")]
        public async Task<StatusEntity> UpdateCompanyDetails(EditOrganisationEntity editOrganisationEntity)
        {
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                // ModifiedBy is overwritten with the UserId supplied by the base controller, so
                // any value the client sent in the body is ignored.
                editOrganisationEntity.ModifiedBy = UserId;
                status = _organisationRepository.UpdateCompanyDetails(editOrganisationEntity);
            }
            catch (Exception ex)
            {
                // Unlike the other actions, nothing is logged here before the exception
                // propagates.
                throw ex;
            }
            return status;
        }
    }
}
