using System;

namespace Jalrono.Entities
{
    public class AllUsersResponse
    {
        public Guid UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailID { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class EnableDisableUsersRequest
    {
        public Guid UserID { get; set; }
        public bool IsActive { get; set; }
    }
}
