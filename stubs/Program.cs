// Stand-ins, on 127.0.0.1 only, for the outside services that the Dashboard API reaches and that
// these machines can't: the sign-in service that issues the Dashboard's tokens (GET /token?userId=).
using System.Text;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddJsonFile(Path.Combine(builder.Environment.ContentRootPath, "../src/appsettings.json"));
var app = builder.Build();
var signingKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(app.Configuration["Jwt:Key"]));
// sign-in stand-in: a signed token for the given user id, with the key that the API checks
app.MapGet("/token", (Guid userId) => new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
{
    Claims = new Dictionary<string, object> { ["UserId"] = userId.ToString() },
    Expires = DateTime.UtcNow.AddHours(8),
    SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256)
}));

app.Run();
