/*
 * Checks the SendSms endpoint for a freshly signed-in client: a request with a number succeeds,
 * and the recorded sms.jsonl entry carries that recipient and text; a request without a number
 * fails.
 */
using Jalrono.Entities;
using Xunit;

namespace Jalrono.DashboardAPI.Tests
{
    [Collection("Api")]
    public class TwilioTests
    {
        private readonly ApiFixture _api;

        public TwilioTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task SendSmsLeavesTheMessageAtTwilioAndFailsWithoutANumber()
        {
            var client = await _api.SignedInClient(Guid.NewGuid());
            string text = "Code " + Guid.NewGuid();
            var sent = await ApiFixture.Post<StatusEntity>(client, "/api/Twilio/SendSms", new SendSmsEntity { ToNumber = "+15557654321", Message = text });
            Assert.True(sent.Success);
            // The returned Message is used as the sid, and Single throws unless exactly one
            // recorded message has it.
            var kept = ApiFixture.Kept("sms.jsonl").Single(m => m.GetProperty("sid").GetString() == sent.Message);
            Assert.Equal(("+15557654321", text), (kept.GetProperty("to").GetString(), kept.GetProperty("body").GetString()));
            // ToNumber is left unset here, so only the missing number separates this call from the
            // successful one.
            Assert.False((await ApiFixture.Post<StatusEntity>(client, "/api/Twilio/SendSms", new SendSmsEntity { Message = text })).Success);
        }
    }
}
