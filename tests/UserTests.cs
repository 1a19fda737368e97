using System.Net.Http.Json;
using Dapper;
using Jalrono.Entities;
using Xunit;

namespace Jalrono.DashboardAPI.Tests
{
    [Collection("Api")]
    public class UserTests
    {
        private readonly ApiFixture _api;

        public UserTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task UsersAreTheConsumersAndCanBeDisabled()
        {
            var employee = await _api.SignUp("Consumers " + Guid.NewGuid(), "Carl");
            Guid consumerId;
            using (var db = _api.Database())
            {
                consumerId = await db.ExecuteScalarAsync<Guid>("INSERT INTO Users (FirstName, EmailID) VALUES ('Cora', @email) RETURNING UserID", new { email = $"{Guid.NewGuid():N}@example.test" });
            }
            var client = await _api.SignedInClient(Guid.NewGuid());

            var users = await client.GetFromJsonAsync<List<AllUsersResponse>>("/api/User/GetAllUsersList?alphabet=c");
            Assert.Contains(users, u => u.UserID == consumerId && u.IsActive);
            Assert.DoesNotContain(users, u => u.UserID == employee.UserID);

            var status = await client.PostAsJsonAsync("/api/User/EnableDisableUsers", new EnableDisableUsersRequest { UserID = consumerId, IsActive = false });
            Assert.True((await status.Content.ReadFromJsonAsync<StatusEntity>()).Success);
            users = await client.GetFromJsonAsync<List<AllUsersResponse>>("/api/User/GetAllUsersList");
            Assert.Contains(users, u => u.UserID == consumerId && !u.IsActive);
        }
    }
}
