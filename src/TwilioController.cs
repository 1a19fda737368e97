/*
 * Sends an SMS through a Twilio helper on behalf of an authenticated dashboard caller. The request
 * supplies only the message text and the destination number, while account credentials and the
 * sender number come from configuration. Any failure is logged and turned into a false status
 * rather than an error response.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Jalrono.Common.Logging;
using Jalrono.Entities;
using Twilio.Exceptions;
using Jalrono.Common.Helper;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;

namespace Jalrono.DashboardAPI.Controllers
{
    #region Claims

    [Authorize]
    #endregion
    public class TwilioController : BaseController
    {
        private readonly IConfiguration _configuration;

        public TwilioController(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        [HttpPost("SendSms")]
        public StatusEntity SendSms(SendSmsEntity sendSmsEntity)
        {
            var result = new StatusEntity(false);
            

            // A fresh entity is built so that credentials and a From number set by the client are
            // never used.
            var smsEntity = new SendSmsEntity();
            try
            {
                smsEntity.AccountSid = _configuration.GetValue<string>("Twilio:account_sid");
                smsEntity.AuthToken = _configuration.GetValue<string>("Twilio:authToken");
                smsEntity.Message = sendSmsEntity.Message;
                smsEntity.From = _configuration.GetValue<string>("Twilio:fromNumber");
                smsEntity.ToNumber = sendSmsEntity.ToNumber;

                result = TwilioSms.SendSms(smsEntity);

            }
            catch (ApiException exception)
            {
                // ApiException derives from TwilioException, so it must be caught first. All three
                // handlers log the same way and leave the result false.
                SerilogLogging.LogException("DashBoardApi_TwilioController","SendSms", exception);
            }
            catch (TwilioException exception)
            {
                SerilogLogging.LogException("DashBoardApi_TwilioController","SendSms", exception);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoardApi_TwilioController","SendSms", ex);
            }
            return result;
        }

    }
}
