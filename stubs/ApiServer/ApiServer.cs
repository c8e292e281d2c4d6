// Replacement for the app's REST server (the paths of src/Services/AppContent.cs), bound to a
// loopback address. Its data is seeded from seed.json beside it; registrations and created form
// entries are kept in memory until it stops.
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    public class Server : IAsyncDisposable
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";
        const string Api = "/DraderexPublish/api/";

        readonly WebApplication app;

        /// <summary>The data the server answers from, with what it stored.</summary>
        public Seed Data { get; }

        /// <summary>The address it listens on, with the port it got.</summary>
        public string Url => app.Urls.First();

        Server(string url)
        {
            Data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            app = builder.Build();
            Map();
        }

        /// <summary>Starts a server on the given loopback URL (port 0: a free port).</summary>
        public static Server Start(string url)
        {
            var server = new Server(url);
            server.app.StartAsync().GetAwaiter().GetResult();
            return server;
        }

        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? args[0] : DefaultUrl);
            Console.WriteLine("ApiServer on " + (args.Length > 0 ? args[0] : DefaultUrl));
            server.app.Run();
        }

        public ValueTask DisposeAsync() => app.DisposeAsync();

        void Map()
        {
            app.MapGet(Api + "FillCountries", () => new { data = Data.Countries });
            app.MapGet(Api + "FillCities", (int countryId) =>
                new { data = Data.Cities.Where(c => c.CountryId == countryId).Select(c => new { c.Id, c.Name }) });
            app.MapGet(Api + "FillArea", (int cityId) =>
                new { data = Data.Areas.Where(a => a.CityId == cityId).Select(a => new { a.Id, a.Name }) });
            app.MapGet(Api + "GetLookUpByConnectedBy", (int connectedBy) =>
                new { data = Data.LookUps.Where(l => l.ConnectedBy == connectedBy).Select(l => new { l.Id, l.Name, l.Val }) });
            app.MapGet(Api + "GetAllLocation", (int typeId, int countryId, int cityId, int areaId, string religion) =>
                new
                {
                    data = Data.Places.Where(p => p.TypeId == typeId && p.CountryId == countryId && p.CityId == cityId
                            && (areaId == 0 || p.AreaId == areaId)
                            && (string.IsNullOrEmpty(religion) || p.Religion == bool.Parse(religion)))
                        .Select(p => new { p.Id, p.Name, p.Gps })
                });
            app.MapGet(Api + "GetAllLocationByNearBy", (int typeId) =>
                Data.Addresses.Where(a => a.TypeId == typeId).Select(a => new { a.Id, a.Address1, a.GPS }));

            app.MapPost(Api + "Login", (Subscriber login) =>
            {
                lock (Data)
                {
                    var user = Data.Subscribers.FirstOrDefault(s =>
                        (s.Username == login.Username || s.Email == login.Username) && s.Password == login.Password);
                    return user == null ? Results.Unauthorized() : Results.Ok(new { user.Id, user.Username });
                }
            });
            app.MapPost(Api + "Register", (Request<Subscriber> request) =>
            {
                var subscriber = request.model;
                lock (Data)
                {
                    if (Data.Subscribers.Any(s => string.Equals(s.Username, subscriber.Username, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(s.Email, subscriber.Email, StringComparison.OrdinalIgnoreCase)))
                        return new { Result = false, Message = "This username or email is already registered" };
                    subscriber.Id = Data.Subscribers.Count + 1;
                    Data.Subscribers.Add(subscriber);
                }
                return new { Result = true, Message = (string)null };
            });

            app.MapGet(Api + "GetLookUpImageSlider", () =>
            {
                object Kind(string kind) => Data.Forms.Where(f => f.Kind == kind).Select(f => new { f.Id, f.Name, f.Image });
                return new { dataNaay = Kind("naay"), dataMusharca = Kind("musharca"), dataShaker = Kind("shaker") };
            });
            app.MapGet(Api + "GetFormTemplateByFormIdAsData", (int formId, int userId) =>
                Data.Forms.Where(f => f.Id == formId).SelectMany(f => f.Fields));
            app.MapPost(Api + "PreViewInfoWithTemplate", (Request<List<FormEntry>> request) =>
            {
                var form = Data.Forms.FirstOrDefault(f => request.model?.Count > 0 && f.Id == request.model[0].FormId);
                if (form == null)
                    return Results.NotFound();
                var text = request.model.Aggregate(form.Template, (t, e) => t.Replace("{" + e.FormLayoutId + "}", e.ControlDate));
                return Results.Ok(new { PreViewTemplate = new { Text = text } });
            });
            app.MapPost(Api + "Create", (Request<List<FormEntry>> request) =>
            {
                if (!(request.model?.Count > 0))
                    return Results.BadRequest();
                lock (Data)
                    Data.Entries.AddRange(request.model);
                return Results.Ok(new { Result = true });
            });
        }
    }

    public class Request<T>
    {
        public T model { get; set; }
    }

    public class Seed
    {
        public List<Named> Countries { get; set; }
        public List<City> Cities { get; set; }
        public List<Area> Areas { get; set; }
        public List<LookUp> LookUps { get; set; }
        public List<Place> Places { get; set; }
        public List<NearbyAddress> Addresses { get; set; }
        public List<Form> Forms { get; set; }
        public List<Subscriber> Subscribers { get; set; } = new();
        public List<FormEntry> Entries { get; set; } = new();
    }

    public class Named
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class City : Named
    {
        public int CountryId { get; set; }
    }

    public class Area : Named
    {
        public int CityId { get; set; }
    }

    public class LookUp : Named
    {
        public int ConnectedBy { get; set; }
        public string Val { get; set; }
    }

    public class Place : Named
    {
        public string Gps { get; set; }
        public int TypeId { get; set; }
        public int CountryId { get; set; }
        public int CityId { get; set; }
        public int AreaId { get; set; }
        public bool? Religion { get; set; }
    }

    public class NearbyAddress
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public string Address1 { get; set; }
        public string GPS { get; set; }
    }

    public class Form : Named
    {
        public string Kind { get; set; }
        public string Image { get; set; }
        public string Template { get; set; }
        public List<Field> Fields { get; set; }
    }

    public class Field : Named
    {
        public int FormId { get; set; }
        public int BranchId { get; set; }
        public int OfficeId { get; set; }
        public int GroupId { get; set; }
        public int ControlTypeId { get; set; }
    }

    public class Subscriber
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string MobileNo { get; set; }
        public string Password { get; set; }
        public string Gender { get; set; }
        public bool Religion { get; set; }
        public int CountryId { get; set; }
        public int CityId { get; set; }
        public bool AcceptTerms { get; set; }
        public DateTime CreationDate { get; set; }
    }

    public class FormEntry
    {
        public int FormId { get; set; }
        public int FormLayoutId { get; set; }
        public int ControlId { get; set; }
        public int BranchId { get; set; }
        public int OfficeId { get; set; }
        public int GroupId { get; set; }
        public string ControlDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
