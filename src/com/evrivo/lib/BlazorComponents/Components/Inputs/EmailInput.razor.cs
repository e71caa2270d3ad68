/*
 * Renders a recipients / subject / message email form with a send button and an error line above
 * each field, and passes the entered data to the caller's OnClickAsync delegate as an
 * EmailComponentData. Each child input writes its text back into the matching parameter through
 * its ValueChanged callback, so Destinataires, Object and Message hold what the user typed. A
 * click first runs checkData, which resets and refills the three error strings. Only when
 * checkData reports no error are the recipients split and the callback awaited. Clear calls into
 * child references that are captured during rendering, so it needs at least one render to have
 * happened.
 */
using com.evrivo.lib.BlazorComponents.Components.Buttons;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.RegularExpressions;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class EmailInput : ComponentBase
{
    [Parameter]
    public string? Destinataires { get; set; }

    [Parameter]
    public string? Object { get; set; }

    [Parameter]
    public string? Message { get; set; }

    [Parameter]
    public OnClickMethodAsync? OnClickAsync { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match elements across renders. Each
    /// of the three field blocks has the same shape: a title, an error div fed by its error string,
    /// and the input with its reference capture.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "email-main-container");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "email-child-container");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "email-title-champ-container");
        builder.AddMarkupContent(6, "<div>Destinataires :</div>\n            ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "email-error");
        builder.AddContent(9, _errorDestinataire);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n        ");
        builder.OpenComponent<TextInput>(11);
        builder.AddAttribute(12, "Class", "input-email");
        builder.AddAttribute(13, "Placeholder", "Ajouter un destinataire (ex: no-reply@company.example)");
        builder.AddAttribute(14, "Value", Destinataires);
        builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Destinataires = value));
        // Clear calls this captured reference later. It stays null until this part of the tree has
        // rendered.
        builder.AddComponentReferenceCapture(16, component => _textInputEmails = (TextInput)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(17, "\n    ");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "email-child-container");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "email-title-champ-container");
        builder.AddMarkupContent(22, "<div>Objet :</div>\n            ");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "email-error");
        builder.AddContent(25, _errorObject);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(26, "\n        ");
        builder.OpenComponent<TextInput>(27);
        builder.AddAttribute(28, "Class", "input-email");
        builder.AddAttribute(29, "Placeholder", "Ajouter un objet");
        builder.AddAttribute(30, "Value", Object);
        builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Object = value));
        builder.AddComponentReferenceCapture(32, component => _textInputObject = (TextInput)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(33, "\n    ");
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "email-child-container email-message-container");
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "email-title-champ-container");
        builder.AddMarkupContent(38, "<div>Message :</div>\n            ");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "email-error");
        builder.AddContent(41, _errorMessage);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(42, "\n        ");
        builder.OpenComponent<AreaInput>(43);
        builder.AddAttribute(44, "Class", "input-email");
        builder.AddAttribute(45, "Style", "height:100%;resize: none;");
        builder.AddAttribute(46, "Placeholder", "Contenu du mail ...");
        builder.AddAttribute(47, "Value", Message);
        builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Message = value));
        builder.AddComponentReferenceCapture(49, component => _areaInputMessage = (AreaInput)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(50, "\n    ");
        builder.OpenComponent<TextButton>(51);
        builder.AddAttribute(52, "Class", "EmailBtnSend");
        builder.AddAttribute(53, "OnClick", EventCallback.Factory.Create(this, Click));
        builder.AddAttribute(54, "Text", "Envoyer");
        builder.CloseComponent();

        builder.CloseElement();
    }

    private async Task Click()   
    {
        // checkData returns true on failure. In that case the click only re-renders so the new
        // error texts appear, and the callback is not invoked.
        if (checkData())
        {
            await UpdateView();
            return;
        }

        IEnumerable<string> listEmail = Destinataires!.Split(";", StringSplitOptions.TrimEntries);

        EmailComponentData email = new EmailComponentData() { EmailAddresses = listEmail, Object = Object, Message = Message };

        if (OnClickAsync is not null) await OnClickAsync(email);

        await UpdateView();
    }

    private string? _errorDestinataire;
    private string? _errorObject;
    private string? _errorMessage;

    /// <summary>
    /// Returns true when at least one field failed, not when the data is valid. All three messages
    /// are cleared first so a field fixed since the last click loses its old error. Every field is
    /// checked even after a failure, so all errors show together.
    /// </summary>
    private bool checkData()
    {
        _errorDestinataire = "";
        _errorObject = "";
        _errorMessage = "";

        bool error = false;

        if (string.IsNullOrWhiteSpace(Destinataires))
        {
            _errorDestinataire = "Le champ destinataire est vide";
            error = true;
        }

        else
        {
            Regex regexEmail = new Regex(@"^((([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+); *)*)(([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+))$");
            // Line breaks are stripped and written back into the parameter, so the split in Click
            // works on the cleaned string.
            Destinataires = Destinataires.Replace("\n", "");

            if (!regexEmail.Match(Destinataires).Success)
            {
                _errorDestinataire = "Un email n'est pas correct ou les emails ne sont pas séparé par un \";\"";
                error = true;
            }
        }

        if (string.IsNullOrWhiteSpace(Object))
        {
            _errorObject = "Le champ objet est vide";
            error = true;
        }

        if (string.IsNullOrWhiteSpace(Message))
        {
            _errorMessage = "Le champ message est vide";
            error = true;
        }

        return error;
    }


    /// <summary>
    /// StateHasChanged only queues a render. The short awaited delay yields so the render can run
    /// before the caller continues.
    /// </summary>
    public async Task UpdateView()
    {
        StateHasChanged();
        await Task.Delay(1);
    }

    private TextInput? _textInputEmails;
    private TextInput? _textInputObject;
    private AreaInput? _areaInputMessage;

    /// <summary>
    /// Empties the three children through their captured references and then re-renders. Each
    /// reference uses the null-forgiving operator, so this is meant to be called after the
    /// component has rendered.
    /// </summary>
    public async Task Clear()
    {
        await _textInputEmails!.Clear();
        await _textInputObject!.Clear();
        await _areaInputMessage!.Clear();

        await UpdateView();
    }
    /// <summary>
    /// Send callback signature. It receives the split recipients, the subject and the message once
    /// validation passes.
    /// </summary>
    public delegate Task OnClickMethodAsync(EmailComponentData emailComponentData);
}
