/*
 * Carries the recipient addresses, subject and message that EmailInput hands to its send callback.
 */
namespace com.evrivo.lib.BlazorComponents.Models.ComponentDatas;

public class EmailComponentData
{
    public IEnumerable<string> EmailAddresses { get; set; }

    public string? Object { get; set; }

    public string? Message { get; set; }
}
