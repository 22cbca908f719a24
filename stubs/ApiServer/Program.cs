// STAND-IN for the outside servers: the enterprise API (api.example, api-uk.example, api-test-us.example)
// and the update servers (updates.example, updates-api.example). Not the real service: it answers only
// the routes that 002, 003 and 004 call, over HTTPS, computing every answer from a data folder and the request.
// It is a licence server that always refuses: validation answers "false"; the routes that hand out or
// grant a licence or engine key (updates/unit/disabled, updates/unit/engine/{machine}/{tenant}, units register,
// lic, relicense) give none.
//
// Start: dotnet stubs/ApiServer/bin/.../ApiServer.dll (stubs/setup.sh does it). Environment:
//   PALIDIN_STUB_DATA   data folder (default ./data)     PALIDIN_STUB_LISTEN  address:port (default 127.0.0.1:443)
//   PALIDIN_STUB_CERT / PALIDIN_STUB_KEY  PEM certificate and key
// Routes may carry any prefix before "/api/" (KeyStrings.MIDDLEWAREROUTE: "", "doc", "doc/router" all work).
//
// Data folder (tests seed it by writing these files; names are lower-case GUIDs; JSON keys as shown):
//   units/{unitId}.json     {"UnitId","UnitName","TenantId","Engine","DocEngineKey","StableChannel":bool,"RemoteSupport":bool}
//                           (DocEngineKey is only matched by units/customer, never handed out; RemoteSupport false = 401)
//                           StableChannel true = stable/verification answers "true"; Engine = updates/unit/engine answer
//   tenants/{tenantId}.json {"TenantId","ZipPassword","Flows":[{"WorkflowId","FlowName","Steps":["Doc Auth.",..]}]}
//   server.json             {"LatestVersion":"2.5.0","Dependencies":[{"Vendor":2,"FileType":1,"Version":"1.2","File":"x.msi"}]}
//   dmv.json                [{"State","DocumentNumber","FirstName","MiddleName","LastName","DateOfBirth":"1980-01-31","Sex",
//                             "Street1","City","ZipCode","IssueDate","ExpirationDate"}]  (DMV records the checks compare against)
//   redaction.json          [CensorImageModel, ...] matched on issuingStateCode + IdType
//   settings/{unitId}.json  {"Name","Description","JSON","DateAssigned","ID"}  (GET answers it; POST v2/settings writes it)
//   files/{path}            served as https://updates.example/{path} (releases/PALIDINUpdater_stable.ini,
//                           palidin-updates/TeamViewerQS.exe, dependency files, .NET runtimes)
// Written by the server: documents/{docId}.json (posted document, alerts, images, Finalized),
//   images/{imageId}.jpg + .json (meta, Validated), health/{unitId}.json, tickets/{ticketId}.json,
//   notifications/{docId}.json (redaction e-mail requests).
//
// Routes (after the prefix): GET api/updates/get/tenant/{unit}/{name}; GET api/units/license/validation/{unit}/{tenant};
// GET api/updates/unit/disabled/{unit}; POST api/updates/check; GET api/units/stable/verification/{unit}/{tenant};
// GET api/updates/unit/engine/{unit}; GET api/updates/unit/engine/{machine}/{tenant}; GET api/units/customer/{key}/{engine};
// POST api/updates/dependencies/{unit} and .../desktop/{unit}; GET api/disableTeamViewer/{unit};
// GET api/v2/settings/get/{unit}; POST api/v2/settings; POST api/units/health; POST api/CustomerSupport;
// POST api/units/register/{tenant}/{machine}; GET api/units/{unit}/lic/{tenant}/{machine}; GET api/units/{unit}/relicense/{machine};
// POST api/v2/documents/xact?tenant_id&unit_id&flowId; GET api/documents/alerts/list/{unit}/{doc};
// POST api/documents/xact/{doc}/imageAlert/{displayName}/{unit}; POST api/documents/validate/image/{unit}/{image};
// POST api/v2/documents/password/{unit}/{tenant}; POST api/v3/documents/{doc}/image/{class}/{unit};
// POST api/v3/documents/{image}/image/{unit}; POST api/v2/documents/{image}/image; POST api/documents/xact/finalize/{doc};
// GET api/v2/documents/flow/list/{tenant}/{unit} (the tenant's Flows, WorkflowId and FlowName, for a unit of that tenant);
// GET api/v2/documents/flow/result/{unit}/{doc}/{flow}; GET api/v3/documents/flow/attention/list/{doc}/{unit};
// GET api/v2/documents/flow/dmv/{doc}/{unit}; POST api/dmvscan/{doc}; GET api/v2/documents/redacted/{unit}/{state}/{idType};
// GET api/v2/documents/redacted/email/{unit}/{doc}/{tenant}/{source}; GET any other path: a file under files/.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;

var data = Path.GetFullPath(Environment.GetEnvironmentVariable("PALIDIN_STUB_DATA") ?? "data");
var listen = (Environment.GetEnvironmentVariable("PALIDIN_STUB_LISTEN") ?? "127.0.0.1:443").Split(':');
var cert = X509Certificate2.CreateFromPemFile(Environment.GetEnvironmentVariable("PALIDIN_STUB_CERT"), Environment.GetEnvironmentVariable("PALIDIN_STUB_KEY"));
var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Parse(listen[0]), int.Parse(listen[1]), l => l.UseHttps(cert)));
var app = builder.Build();
var caseless = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
var lockObj = new object();

string F(params string[] p) => Path.Combine(new[] { data }.Concat(p).ToArray());
JsonNode Load(params string[] p) { lock (lockObj) return File.Exists(F(p)) ? JsonNode.Parse(File.ReadAllText(F(p)), caseless) : null; }
void Save(JsonNode n, params string[] p) { lock (lockObj) { Directory.CreateDirectory(Path.GetDirectoryName(F(p))); File.WriteAllText(F(p), n.ToJsonString(new JsonSerializerOptions { WriteIndented = true })); } }
string S(JsonNode o, string k) => o?[k] is JsonValue v ? v.ToString() : null;
bool Is(JsonNode o, string k, Guid g) => Guid.TryParse(S(o, k), out var x) && x == g;
JsonNode Unit(Guid u) => Load("units", u + ".json");
JsonNode Doc(Guid d) => Load("documents", d + ".json");
async Task<JsonNode> Body(HttpRequest r) { var t = await new StreamReader(r.Body).ReadToEndAsync(); var n = JsonNode.Parse(t, caseless); return n is JsonValue v && v.TryGetValue(out string s) ? JsonNode.Parse(s, caseless) : n; }
IResult Json(object o, int status = 200) => Results.Text(o is JsonNode n ? n.ToJsonString() : JsonSerializer.Serialize(o), "application/json", null, status);

// Every route works under any MIDDLEWAREROUTE prefix, and with the doubled slash an empty prefix gives.
app.Use((ctx, next) =>
{
    var p = ctx.Request.Path.Value ?? "";
    int i = p.IndexOf("/api/", StringComparison.OrdinalIgnoreCase);
    if (i > 0) ctx.Request.Path = p.Substring(i);
    ctx.Response.OnStarting(() => { Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Host}{p} -> {ctx.Response.StatusCode}"); return Task.CompletedTask; });
    return next();
});
app.UseRouting();

// Unit and tenant (002 TenantHelper, 002 Main's licence check, 003/004 engine).
app.MapGet("/api/updates/get/tenant/{unit:guid}/{name}", (Guid unit, string name) =>
{
    var u = Unit(unit);
    if (u == null || (S(u, "UnitName") is string n && !n.Equals(name, StringComparison.OrdinalIgnoreCase))) return Results.NotFound();
    return Json(new JsonObject { ["TenantId"] = S(u, "TenantId") });
});
app.MapGet("/api/units/license/validation/{unit}/{tenant}", () => Results.Text("false"));   // licence server: always refuses
app.MapGet("/api/updates/unit/disabled/{unit}", () => Results.NotFound());                 // hands out no licence key
app.MapPost("/api/updates/check", async (HttpRequest r) =>
{
    var b = await Body(r);
    if (!Guid.TryParse(S(b, "UnitId"), out var unit) || Unit(unit) == null) return Results.Unauthorized();
    var latest = S(Load("server.json"), "LatestVersion");
    if (Version.TryParse(latest, out var l) && (!Version.TryParse(S(b, "CurrentVersion"), out var c) || l > c)) return Results.Text(latest);
    return Results.NotFound();
});
app.MapGet("/api/units/stable/verification/{unit:guid}/{tenant:guid}", (Guid unit, Guid tenant) =>
{
    var u = Unit(unit);
    if (!Is(u, "TenantId", tenant)) return Results.NotFound();
    return Results.Text(S(u, "StableChannel")?.ToLower() == "true" ? "true" : "false");
});
app.MapGet("/api/updates/unit/engine/{unit:guid}", (Guid unit) => S(Unit(unit), "Engine") is string e ? Results.Text(e) : Results.NotFound());
// Registration lookup by machine name (004 FrmRegister): a licence route, never gives a DocEngineKey.
app.MapGet("/api/updates/unit/engine/{machine}/{tenant:guid}", (string machine, Guid tenant) =>
{
    var u = Directory.Exists(F("units")) ? Directory.GetFiles(F("units"), "*.json").Select(f => Load("units", Path.GetFileName(f)))
        .FirstOrDefault(x => Is(x, "TenantId", tenant) && machine.Equals(S(x, "UnitName"), StringComparison.OrdinalIgnoreCase)) : null;
    if (u == null) return Json(new JsonObject { ["SelectedEngine"] = "ERROR", ["UnitMessage"] = "Unit is not registered. Please contact support." }, 404);
    return Json(new JsonObject { ["SelectedEngine"] = S(u, "Engine"), ["UnitId"] = S(u, "UnitId"), ["DocEngineKey"] = null, ["UnitMessage"] = "No unit license available.", ["NewUnit"] = 0 }, 403);
});
// Tenant of the unit holding this engine key (004 GetRalvaZaCustomerByDocEngineKey): 204 none, 409 several.
app.MapGet("/api/units/customer/{key}/{engine}", (string key) =>
{
    var tenants = (Directory.Exists(F("units")) ? Directory.GetFiles(F("units"), "*.json") : new string[0]).Select(f => Load("units", Path.GetFileName(f)))
        .Where(x => S(x, "DocEngineKey") == key).Select(x => S(x, "TenantId")).Distinct().ToList();
    return tenants.Count == 0 ? Results.NoContent() : tenants.Count > 1 ? Results.Conflict() : Json(new JsonObject { ["TenantId"] = tenants[0] });
});
// Dependency list (003 GetDependencyFiles, 004 DependenciesDataAccess): the vendor's files the unit lacks.
async Task<IResult> Dependencies(Guid unit, HttpRequest r)
{
    var b = await Body(r);
    if (Unit(unit) == null) return Results.NotFound();
    var have = new[] { S(b, "DriversVersion"), S(b, "EngineVersion"), S(b, "LibraryVersion") };
    bool changed = S(b, "EngineChanged")?.ToLower() == "true";
    var list = new JsonArray();
    foreach (var d in Load("server.json")?["Dependencies"]?.AsArray() ?? new JsonArray())
        if (S(d, "Vendor") == S(b, "Vendor") && int.TryParse(S(d, "FileType"), out int t) && (changed || t < 0 || t > 2 || have[t] != S(d, "Version")))
            list.Add(new JsonObject { ["Vendor"] = d["Vendor"].DeepClone(), ["FileType"] = t, ["Version"] = S(d, "Version"), ["DownloadUrl"] = "https://updates.example/palidin-updates/" + S(d, "File") });
    return Json(list);
}
app.MapPost("/api/updates/dependencies/{unit:guid}", Dependencies);
app.MapPost("/api/updates/dependencies/desktop/{unit:guid}", Dependencies);
app.MapGet("/api/disableTeamViewer/{unit:guid}", (Guid unit) => S(Unit(unit), "RemoteSupport")?.ToLower() == "false" ? Results.Unauthorized() : Results.Ok());
// Licence grants (004 MainPresenter): always refused.
app.MapPost("/api/units/register/{tenant}/{machine}", () => Results.Text("Unit license refused.", statusCode: 403));
app.MapGet("/api/units/{unit:guid}/lic/{tenant}/{machine}", () => Results.Text("Unit license refused.", statusCode: 403));
app.MapGet("/api/units/{unit:guid}/relicense/{machine}", () => Results.Text("Unit license refused.", statusCode: 403));

// Settings, health, support.
app.MapGet("/api/v2/settings/get/{unit:guid}", (Guid unit) => Load("settings", unit + ".json") is JsonNode s ? Json(s) : Results.NotFound());
app.MapPost("/api/v2/settings", async (HttpRequest r) =>
{
    var b = await Body(r);
    if (!Guid.TryParse(S(b, "UnitID"), out var unit) || Unit(unit) == null) return Results.NotFound();
    var id = Guid.NewGuid().ToString();
    var json = S(b, "JSON") is string j && JsonNode.Parse(j) is JsonObject o ? o : null;
    if (json != null) json["SettingsFileId"] = id;
    Save(new JsonObject { ["Name"] = S(b, "Name"), ["Description"] = S(b, "Description"), ["JSON"] = json?.ToJsonString() ?? S(b, "JSON"), ["DateAssigned"] = DateTime.UtcNow, ["ID"] = id, ["UserID"] = S(b, "UserID") }, "settings", unit + ".json");
    return Json(new JsonObject { ["ID"] = id });
});
app.MapPost("/api/units/health", async (HttpRequest r) =>
{
    var b = await Body(r);
    if (!Guid.TryParse(S(b, "UnitId"), out var unit) || Unit(unit) == null) return Results.NotFound();
    b["ReceivedAt"] = DateTime.UtcNow;
    Save(b, "health", unit + ".json");
    return Results.Ok();
});
app.MapPost("/api/CustomerSupport", async (HttpRequest r) =>
{
    var b = await Body(r);
    if (string.IsNullOrWhiteSpace(S(b, "CustomerEmail"))) return Results.BadRequest("CustomerEmail required");
    var id = Guid.TryParse(S(b, "TicketId"), out var t) && t != Guid.Empty ? t : Guid.NewGuid();
    b["TicketId"] = id.ToString();
    Save(b, "tickets", id + ".json");
    return Json(new JsonObject { ["TicketId"] = id.ToString() });
});

// Documents (004 EnterpriseDataAccess / NewDocumentService / ImagesDataAccess, 002 queued images).
app.MapPost("/api/v2/documents/xact", async (HttpRequest r, Guid tenant_id, Guid unit_id, Guid? flowId) =>
{
    var b = await Body(r);
    if (!Is(Unit(unit_id), "TenantId", tenant_id)) return Json(new { ErrorMessage = "Unit not registered for tenant", StatusCode = "401" }, 401);
    var id = Guid.NewGuid();
    b["DocumentId"] = id.ToString(); b["UnitId"] = unit_id.ToString(); b["TenantId"] = tenant_id.ToString(); b["FlowId"] = (flowId ?? Guid.Empty).ToString();
    foreach (var a in b["Alerts"]?.AsArray() ?? new JsonArray()) { a["AlertId"] = Guid.NewGuid().ToString(); a["PalidinDocumentId"] = id.ToString(); }
    Save(b, "documents", id + ".json");
    return Json(id.ToString());
});
app.MapGet("/api/documents/alerts/list/{unit:guid}/{doc:guid}", (Guid unit, Guid doc) =>
    Doc(doc) is JsonNode d && Is(d, "UnitId", unit) ? Json(d["Alerts"] ?? new JsonArray()) : Results.NotFound());
app.MapPost("/api/v2/documents/password/{unit:guid}/{tenant:guid}", (Guid unit, Guid tenant) =>
    !Is(Unit(unit), "TenantId", tenant) ? Results.Unauthorized() : S(Load("tenants", tenant + ".json"), "ZipPassword") is string pw ? Results.Text(pw) : Results.NotFound());
async Task<IResult> StoreImage(HttpRequest r, Guid doc, string cls, Guid unit, string alert)
{
    var d = Doc(doc);
    var file = (await r.ReadFormAsync()).Files["image"];
    if (d == null || !Is(d, "UnitId", unit)) return Results.NotFound();
    if (file == null || file.Length == 0) return Results.BadRequest();
    var target = alert == null ? null : d["Alerts"]?.AsArray().FirstOrDefault(a => S(a, "DisplayName") == alert);
    if (alert != null && target == null) return Results.NotFound();
    var id = Guid.NewGuid();
    Directory.CreateDirectory(F("images"));
    using (var s = File.Create(F("images", id + ".jpg"))) await file.CopyToAsync(s);
    Save(new JsonObject { ["ImageId"] = id.ToString(), ["DocumentId"] = doc.ToString(), ["UnitId"] = unit.ToString(), ["ImageClass"] = cls, ["Alert"] = alert, ["Validated"] = false }, "images", id + ".json");
    if (target != null) target["AlertImg"] = id.ToString();
    (d["Images"] as JsonArray ?? (JsonArray)(d["Images"] = new JsonArray())).Add(new JsonObject { ["ImageId"] = id.ToString(), ["PalidinDocumentId"] = doc.ToString(), ["ImageClass"] = cls ?? "Alert" });
    Save(d, "documents", doc + ".json");
    return Json(new JsonObject { ["Success"] = true, ["ImageId"] = id.ToString() });
}
app.MapPost("/api/v3/documents/{doc:guid}/image/{cls}/{unit:guid}", (HttpRequest r, Guid doc, string cls, Guid unit) => StoreImage(r, doc, cls, unit, null));
app.MapPost("/api/documents/xact/{doc:guid}/imageAlert/{name}/{unit:guid}", (HttpRequest r, Guid doc, string name, Guid unit) => StoreImage(r, doc, null, unit, name));
IResult Validate(Guid image, Guid? unit)
{
    var m = Load("images", image + ".json");
    if (m == null || (unit != null && !Is(m, "UnitId", unit.Value))) return Results.NotFound();
    m["Validated"] = true;
    Save(m, "images", image + ".json");
    return Results.Ok();
}
app.MapPost("/api/v3/documents/{image:guid}/image/{unit:guid}", (Guid image, Guid unit) => Validate(image, unit));
app.MapPost("/api/documents/validate/image/{unit:guid}/{image:guid}", (Guid image, Guid unit) => Validate(image, unit));
app.MapPost("/api/v2/documents/{image:guid}/image", (Guid image) => Validate(image, null));
app.MapPost("/api/documents/xact/finalize/{doc:guid}", (Guid doc) =>
{
    var d = Doc(doc);
    if (d == null) return Results.NotFound();
    d["Finalized"] = DateTime.UtcNow;
    Save(d, "documents", doc + ".json");
    return Results.Ok();
});

// Workflows of a tenant, and the results of an uploaded document.
app.MapGet("/api/v2/documents/flow/list/{tenant:guid}/{unit:guid}", (Guid tenant, Guid unit) =>
    !Is(Unit(unit), "TenantId", tenant) ? Results.Unauthorized() : Load("tenants", tenant + ".json") is JsonNode t
        ? Json(new JsonArray((t["Flows"]?.AsArray() ?? new JsonArray()).Select(f => (JsonNode)new JsonObject { ["WorkflowId"] = S(f, "WorkflowId"), ["FlowName"] = S(f, "FlowName") }).ToArray()))
        : Results.NotFound());
app.MapGet("/api/v2/documents/flow/result/{unit:guid}/{doc:guid}/{flow:guid}", (Guid unit, Guid doc, Guid flow) =>
{
    var d = Doc(doc);
    var f = Load("tenants", S(d, "TenantId") + ".json")?["Flows"]?.AsArray().FirstOrDefault(x => Is(x, "WorkflowId", flow));
    if (d == null || !Is(d, "UnitId", unit) || f == null) return Results.NotFound();
    var steps = new JsonArray((f["Steps"]?.AsArray() ?? new JsonArray()).Select(s => (JsonNode)new JsonObject { ["StepName"] = s.ToString(), ["StepResult"] = d["Result"]?.DeepClone() }).ToArray());
    return Json(new JsonObject { ["WorkFlowName"] = S(f, "FlowName"), ["WorkFlowResult"] = d["Result"]?.DeepClone(), ["StepList"] = steps, ["RecordId"] = doc.ToString() });
});
app.MapGet("/api/v3/documents/flow/attention/list/{doc:guid}/{unit:guid}", (Guid doc, Guid unit) =>
{
    var d = Doc(doc);
    if (d == null || !Is(d, "UnitId", unit)) return Results.NotFound();
    var list = (d["Alerts"]?.AsArray() ?? new JsonArray()).Where(a => S(a, "Result") is not ("0" or "Passed"))
        .Select(a => (JsonNode)new JsonObject { ["AlertResult"] = a["Result"]?.DeepClone(), ["AlertName"] = S(a, "DisplayName") ?? S(a, "Alert"), ["Source"] = S(a, "Disposition") });
    return Json(new JsonObject { ["AlertList"] = new JsonArray(list.ToArray()) });
});

// DMV verification: the document's fields against the DMV records of its issuing state and number.
JsonArray Dmv(JsonNode d)
{
    string V(params string[] ks) => ks.Select(k => S(d, k)).FirstOrDefault(x => !string.IsNullOrEmpty(x));
    bool? Eq(string a, string b, int len = 0) => a == null || b == null ? null : string.Equals(len > 0 && a.Length >= len ? a[..len] : a, len > 0 && b.Length >= len ? b[..len] : b, StringComparison.OrdinalIgnoreCase);
    var state = V("IssuingStateCode", "AddressState");
    var rec = (Load("dmv.json")?.AsArray() ?? new JsonArray()).FirstOrDefault(x => Eq(S(x, "State"), state) == true && Eq(S(x, "DocumentNumber"), V("DocumentNumber")) == true);
    var model = new JsonObject { ["ServiceId"] = "DMV-" + state, ["ServiceName"] = state + " DMV", ["ServiceDescription"] = "Driver license verification", ["Profiles"] = new JsonArray() };
    if (rec == null) { model["Success"] = "false"; model["Error"] = "No DMV record found"; return new JsonArray(model); }
    var m = new JsonObject
    {
        ["DocumentCategoryMatch"] = true, ["DriverLicenseNumberMatch"] = true, ["AddressStateCodeMatch"] = true,
        ["PersonLastNameExactMatch"] = Eq(S(rec, "LastName"), V("LastName", "Surname")), ["PersonFirstNameExactMatch"] = Eq(S(rec, "FirstName"), V("FirstName")),
        ["PersonBirthDateMatch"] = Eq(S(rec, "DateOfBirth"), V("BirthDate"), 10), ["PersonSexCodeMatch"] = Eq(S(rec, "Sex"), V("Sex"), 1),
        ["DriverLicenseIssueDateMatch"] = Eq(S(rec, "IssueDate"), V("IssueDate"), 10), ["DriverLicenseExpirationDateMatch"] = Eq(S(rec, "ExpirationDate"), V("ExpirationDate"), 10),
        ["AddressLine1Match"] = Eq(S(rec, "Street1"), V("AddressLine1")), ["AddressCityMatch"] = Eq(S(rec, "City"), V("AddressCity")), ["AddressZIP5Match"] = Eq(S(rec, "ZipCode"), V("AddressPostalCode"), 5),
    };
    bool all = m.All(kv => kv.Value?.GetValue<bool>() != false);
    model["Success"] = "true";
    model["Profiles"] = new JsonArray(new JsonObject
    {
        ["FirstName"] = S(rec, "FirstName"), ["MiddleName"] = S(rec, "MiddleName"), ["LastName"] = S(rec, "LastName"), ["DateOfBirths"] = S(rec, "DateOfBirth"), ["Sex"] = S(rec, "Sex"),
        ["Street1"] = S(rec, "Street1"), ["City"] = S(rec, "City"), ["State"] = S(rec, "State"), ["ZipCode"] = S(rec, "ZipCode"), ["Source"] = "DMV",
        ["VerificationResult"] = all ? "Match" : "No Match", ["DriverLicenseVerificationResult"] = m,
    });
    return new JsonArray(model);
}
app.MapGet("/api/v2/documents/flow/dmv/{doc:guid}/{unit:guid}", (Guid doc, Guid unit) => Doc(doc) is JsonNode d && Is(d, "UnitId", unit) ? Json(Dmv(d)) : Results.NotFound());
app.MapPost("/api/dmvscan/{doc}", async (HttpRequest r) => Json(Dmv(await Body(r))));

// Redaction coordinates per issuing state and id type, and the request to add missing ones.
app.MapGet("/api/v2/documents/redacted/{unit:guid}/{state}/{idType}", (string state, string idType) =>
    (Load("redaction.json")?.AsArray() ?? new JsonArray()).FirstOrDefault(x => S(x, "issuingStateCode") == state && S(x, "IdType") == idType) is JsonNode c ? Json(c) : Results.NotFound());
app.MapGet("/api/v2/documents/redacted/email/{unit:guid}/{doc:guid}/{tenant:guid}/{source}", (Guid unit, Guid doc, Guid tenant, string source) =>
{
    var d = Doc(doc);
    if (d == null || !Is(d, "TenantId", tenant)) return Results.NotFound();
    Save(new JsonObject { ["DocumentId"] = doc.ToString(), ["UnitId"] = unit.ToString(), ["IssuingStateCode"] = S(d, "IssuingStateCode"), ["IdType"] = source, ["RequestedAt"] = DateTime.UtcNow }, "notifications", doc + ".json");
    return Results.Text("Notification sent");
});

// Update files (updates.example): anything under files/.
app.MapGet("/{**path}", (string path) =>
{
    var file = Path.GetFullPath(F("files", path ?? ""));
    return file.StartsWith(F("files") + "/") && File.Exists(file) ? Results.File(file, "application/octet-stream") : Results.NotFound();
});
app.Run();
