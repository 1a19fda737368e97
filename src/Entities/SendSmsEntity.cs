namespace Jalrono.Entities
{
    public class SendSmsEntity
    {
        public string AccountSid { get; set; }
        public string AuthToken { get; set; }
        public string Message { get; set; }
        public string From { get; set; }
        public string ToNumber { get; set; }
    }
}
