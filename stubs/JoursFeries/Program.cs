/*
 * Stand-in for the public-holiday web service that PlanningHelper.IsJourFerie calls, which cannot be
 * reached here. It answers /jours-feries/metropole/{year}.json with that year's French metropolitan
 * public holidays, {"yyyy-MM-dd": "name", ...}, computed from the date of Easter, to any origin.
 */
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors();

var app = builder.Build();
app.UseCors(cors => cors.AllowAnyOrigin());
app.MapGet("/jours-feries/metropole/{annee:int}.json", (int annee) => JoursFeries(annee));
app.Run();

static Dictionary<string, string> JoursFeries(int annee)
{
  DateTime paques = Paques(annee);
  var jours = new SortedDictionary<DateTime, string>
  {
    [new DateTime(annee, 1, 1)] = "1er janvier",
    [paques.AddDays(1)] = "Lundi de Pâques",
    [new DateTime(annee, 5, 1)] = "1er mai",
    [new DateTime(annee, 5, 8)] = "8 mai",
    [paques.AddDays(39)] = "Ascension",
    [paques.AddDays(50)] = "Lundi de Pentecôte",
    [new DateTime(annee, 7, 14)] = "14 juillet",
    [new DateTime(annee, 8, 15)] = "Assomption",
    [new DateTime(annee, 11, 1)] = "Toussaint",
    [new DateTime(annee, 11, 11)] = "11 novembre",
    [new DateTime(annee, 12, 25)] = "Jour de Noël"
  };
  return jours.ToDictionary(j => j.Key.ToString("yyyy-MM-dd"), j => j.Value);
}

// Gregorian Easter Sunday (Meeus/Jones/Butcher algorithm).
static DateTime Paques(int annee)
{
  int a = annee % 19, b = annee / 100, c = annee % 100, d = b / 4, e = b % 4;
  int f = (b + 8) / 25, g = (b - f + 1) / 3;
  int h = (19 * a + b - d - g + 15) % 30;
  int i = c / 4, k = c % 4;
  int l = (32 + 2 * e + 2 * i - h - k) % 7;
  int m = (a + 11 * h + 22 * l) / 451;
  int n = h + l - 7 * m + 114;
  return new DateTime(annee, n / 31, n % 31 + 1);
}
