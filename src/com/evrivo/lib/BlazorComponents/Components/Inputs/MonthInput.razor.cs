/*
 * Lets the user pick a month and a year with two SelectInput<int> drop-downs, and exposes the
 * choice in Value as the first day of that month. A pick writes through the private month or year
 * setter, which rebuilds Value from the two stored fields. SelectInput runs OnChangeAsync after
 * its own ValueChanged, so the lambda passed here reports the already-updated date to the parent
 * through ValueChanged. An incoming Value parameter keeps only its year and month and drops the
 * day and time.
 */
using Com.Evrivo.Lib.DateTimeUtils.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class MonthInput : ComponentBase
{
    /// <summary>
    /// Both fields start at the current UTC year and month until a Value parameter overrides them.
    /// </summary>
    int _year = DateTime.UtcNow.Year;
    int _month = DateTime.UtcNow.Month;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Disabled ? "disabled-container-month-input" : "container-month-input");

        builder.OpenComponent<SelectInput<int>>(3);
        builder.AddAttribute(4, "Disabled", Disabled);
        builder.AddAttribute(5, "SelectClass", "select-month-input");
        // months and years are computed properties, so both option lists are rebuilt on every
        // render.
        builder.AddAttribute(6, "Datas", (IEnumerable<SelectInput<int>.SelectInputItem>)months);
        builder.AddAttribute(7, "OnChangeAsync", new SelectInput<int>.OnChangeMethodAsync(() => ValueChanged.InvokeAsync(Value)));
        builder.AddAttribute(8, "Value", month);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, value => month = value));
        builder.CloseComponent();

        builder.AddMarkupContent(10, "\n    ");

        builder.OpenComponent<SelectInput<int>>(11);
        builder.AddAttribute(12, "Disabled", Disabled);
        builder.AddAttribute(13, "SelectClass", "select-month-input");
        builder.AddAttribute(14, "Datas", (IEnumerable<SelectInput<int>.SelectInputItem>)years);
        builder.AddAttribute(15, "OnChangeAsync", new SelectInput<int>.OnChangeMethodAsync(() => ValueChanged.InvokeAsync(Value)));
        builder.AddAttribute(16, "Value", year);
        builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<int>(this, value => year = value));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private int year
    {
        get
        {
            return _year;
        }
        set
        {
            _year = value;
            SetValue();
        }
    }

    private int month
    {
        get
        {
            return _month;
        }
        set
        {
            _month = value;
            SetValue();
        }
    }

    private void SetValue()
    {
        // Assigning Value passes the date through its setter, which only stores the same year and
        // month again.
        Value = new DateTime(_year, _month, 1);
    }

    private List<SelectInput<int>.SelectInputItem> months
    {
        get
        {
            List<SelectInput<int>.SelectInputItem> list = new List<SelectInput<int>.SelectInputItem>();

            for (int i = 1; i <= 12; i++)
            {
                list.Add(new() { Value = i, Affichage = i.GetNameMonth() });
            }

            return list;
        }
    }

    private List<SelectInput<int>.SelectInputItem> years
    {
        get
        {
            List<SelectInput<int>.SelectInputItem> list = new List<SelectInput<int>.SelectInputItem>();

            // Offers 1900 through ten years past the current UTC year. A Value outside that range
            // still renders, but no option is marked selected.
            for (int y = 1900; y <= DateTime.UtcNow.Year + 10; y++)
            {
                list.Add(new() { Value = y, Affichage = y.ToString() });
            }

            return list;
        }
    }

    [Parameter]
    public DateTime Value { 
        get
        {
            // Built from the fields on each read, so the day is the 1st and the time is midnight.
            return new DateTime(year, month, 1);
        }
        set
        {
            _year = value.Year;
            _month = value.Month;
        }
    }

    [Parameter]
    public EventCallback<DateTime> ValueChanged { get; set; }

    [Parameter]
    public bool Disabled { get; set; }
}
