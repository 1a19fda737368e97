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
            var industries = await client.GetFromJsonAsync<List<IndustryResponse>>("/api/Organisation/GetIndustryList");
            var sizes = await client.GetFromJsonAsync<List<NoOfCompanyEmployeeDropDownResponse>>("/api/Organisation/GetNoOfCompanyEmployeeDropDown");
            Assert.Contains(industries, i => i.IndustryID == 1 && i.IndustryName == "Information Technology");
            Assert.Contains(sizes, s => s.NoOfEmployeeID == 1 && s.NoOfEmployee == "1-10");
        }

        [Fact]
        public async Task CompanyListNeedsATokenAndFiltersByFirstLetter()
        {
            var unauthorized = await _api.CreateClient().GetAsync("/api/Organisation/GetAllCompanyList");
            Assert.Equal(HttpStatusCode.Unauthorized, unauthorized.StatusCode);

            var q = await _api.SignUp("Qcompany " + Guid.NewGuid(), "Quinn");
            var z = await _api.SignUp("Zcompany " + Guid.NewGuid(), "Zoe");
            var client = await _api.SignedInClient(Guid.NewGuid());
            var all = await client.GetFromJsonAsync<List<ViewAllCompany>>("/api/Organisation/GetAllCompanyList");
            var filtered = await client.GetFromJsonAsync<List<ViewAllCompany>>("/api/Organisation/GetAllCompanyList?alphabet=q");
            Assert.Contains(all, c => c.CompanyID == q.CompanyID);
            Assert.Contains(all, c => c.CompanyID == z.CompanyID);
            Assert.Contains(filtered, c => c.CompanyID == q.CompanyID);
            Assert.DoesNotContain(filtered, c => c.CompanyID == z.CompanyID);
        }

        [Fact]
        public async Task SignUpStoresTheCompanyWithItsPrimaryUserOnceForAnEmail()
        {
            string email = $"{Guid.NewGuid():N}@example.test";
            var first = await _api.SignUp("Signup " + Guid.NewGuid(), "Sam", email);
            string secondName = "Signup again " + Guid.NewGuid();
            var second = await _api.SignUp(secondName, "Sam", email.ToUpper());

            Assert.True(first.Success);
            Assert.NotEqual(Guid.Empty, first.EmailTempKey);
            Assert.False(second.Success);
            Assert.False(string.IsNullOrEmpty(second.Message));
            using var db = _api.Database();
            var user = await db.QuerySingleAsync("SELECT CompanyID, Password, EmailTempKey FROM Users WHERE UserID = @UserID", new { first.UserID });
            Assert.Equal(first.CompanyID, (Guid)user.companyid);
            Assert.Equal("c2VjcmV0", (string)user.password);
            Assert.Equal(first.EmailTempKey, (Guid)user.emailtempkey);
            Assert.Equal(0, await db.ExecuteScalarAsync<int>("SELECT count(*) FROM Companies WHERE CompanyName = @secondName", new { secondName }));
        }

        [Fact]
        public async Task EnableDisableAndUpdateChangeTheCompany()
        {
            var company = await _api.SignUp("Edit " + Guid.NewGuid(), "Eve");
            var userId = Guid.NewGuid();
            var client = await _api.SignedInClient(userId);

            var disabled = await client.PostAsJsonAsync("/api/Organisation/EnableDisableCompany", new EnableDisableCompanyRequest { CompanyID = company.CompanyID, IsActive = false });
            Assert.True((await disabled.Content.ReadFromJsonAsync<StatusEntity>()).Success);
            string newName = "Edited " + Guid.NewGuid();
            var updated = await client.PostAsJsonAsync("/api/Organisation/UpdateCompanyDetails", new EditOrganisationEntity { CompanyID = company.CompanyID, CompanyName = newName, IndustryID = 3, NoOfEmployeeID = 2 });
            Assert.True((await updated.Content.ReadFromJsonAsync<StatusEntity>()).Success);

            var details = await client.GetFromJsonAsync<CompanyDetails>($"/api/Organisation/GetCompanyByCompanyID?CompanyID={company.CompanyID}");
            Assert.Equal(newName, details.CompanyName);
            Assert.Equal(3, details.IndustryID);
            Assert.False(details.IsActive);
            using var db = _api.Database();
            Assert.Equal(userId, await db.ExecuteScalarAsync<Guid>("SELECT ModifiedBy FROM Companies WHERE CompanyID = @CompanyID", new { company.CompanyID }));
        }

        [Fact]
        public async Task EmployeesAreTheUsersOfCompaniesByFirstLetter()
        {
            var company = await _api.SignUp("Staff " + Guid.NewGuid(), "Kai" + Guid.NewGuid().ToString("N"));
            var client = await _api.SignedInClient(Guid.NewGuid());
            var employees = await client.GetFromJsonAsync<List<AllEmployeesResponse>>("/api/Organisation/GetAllEmployeesList?alphabet=K");
            var others = await client.GetFromJsonAsync<List<AllEmployeesResponse>>("/api/Organisation/GetAllEmployeesList?alphabet=b");
            Assert.Contains(employees, e => e.UserID == company.UserID && e.CompanyID == company.CompanyID);
            Assert.DoesNotContain(others, e => e.UserID == company.UserID);
        }
    }
}
