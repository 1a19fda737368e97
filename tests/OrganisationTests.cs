using System.Net;
using System.Net.Http.Json;
using Dapper;
using Jalrono.Entities;
using Xunit;

namespace Jalrono.DashboardAPI.Tests
{
    [Collection("Api")]
    public class OrganisationTests
    {
        private readonly ApiFixture _api;

        public OrganisationTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task DropDownListsAnswerTheSeededRowsWithoutAToken()
        {
            var client = _api.CreateClient();
            Assert.Contains(await client.GetFromJsonAsync<List<IndustryResponse>>("/api/Organisation/GetIndustryList"), i => i.IndustryID == 1 && i.IndustryName == "Information Technology");
            Assert.Contains(await client.GetFromJsonAsync<List<NoOfCompanyEmployeeDropDownResponse>>("/api/Organisation/GetNoOfCompanyEmployeeDropDown"), s => s.NoOfEmployee == "1-10");
        }

        [Fact]
        public async Task JobsNeedATokenAndCompanyListFiltersByFirstLetter()
        {
            foreach (var job in new[] { "Organisation/GetAllCompanyList", "Organisation/UpdateCompanyDetails", "Order/GetOrderList", "Order/GetInvoiceList", "Product/AddSubProducts", "Product/EditSubProduct", "Twilio/SendSms" })
            {
                var request = new HttpRequestMessage(job.Contains("/Get") ? HttpMethod.Get : HttpMethod.Post, "/api/" + job);
                Assert.Equal(HttpStatusCode.Unauthorized, (await _api.CreateClient().SendAsync(request)).StatusCode);
            }
            var q = await _api.SignUp("Qcompany " + Guid.NewGuid(), "Quinn");
            var z = await _api.SignUp("Zcompany " + Guid.NewGuid(), "Zoe");
            var client = await _api.SignedInClient(Guid.NewGuid());
            var all = (await client.GetFromJsonAsync<List<ViewAllCompany>>("/api/Organisation/GetAllCompanyList")).Select(c => c.CompanyID);
            var filtered = (await client.GetFromJsonAsync<List<ViewAllCompany>>("/api/Organisation/GetAllCompanyList?alphabet=q")).Select(c => c.CompanyID);
            Assert.Subset(all.ToHashSet(), new HashSet<Guid> { q.CompanyID, z.CompanyID });
            Assert.Contains(q.CompanyID, filtered);
            Assert.DoesNotContain(z.CompanyID, filtered);
        }

        [Fact]
        public async Task SignUpStoresTheCompanyWithItsPrimaryUserOnceForAnEmail()
        {
            string email = $"{Guid.NewGuid():N}@example.test";
            var first = await _api.SignUp("Signup " + Guid.NewGuid(), "Sam", email);
            var second = await _api.SignUp("Signup again", "Sam", email.ToUpper());
            Assert.True(first.Success);
            Assert.False(second.Success);
            Assert.NotEmpty(second.Message);
            var mail = ApiFixture.Kept("mail.jsonl").Single(m => m.GetProperty("personalizations")[0].GetProperty("to")[0].GetProperty("email").GetString() == email);
            Assert.Contains("http://127.0.0.1:5000/verify?key=" + first.EmailTempKey, mail.GetProperty("content")[0].GetProperty("value").GetString());
            using var db = _api.Database();
            var user = await db.QuerySingleAsync("SELECT CompanyID, Password, EmailTempKey FROM Users WHERE UserID = @UserID", first);
            Assert.Equal((first.CompanyID, "c2VjcmV0", first.EmailTempKey), ((Guid)user.companyid, (string)user.password, (Guid)user.emailtempkey));
        }

        [Fact]
        public async Task EnableDisableAndUpdateChangeTheCompany()
        {
            var company = await _api.SignUp("Edit " + Guid.NewGuid(), "Eve");
            var userId = Guid.NewGuid();
            var client = await _api.SignedInClient(userId);
            Assert.True((await ApiFixture.Post<StatusEntity>(client, "/api/Organisation/EnableDisableCompany", new EnableDisableCompanyRequest { CompanyID = company.CompanyID })).Success);
            var edit = new EditOrganisationEntity { CompanyID = company.CompanyID, CompanyName = "Edited", IndustryID = 3, NoOfEmployeeID = 2 };
            Assert.True((await ApiFixture.Post<StatusEntity>(client, "/api/Organisation/UpdateCompanyDetails", edit)).Success);

            var details = await client.GetFromJsonAsync<CompanyDetails>($"/api/Organisation/GetCompanyByCompanyID?CompanyID={company.CompanyID}");
            Assert.Equal(("Edited", 3, false), (details.CompanyName, details.IndustryID, details.IsActive));
            using var db = _api.Database();
            Assert.Equal(userId, await db.ExecuteScalarAsync<Guid>("SELECT ModifiedBy FROM Companies WHERE CompanyID = @CompanyID", company));
        }

        [Fact]
        public async Task EmployeesAreTheUsersOfCompaniesAndUsersTheConsumers()
        {
            var employee = await _api.SignUp("Staff " + Guid.NewGuid(), "Carl");
            Guid consumerId;
            using (var db = _api.Database())
            {
                consumerId = await db.ExecuteScalarAsync<Guid>("INSERT INTO Users (FirstName, EmailID) VALUES ('Cora', @email) RETURNING UserID", new { email = $"{Guid.NewGuid():N}@example.test" });
            }
            var client = await _api.SignedInClient(Guid.NewGuid());
            var employees = await client.GetFromJsonAsync<List<AllEmployeesResponse>>("/api/Organisation/GetAllEmployeesList?alphabet=c");
            Assert.Contains(employees, e => e.UserID == employee.UserID && e.CompanyID == employee.CompanyID);
            Assert.DoesNotContain(employees, e => e.UserID == consumerId);
            var users = await client.GetFromJsonAsync<List<AllUsersResponse>>("/api/User/GetAllUsersList?alphabet=c");
            Assert.Contains(users, u => u.UserID == consumerId && u.IsActive);
            Assert.DoesNotContain(users, u => u.UserID == employee.UserID);

            Assert.True((await ApiFixture.Post<StatusEntity>(client, "/api/User/EnableDisableUsers", new EnableDisableUsersRequest { UserID = consumerId })).Success);
            Assert.Contains(await client.GetFromJsonAsync<List<AllUsersResponse>>("/api/User/GetAllUsersList"), u => u.UserID == consumerId && !u.IsActive);
        }
    }
}
