/*
 * Tests the holiday lookup and the Planning grid against a local HTTP listener that plays the
 * holiday service. HolidayListener is a class fixture: it takes a free port, points
 * PlanningHelper.JoursFeriesUrl at it, and answers 2026 and 2027 with two dates each and any other
 * year with 404. The Planning test waits for rows that appear after asynchronous loading, then
 * checks month spans, greyed days and task cells.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Planning;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public sealed class HolidayListener : IDisposable
{
  private readonly HttpListener _listener = new HttpListener();

  public HolidayListener()
  {
    // Binding port 0 lets the system choose a free port, which is read and then released so
    // HttpListener can take it.
    var port = new TcpListener(IPAddress.Loopback, 0);
    port.Start();
    string url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}";
    port.Stop();
    _listener.Prefixes.Add(url + "/");
    _listener.Start();
    // The property is static, so it applies to every PlanningHelper call in the process.
    PlanningHelper.JoursFeriesUrl = url;
    // Serve runs in the background, and the constructor does not wait for it.
    _ = Task.Run(Serve);
  }

  private async Task Serve()
  {
    while (_listener.IsListening)
    {
      var context = await _listener.GetContextAsync();
      // The year is cut out of the path /jours-feries/metropole/{year}.json.
      string year = context.Request.Url.AbsolutePath.Replace("/jours-feries/metropole/", "").Replace(".json", "");
      bool known = year is "2026" or "2027";
      context.Response.StatusCode = known ? 200 : 404;
      // Known years get a JSON map from date to name. Other years get a plain-text body with
      // status 404.
      byte[] body = Encoding.UTF8.GetBytes(known ? $$"""{"{{year}}-05-01": "1er mai", "{{year}}-05-14": "Ascension"}""" : "année inconnue");
      await context.Response.OutputStream.WriteAsync(body);
      context.Response.Close();
    }
  }

  public void Dispose() => _listener.Close();
}

/// <summary>
/// IClassFixture creates one HolidayListener for all tests in this class and disposes it
/// afterwards.
/// </summary>
public class PlanningTests : BunitContext, IClassFixture<HolidayListener>
{
  /// <summary>
  /// Rows for the planning. Planning reads the name and dates through the property names passed as
  /// parameters.
  /// </summary>
  public record Tache(string Nom, DateTime Debut, DateTime Fin, string Color);

  [Fact]
  public async Task IsJourFerieAsksTheServiceForTheYear()
  {
    // The time of day is ignored: 10:00 on 14 May 2027 still matches the listed date.
    Assert.True(await PlanningHelper.IsJourFerie(new DateTime(2027, 5, 14, 10, 0, 0)));
    Assert.False(await PlanningHelper.IsJourFerie(new DateTime(2027, 5, 13)));
    // For an unknown year, the 404 body becomes the JourFerieException message.
    var error = await Assert.ThrowsAsync<JourFerieException>(() => PlanningHelper.IsJourFerie(new DateTime(2031, 1, 1)));
    Assert.Equal("année inconnue", error.Message);
  }

  [Fact]
  public void PlanningShowsMonthsGreyedDaysAndRowsOnceWhenItsParametersComeAgainWhileLoading()
  {
    string edited = null;
    var cut = Render<Planning>(p => p
      .Add(c => c.DateDebut, new DateTime(2026, 4, 29))
      .Add(c => c.DateFin, new DateTime(2026, 5, 15))
      .Add(c => c.Datas, new[]
      {
        new Tache("Analyse", new DateTime(2026, 4, 29), new DateTime(2026, 5, 4), "green"),
        new Tache("Recette", new DateTime(2026, 5, 13), new DateTime(2026, 5, 20), "red")
      })
      .Add(c => c.Bulles, new List<string> { "bulle A" })
      .Add(c => c.NamePropriete, "Nom")
      .Add(c => c.DateDebutPropriete, "Debut")
      .Add(c => c.DateFinPropriete, "Fin")
      .Add(c => c.EditTaskMethod, name => { edited = name; return Task.CompletedTask; }));
    // Rendering again with the same parameters while loading must not duplicate rows, hence the
    // expected count of two.
    cut.Render();
    // Rows appear only after the asynchronous holiday loading, so the test waits up to ten
    // seconds.
    cut.WaitForState(() => cut.FindAll(".planning-body-row").Count == 2, TimeSpan.FromSeconds(10));

    // 29 April to 15 May spans 2 days of April and 15 of May.
    Assert.Equal(new[] { "2", "15" }, cut.FindAll(".planning-header-months th[colspan]").Select(t => t.GetAttribute("colspan")));
    var days = cut.FindAll(".planning-header-case").ToDictionary(t => t.TextContent, t => t.GetAttribute("style"));
    // 17 headers means one per day, counting both ends of the range.
    Assert.Equal(17, days.Count);
    // Greyed days: 1 and 14 May come from the listener, and 2, 3, 9 and 10 May are the weekend
    // days of May 2026.
    Assert.Equal(new[] { "01", "02", "03", "09", "10", "14" }, days.Where(d => d.Value?.Contains("#8c8c8f") == true).Select(d => d.Key));

    var analyse = cut.FindAll(".planning-body-row")[0];
    // In the Analyse row, only the cells at indexes 0, 1 and 2 hold an element.
    Assert.Equal(new[] { 0, 1, 2 }, analyse.QuerySelectorAll("td.planning-body-row-case")
      .Select((td, i) => (td, i)).Where(c => c.td.QuerySelector(".planning-body-element") != null).Select(c => c.i));
    // Bulles is matched to rows by position, so the first row gets bulle A as its title.
    Assert.Equal("bulle A", analyse.QuerySelector(".planning-body-element").GetAttribute("title"));
    var element = cut.FindAll(".planning-body-row")[1].QuerySelector(".planning-body-element");
    // The list has no second entry, so Recette gets no title.
    Assert.Null(element.GetAttribute("title"));
    // The background color comes from the row's Color value.
    Assert.Equal("background-color:red", element.GetAttribute("style"));
    // Clicking an element calls EditTaskMethod with that task's name.
    element.Click();
    Assert.Equal("Recette", edited);
  }
}
