/*
 * Describes one row of an icon menu: label, icon, styling, a parameterless click callback and
 * nested child rows. Each instance gets its own generated Id.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class RowsIconMenuContent
{
    public static readonly string BlankSpace = "rzjMmkKtXAxTgszGpB9hGf4eTP9w8iVA";
    public delegate void OnclickMethodType();

    internal string Id { get; set; } = Guid.NewGuid().ToString();
    public string? Style { get; set; }
    public string? Class { get; set; }
    public string Icon { get; set; } = "";
    public string? Label { get; set; }
    public OnclickMethodType? OnClick { get; set; }
    /// <summary>
    /// Starts as an empty list, so a new row has no children.
    /// </summary>
    public List<RowsIconMenuContent>? SubContent { get; set; } = new();
}
