/*
 * Tells whether a date is a public holiday by downloading that year's list from a JSON endpoint
 * under JoursFeriesUrl. It caches each year in a static dictionary shared by all callers, keeping
 * only the keys of the returned date-to-name map and matching them against the date part.
 */
using System.Collections.Concurrent;
using Com.Evrivo.Lib.DateTimeUtils.Models;
using Hydra.Http;
using Hydra.Http.Extents;

namespace com.evrivo.lib.BlazorComponents.Components.Planning;

public static class PlanningHelper
{
    private static ConcurrentDictionary<int, IEnumerable<DateTime>> _joursFeries = new ConcurrentDictionary<int, IEnumerable<DateTime>>();

    private static readonly HttpClient _httpClient = new HttpClient();

    public static string JoursFeriesUrl { get; set; } = "https://calendrier.api.gouv.fr";

    public static async Task<bool> IsJourFerie(DateTime dtDate)
    {
        IEnumerable<DateTime> joursFeriesAnnee;
        // A failed response throws JourFerieException with the response body and caches nothing,
        // so the next call retries. Two concurrent calls for a new year may both fetch, and the
        // last write wins.
        if(!PlanningHelper._joursFeries.TryGetValue(dtDate.Year, out joursFeriesAnnee))
        {
            RequestBuilder request = RequestBuilder.Create()
                .SetUrl($"{PlanningHelper.JoursFeriesUrl}/jours-feries/metropole/{dtDate.Year}.json");
            using var response = await HttpClientExtent.SendAsync(PlanningHelper._httpClient, request.Build(), default);
            if(!response.IsSuccessStatusCode)
            {
                throw new JourFerieException(await response.ReadContentAsString());
            }
            var data = await response.ReadJsonContent<Dictionary<DateTime, string>>();
            joursFeriesAnnee = PlanningHelper._joursFeries[dtDate.Year] = data.Keys;
        }

        return joursFeriesAnnee.Contains(dtDate.Date);
    }
}

public class JourFerieException : Exception
{
    public JourFerieException()
    {

    }

    public JourFerieException(string message)
         : base(message)
    {
    }
}
