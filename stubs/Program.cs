// Stand-ins, on 127.0.0.1 only, for the outside services that the Dashboard API reaches and that
// these machines can't: the sign-in service that issues the Dashboard's tokens (GET /token?userId=),
// SendGrid's mail API (POST /v3/mail/send) and Twilio's message API (POST .../Messages.json).
// The mails and messages they take are kept, one JSON line each, in stubs/kept/.
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddJsonFile(Path.Combine(builder.Environment.ContentRootPath, "../src/appsettings.json"));
var app = builder.Build();
var signingKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(app.Configuration["Jwt:Key"]));
var keptFolder = Directory.CreateDirectory(Path.Combine(app.Environment.ContentRootPath, "kept")).FullName;

void Keep(string file, object item)
{
    lock (keptFolder)
    {
        File.AppendAllText(Path.Combine(keptFolder, file), JsonSerializer.Serialize(item) + "\n");
    }
}

// sign-in stand-in: a signed token for the given user id, with the key that the API checks
app.MapGet("/token", (Guid userId) => new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
{
    Claims = new Dictionary<string, object> { ["UserId"] = userId.ToString() },
    Expires = DateTime.UtcNow.AddHours(8),
    SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256)
}));

// SendGrid stand-in
app.MapPost("/v3/mail/send", async (HttpRequest request) =>
{
    if (!request.Headers.Authorization.ToString().StartsWith("Bearer "))
    {
        return Results.Unauthorized();
    }
    Keep("mail.jsonl", await JsonSerializer.DeserializeAsync<JsonElement>(request.Body));
    return Results.StatusCode(202);
});

// Twilio stand-in
app.MapPost("/2010-04-01/Accounts/{accountSid}/Messages.json", async (string accountSid, HttpRequest request) =>
{
    string authorization = request.Headers.Authorization.ToString();
    if (!authorization.StartsWith("Basic ") || !Encoding.UTF8.GetString(Convert.FromBase64String(authorization[6..])).StartsWith(accountSid + ":"))
    {
        return Results.Json(new { code = 20003, message = "Authenticate", status = 401 }, statusCode: 401);
    }
    var form = await request.ReadFormAsync();
    if (string.IsNullOrEmpty(form["To"]) || string.IsNullOrEmpty(form["Body"]))
    {
        return Results.Json(new { code = 21604, message = "A 'To' phone number and a 'Body' are required.", status = 400 }, statusCode: 400);
    }
    var message = new Dictionary<string, string>
    {
        ["sid"] = "SM" + Guid.NewGuid().ToString("N"),
        ["account_sid"] = accountSid,
        ["to"] = form["To"],
        ["from"] = form["From"],
        ["body"] = form["Body"],
        ["status"] = "queued"
    };
    Keep("sms.jsonl", message);
    return Results.Json(message, statusCode: 201);
});

app.Run();
