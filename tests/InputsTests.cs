/*
 * Renders each input component with bUnit, fires input or change events on its element, and checks
 * what ValueChanged receives. Covered inputs are text, numbers, checkboxes, toggles, selects,
 * months, phone numbers and email. Values that fail to parse give null, while a bad phone number
 * reaches OnException and the last good value stays. The select test holds OnChangeAsync open with
 * a TaskCompletionSource to show the value arrives before the handler ends.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Inputs;
using com.evrivo.lib.BlazorComponents.Models.ComponentDatas;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class InputsTests : BunitContext
{
  [Fact]
  public void TextInputBindsTextAndListsItsDataList()
  {
    string value = null;
    var cut = Render<TextInput>(p => p
      .Add(c => c.Value, "a")
      .Add(c => c.ValueChanged, v => value = v)
      .Add(c => c.DataList, new List<string> { "Paris", "Lyon" }));

    // Both the input event while typing and the change event on commit push the text through
    // ValueChanged.
    cut.Find("input").Input("Par");
    Assert.Equal("Par", value);
    cut.Find("input").Change("Paris");
    Assert.Equal("Paris", value);
    // The input's list attribute matches the datalist's id, which ties the suggestions to the
    // field.
    Assert.Equal(cut.Find("input").GetAttribute("list"), cut.Find("datalist").Id);
    // There is one option per DataList entry, in the same order.
    Assert.Equal(new[] { "Paris", "Lyon" }, cut.FindAll("option").Select(o => o.GetAttribute("value")));
  }

  [Fact]
  public void AreaInputEditsTextOrShowsADivWhenReadOnly()
  {
    string value = null;
    var cut = Render<AreaInput>(p => p.Add(c => c.Value, "texte").Add(c => c.ValueChanged, v => value = v));
    cut.Find("textarea").Change("nouveau");
    Assert.Equal("nouveau", value);

    // In read-only mode the text moves to a div with the disabled class, and no textarea is
    // rendered.
    cut.Render(p => p.Add(c => c.ReadOnly, true));
    Assert.Empty(cut.FindAll("textarea"));
    Assert.Equal("texte", cut.Find("div.disabled").TextContent);
  }

  [Fact]
  public void IntInputReadsNumbersAndEmptyAsNull()
  {
    int? value = 0;
    var cut = Render<IntInput>(p => p.Add(c => c.ValueChanged, v => value = v));
    // 1,234 gives 1234, so the comma is not read as a decimal point.
    cut.Find("input").Change("1,234");
    Assert.Equal(1234, value);
    // An empty input event clears the value to null.
    cut.Find("input").Input("");
    Assert.Null(value);
    // 2.5 is not a whole number, so the value becomes null rather than 2 or an exception.
    cut.Find("input").Change("2.5");
    Assert.Null(value);
  }

  [Fact]
  public void LongInputReadsNumbersBeyondInt()
  {
    long? value = null;
    var cut = Render<LongInput>(p => p.Add(c => c.ValueChanged, v => value = v));
    // 9876543210 exceeds int's maximum of 2147483647, so this only passes if parsing goes through
    // long.
    cut.Find("input").Change("9876543210");
    Assert.Equal(9876543210L, value);
  }

  [Fact]
  public void DoubleInputReadsCommaAsDecimalPointAndEmptyAsNull()
  {
    double? value = null;
    var cut = Render<DoubleInput>(p => p.Add(c => c.ValueChanged, v => value = v));
    // 2,5 gives 2.5, so the comma is read as the decimal point.
    cut.Find("input").Change("2,5");
    Assert.Equal(2.5, value);
    // Whitespace alone counts as empty and gives null.
    cut.Find("input").Change(" ");
    Assert.Null(value);
  }

  [Fact]
  public void CheckBoxInputReadsItsCheckedState()
  {
    bool value = false;
    var cut = Render<CheckBoxInput>(p => p.Add(c => c.ValueChanged, v => value = v));
    // Change(true) sends the checked state as a bool.
    cut.Find("input").Change(true);
    Assert.True(value);
    // An empty string reads as unchecked.
    cut.Find("input").Change("");
    Assert.False(value);
  }

  [Fact]
  public void ToggleButtonInputTogglesOnClick()
  {
    bool value = false;
    var cut = Render<ToggleButtonInput>(p => p.Add(c => c.ValueChanged, v => value = v));
    // The off state shows the Désactivé label.
    Assert.Contains("Désactivé", cut.Markup);
    // A click flips false to true.
    cut.Find("div").Click();
    Assert.True(value);
  }

  [Fact]
  public void ToggleSwitchInputTogglesUnlessReadOnly()
  {
    int changes = 0;
    var cut = Render<ToggleSwitchInput>(p => p
      .Add(c => c.Value, true)
      .Add(c => c.ValueChanged, v => changes++)
      .Add(c => c.ReadOnly, true));
    // ReadOnly blocks the click, so ValueChanged is never called.
    cut.Find("div").Click();
    Assert.Equal(0, changes);

    bool value = true;
    // Turning ReadOnly off and swapping the callback lets the same click flip true to false.
    cut.Render(p => p.Add(c => c.ReadOnly, false).Add(c => c.ValueChanged, v => value = v));
    cut.Find("div").Click();
    Assert.False(value);
  }

  [Fact]
  public async Task SelectInputGivesTheChosenTypedValueBeforeItsChangeHandlerEnds()
  {
    // This task stays pending until SetResult, which keeps OnChangeAsync running.
    var handler = new TaskCompletionSource();
    string value = null;
    var items = new[] { new SelectInput<string>.SelectInputItem { Affichage = "Un", Value = "a" }, new() { Affichage = "Deux", Value = "b" } };
    var cut = Render<SelectInput<string>>(p => p
      .Add(c => c.Datas, items)
      .Add(c => c.Value, "b")
      .Add(c => c.ValueChanged, v => value = v)
      .Add(c => c.OnChangeAsync, () => handler.Task));

    // Value b marks the second option as selected.
    Assert.True(cut.FindAll("option")[1].HasAttribute("selected"));
    // The option's own value attribute is sent, whatever form it takes, and the component maps it
    // back to the item's typed Value. The task is not awaited yet.
    var change = cut.Find("select").ChangeAsync(new ChangeEventArgs { Value = cut.FindAll("option")[0].GetAttribute("value") });
    // ValueChanged has already run with a while OnChangeAsync is still pending, so the change task
    // is incomplete.
    Assert.Equal("a", value);
    Assert.False(change.IsCompleted);
    // Completing the handler lets the change finish.
    handler.SetResult();
    await change;
  }

  [Fact]
  public void MonthInputGivesTheFirstDayOfTheChosenMonth()
  {
    DateTime value = default;
    var cut = Render<MonthInput>(p => p.Add(c => c.Value, new DateTime(2024, 7, 15)).Add(c => c.ValueChanged, v => value = v));

    // Month names are French: the third option is mars.
    Assert.Equal("mars", cut.FindAll("select")[0].QuerySelectorAll("option")[2].TextContent);
    // Month 3 gives the first of March in Value's year, 2024. The day 15 is dropped.
    cut.FindAll("select")[0].Change("3");
    Assert.Equal(new DateTime(2024, 3, 1), value);
    // Changing the year keeps the chosen month, giving 2020-03-01.
    cut.FindAll("select")[1].Change("2020");
    Assert.Equal(new DateTime(2020, 3, 1), value);
  }

  [Fact]
  public void TelephoneInputFormatsNumbersAndReportsBadOnes()
  {
    string value = null;
    FormatException error = null;
    var cut = Render<TelephoneInput>(p => p
      .Add(c => c.ValueChanged, v => value = v)
      .Add(c => c.OnException, e => error = e));

    // A national number is read as French and formatted internationally with +33.
    cut.Find("input").Change("0612345678");
    Assert.Equal("+33 6 12 34 56 78", value);
    Assert.Null(error);

    // 12 is not a valid number, so OnException gets the FormatException and the previous formatted
    // value stays.
    cut.Find("input").Change("12");
    Assert.NotNull(error);
    Assert.Equal("+33 6 12 34 56 78", value);
  }

  [Fact]
  public async Task EmailInputChecksItsFieldsThenSendsTheEmail()
  {
    EmailComponentData sent = null;
    var cut = Render<EmailInput>(p => p.Add(c => c.OnClickAsync, e => { sent = e; return Task.CompletedTask; }));
    Task send() => cut.Find(".text-button").ClickAsync(new MouseEventArgs());

    // With every field empty nothing is sent, and each field shows its own error in the order
    // recipient, subject, message.
    await send();
    Assert.Null(sent);
    Assert.Equal(new[] { "Le champ destinataire est vide", "Le champ objet est vide", "Le champ message est vide" },
      cut.FindAll(".email-error").Select(e => e.TextContent));

    // Addresses are split on semicolons, and a single bad address blocks the send.
    cut.FindAll("input")[0].Change("a@b.fr; pas-une-adresse");
    cut.FindAll("input")[1].Change("Objet");
    cut.Find("textarea").Change("Bonjour");
    await send();
    Assert.Null(sent);
    Assert.StartsWith("Un email n'est pas correct", cut.FindAll(".email-error")[0].TextContent);

    // Semicolons without spaces also work, and the addresses keep their order.
    cut.FindAll("input")[0].Change("a@b.fr;c.d@e-f.com");
    await send();
    Assert.Equal(new[] { "a@b.fr", "c.d@e-f.com" }, sent.EmailAddresses);
    Assert.Equal("Objet", sent.Object);
    Assert.Equal("Bonjour", sent.Message);
    // After a successful send the error elements stay but their text is empty.
    Assert.All(cut.FindAll(".email-error"), e => Assert.Equal("", e.TextContent));

    // Clear runs on the dispatcher, and afterwards the inputs carry no value attribute.
    await cut.InvokeAsync(() => cut.Instance.Clear());
    Assert.All(cut.FindAll("input"), i => Assert.Null(i.GetAttribute("value")));
  }
}
