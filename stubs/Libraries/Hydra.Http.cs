/*
 * Stand-in for the Hydra.Http library, which no registry serves: the request builder and the
 * HttpClient and response extents that PlanningHelper calls, on top of System.Net.Http.
 */
using System.Net.Http.Json;

namespace Hydra.Http
{
  public class RequestBuilder
  {
    private string _url;

    public static RequestBuilder Create() => new RequestBuilder();

    public RequestBuilder SetUrl(string url)
    {
      _url = url;
      return this;
    }

    public HttpRequestMessage Build() => new HttpRequestMessage(HttpMethod.Get, _url);
  }
}

namespace Hydra.Http.Extents
{
  public static class HttpClientExtent
  {
    public static Task<HttpResponseMessage> SendAsync(HttpClient client, HttpRequestMessage request, CancellationToken token)
    {
      return client.SendAsync(request, token);
    }

    public static Task<string> ReadContentAsString(this HttpResponseMessage response)
    {
      return response.Content.ReadAsStringAsync();
    }

    public static Task<T> ReadJsonContent<T>(this HttpResponseMessage response)
    {
      return response.Content.ReadFromJsonAsync<T>();
    }
  }
}
