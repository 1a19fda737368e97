using System.Collections.Generic;

namespace Jalrono.Entities
{
    public class StatusEntity
    {
        public StatusEntity()
        {
        }

        public StatusEntity(bool success, string message = "")
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public class StatusEntity<T> : StatusEntity
    {
        public StatusEntity(bool success, string message, List<T> data) : base(success, message)
        {
            Data = data;
        }

        public List<T> Data { get; set; }
    }
}
