/*
 * Contract for listing users who have no company, and for toggling a user's active flag.
 */
using System.Collections.Generic;
using Jalrono.Entities;

namespace Jalrono.Data.Interfaces
{
    public interface IUserRepository
    {
        List<AllUsersResponse> GetAllUsersList(string alphabet);
        StatusEntity EnableDisableUsers(EnableDisableUsersRequest request);
    }
}
