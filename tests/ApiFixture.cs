using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Jalrono.Entities;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Npgsql;
using Xunit;

namespace Jalrono.DashboardAPI.Tests
{
    // The program as src/Program.cs joins it, run from src/ as the README's start command runs it.
    public class ApiFixture : WebApplicationFactory<Program>
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        protected override IHost CreateHost(IHostBuilder builder)
        {
            Directory.SetCurrentDirectory(Path.Combine(Root, "src"));
            return base.CreateHost(builder);
        }

        public async Task<HttpClient> SignedInClient(Guid userId)
        {
            using var signIn = new HttpClient();
            string token = await signIn.GetStringAsync($"http://127.0.0.1:5100/token?userId={userId}");
            var client = CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        public static async Task<T> Post<T>(HttpClient client, string url, object body)
        {
            return await (await client.PostAsJsonAsync(url, body)).Content.ReadFromJsonAsync<T>();
        }

        public static List<JsonElement> Kept(string file)
        {
            return File.ReadLines(Path.Combine(Root, "stubs/kept", file)).Select(line => JsonDocument.Parse(line).RootElement).ToList();
        }

        public NpgsqlConnection Database()
        {
            return Services.GetRequiredService<NpgsqlDataSource>().OpenConnection();
        }

        public async Task<SignUpResponse> SignUp(string companyName, string firstName, string email = null)
        {
            var request = new SignUpRequest
            {
                CompanyName = companyName, IndustryID = 1, NoOfEmployeeID = 1, FirstName = firstName, LastName = "Test",
                EmailID = email ?? $"{Guid.NewGuid():N}@example.test", PhoneNumber = "+15550001", Password = "secret"
            };
            return await Post<SignUpResponse>(CreateClient(), "/api/Organisation/AddCompanywithPrimaryUser", request);
        }
    }

    [CollectionDefinition("Api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }
}
