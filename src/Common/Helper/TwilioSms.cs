/*
 * Sends an SMS through Twilio and returns the created message's SID. All calls share one lazily
 * created HttpClient, and when BaseUrl is set that client routes every request to BaseUrl's
 * scheme, host and port instead of Twilio's.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Jalrono.Entities;
using Twilio.Clients;
using Twilio.Http;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;

namespace Jalrono.Common.Helper
{
    public static class TwilioSms
    {
        /// <summary>
        /// Built on the first SendSms call and reused by every later call. BaseUrl therefore has to
        /// be set before that first call to decide whether the redirecting handler is used.
        /// </summary>
        private static System.Net.Http.HttpClient _httpClient;

        public static string BaseUrl { get; set; }

        public static StatusEntity SendSms(SendSmsEntity sendSmsEntity)
        {
            _httpClient ??= string.IsNullOrEmpty(BaseUrl) ? new System.Net.Http.HttpClient() : new System.Net.Http.HttpClient(new BaseUrlHandler());
            // A new Twilio client is built on each call from the per-request credentials, but it
            // wraps the shared HttpClient.
            var client = new TwilioRestClient(sendSmsEntity.AccountSid, sendSmsEntity.AuthToken, httpClient: new SystemNetHttpClient(_httpClient));
            var message = MessageResource.Create(to: new PhoneNumber(sendSmsEntity.ToNumber), from: new PhoneNumber(sendSmsEntity.From), body: sendSmsEntity.Message, client: client);
            // A failed send throws from MessageResource.Create, so this line only runs on success.
            return new StatusEntity(true, message.Sid);
        }

        private class BaseUrlHandler : DelegatingHandler
        {
            public BaseUrlHandler() : base(new HttpClientHandler())
            {
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Keeps the request's path and query and takes the scheme, host and port from
                // BaseUrl. Because PathAndQuery starts with "/", any path inside BaseUrl is
                // replaced. BaseUrl is read on each send, so later changes apply here.
                request.RequestUri = new Uri(new Uri(BaseUrl), request.RequestUri.PathAndQuery);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
