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
            

            var _sendSmsEntity = new SendSmsEntity();
            try
            {
                _sendSmsEntity.AccountSid = _configuration.GetValue<string>("Twilio:account_sid");
                _sendSmsEntity.AuthToken = _configuration.GetValue<string>("Twilio:authToken");
                _sendSmsEntity.Message = sendSmsEntity.Message;
                _sendSmsEntity.From = _configuration.GetValue<string>("Twilio:fromNumber");
                _sendSmsEntity.ToNumber = sendSmsEntity.ToNumber;

                result = TwilioSms.SendSms(_sendSmsEntity);

            }
            catch (ApiException exception)
            {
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
