/*
 * Lists users who have no company and toggles any user's active flag in PostgreSQL using Dapper,
 * opening a pooled connection for each call.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using Npgsql;

namespace Jalrono.Data
{
    public class UserRepository : IUserRepository
    {
        private readonly NpgsqlDataSource _dataSource;

        public UserRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public List<AllUsersResponse> GetAllUsersList(string alphabet)
        {
            using var connection = _dataSource.OpenConnection();
            // CompanyID IS NULL keeps only users without a company, the opposite set to
            // OrganisationRepository's employee list. A null alphabet becomes "" and matches every
            // non-null first name.
            return connection.Query<AllUsersResponse>(
                @"SELECT UserID, FirstName, LastName, EmailID, PhoneNumber, IsActive, CreatedDate FROM Users
                  WHERE CompanyID IS NULL AND starts_with(lower(FirstName), lower(@alphabet)) ORDER BY FirstName, LastName",
                new { alphabet = alphabet ?? "" }).ToList();
        }

        public StatusEntity EnableDisableUsers(EnableDisableUsersRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // Applies to any user, with or without a company. An unknown UserID gives success
            // false with "User not found".
            int rows = connection.Execute("UPDATE Users SET IsActive = @IsActive WHERE UserID = @UserID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "User status updated" : "User not found");
        }
    }
}
