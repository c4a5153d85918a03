// Stands in for the broker's web service that src/Services.cs calls (auto/vehicule, auto/sinistre, auto/document): it answers
// from contracts.json and keeps what it receives in its data folder (sinistre-N/declaration.json and the files sent with it).
// It listens on 127.0.0.1 only: `dotnet run --project stubs/BrokerApi -- --urls http://127.0.0.1:5080 --data <folder>`,
// or in-process: `var app = BrokerApi.Build("http://127.0.0.1:0", folder); await app.StartAsync();` then app.Urls.
using System.Net;
using System.Text.Json;

public static class BrokerApi
{
	record Vehicule(string Immatriculation, int IdVehicule, int Code, int Designation);
	record Contrat(string NumeroPolice, string TypePolice, string IdOrganisation, string IdContrat, string Assistance, bool Resilie, Vehicule[] Vehicules);

	public static void Main(string[] args)
	{
		var options = new ConfigurationBuilder().AddCommandLine(args).Build();
		var data = Path.GetFullPath(options["data"] ?? "broker-data");
		var app = Build(options["urls"] ?? "http://127.0.0.1:5080", data);
		app.Start();
		Console.WriteLine("BrokerApi: " + app.Urls.First() + ", data in " + data);
		app.WaitForShutdown();
	}

	public static WebApplication Build(string url, string dataFolder)
	{
		var contrats = JsonSerializer.Deserialize<Contrat[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "contracts.json")), JsonSerializerOptions.Web);
		Directory.CreateDirectory(dataFolder);
		var builder = WebApplication.CreateSlimBuilder();
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, new Uri(url).Port));
		builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
		var app = builder.Build();

		Contrat Police(HttpRequest r) => contrats.FirstOrDefault(c => c.NumeroPolice == r.Headers["X-Policy-ID"] && c.TypePolice == r.Headers["X-Policy-Type"]);
		IResult Erreur(int code, string message) => Results.Json(new { result = "error", message, error_code = code }, statusCode: code);
		string Dossier(int id) => Path.Combine(dataFolder, "sinistre-" + id);

		app.MapGet("/auto/vehicule", (HttpRequest r) =>
		{
			var c = Police(r);
			if (c == null)
			{
				return Erreur(403, "Police inconnue pour ce type");
			}
			string immat = r.Headers["X-Registration-ID"];
			var v = c.Vehicules.FirstOrDefault(v => v.Immatriculation == immat);
			var surPolice = immat == null || v != null;
			return Results.Json(new
			{
				getInfoVehiculeMobileResponse = new
				{
					IdVehicule = v?.IdVehicule ?? 0,
					code = v?.Code ?? 0,
					commentaire = c.Assistance ?? "",
					designationVehiculeTypeCode = v?.Designation ?? 0,
					c.IdOrganisation,
					idContrats = surPolice ? c.IdContrat : null,
					Statut = new { IsOK = !c.Resilie }
				}
			});
		});

		app.MapPost("/auto/sinistre", async (HttpRequest r) =>
		{
			if (Police(r) == null)
			{
				return Erreur(403, "Police inconnue pour ce type");
			}
			var declaration = await new StreamReader(r.Body).ReadToEndAsync();
			int id;
			lock (contrats)
			{
				id = Directory.GetDirectories(dataFolder, "sinistre-*").Length + 1;
				Directory.CreateDirectory(Dossier(id));
			}
			File.WriteAllText(Path.Combine(Dossier(id), "declaration.json"), declaration);
			return Results.Json(new { CreateDeclarationSinistreResponse = new { IdDeclarationSinistre = id, Statut = new { IsOK = true } } });
		});

		app.MapPost("/auto/document", async (HttpRequest r, int IdDeclarationSinistre) =>
		{
			if (!Directory.Exists(Dossier(IdDeclarationSinistre)))
			{
				return Erreur(404, "Déclaration inconnue");
			}
			var form = await r.ReadFormAsync();
			foreach (var f in form.Files)
			{
				using var fichier = File.Create(Path.Combine(Dossier(IdDeclarationSinistre), f.Name + "-" + Path.GetFileName(f.FileName)));
				await f.CopyToAsync(fichier);
			}
			return Results.Json(new { result = "ok", message = form.Files.Count + " document(s) reçu(s)", error_code = 0 });
		});
		return app;
	}
}
