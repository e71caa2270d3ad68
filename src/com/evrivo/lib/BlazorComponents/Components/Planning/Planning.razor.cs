/*
 * Draws a planning table whose columns are time slots from DateDebut to DateFin in steps of a day,
 * an hour or a minute, and whose rows are the items of Datas, read by reflection. Each parameter
 * set rebuilds the base slots, then one row per item with its own slot copies, then the per-month
 * day counts, and BuildRenderTree draws from these lists. Weekend and holiday slots are greyed,
 * today is tinted, and clicks on a title or bar call EditTaskMethod.
 */
using Com.Evrivo.Lib.DateTimeUtils.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Planning;

public class Planning: ComponentBase
{
    [Parameter] public DateTime DateDebut { get; set; }

    [Parameter] public DateTime DateFin { get; set; }

    [Parameter] public UnitePlanning Unite { get; set; }

    [Parameter] public string ElementText { get; set; }

    /// <summary>
    /// Each item must expose the properties named by NamePropriete, DateDebutPropriete and
    /// DateFinPropriete, with both dates as DateTime, plus a property literally named Color. A
    /// missing property or a null value throws during GenerateRowPlanning.
    /// </summary>
    [Parameter] public IEnumerable<Object> Datas { get; set; }

    /// <summary>
    /// Bubble texts are matched to Datas by position and shown as the tooltip of a row's bars. A
    /// null list throws in GenerateRowPlanning.
    /// </summary>
    [Parameter] public List<string> Bulles { get; set; }

    [Parameter] public EditTaskMethodHandler EditTaskMethod { get; set; }

    [Parameter] public string DateDebutPropriete { get; set; }

    [Parameter] public string DateFinPropriete { get; set; }

    [Parameter] public string NamePropriete { get; set; }

    [Parameter] public string SizeColumns { get; set; }

    public enum UnitePlanning
    {
        Jour,
        Heure,
        Minute
    }

    /// <summary>
    /// Receives the row's name, not the data object, from clicks on the row title and on its bars.
    /// </summary>
    public delegate Task EditTaskMethodHandler(string name);

    #region variables

    private List<CasePlanning> _baseCasePlanning = new List<CasePlanning>();

    private List<RowPlanning> _rowPlanning = new List<RowPlanning>();

    private List<int> _daysInMonth = new List<int>();

    #endregion

    /// <summary>
    /// GenerateRowPlanning copies _baseCasePlanning, so GenerateCasePlanning must run first; the
    /// other way round, rows would be built from the previous parameters' slots.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await this.GenerateCasePlanning();
        await this.GenerateRowPlanning();
        this.DaysInMonth(this.DateDebut, this.DateFin);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", " max-height:100%; overflow:scroll; border:1px solid black; width:100%; text-overflow:clip");
        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "class", "table table-bordered");

        builder.OpenElement(4, "thead");
        builder.AddAttribute(5, "class", "planning-header-months");
        builder.OpenElement(6, "tr");
        builder.AddMarkupContent(7, "<th class=\"planning-header-title\" style=\"background-color:white\"></th>");
        // One cell per month counted by DaysInMonth, spanning that many columns and named from
        // DateDebut plus c months in the current culture. The spans total a day count, which
        // matches the slot columns only when Unite is Jour.
        for(int c = 0; c < this._daysInMonth.Count; c++)
        {
            builder.OpenElement(8, "th");
            builder.AddAttribute(9, "colspan", this._daysInMonth[c]);
            builder.AddAttribute(10, "id", "header");
            builder.AddAttribute(11, "class", "text-center");
            builder.AddAttribute(12, "style", "font-size: small");
            builder.AddContent(13, this.DateDebut.AddMonths(c).ToString("MMMM").ToUpperInvariant());
            builder.CloseElement();
        }
        builder.AddMarkupContent(14, "<th class=\"planning-header-title\"></th>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(15, "thead");
        builder.AddAttribute(16, "class", "planning-header");
        builder.OpenElement(17, "tr");
        builder.OpenElement(18, "th");
        builder.AddAttribute(19, "class", "planning-header-title");
        builder.AddAttribute(20, "style", "background-color:white");
        builder.AddContent(21, this.ElementText);
        builder.CloseElement();
        foreach(CasePlanning casePlanning in this._baseCasePlanning)
        {
            DateTime now = DateTime.Now;
            DateTime day = casePlanning.DateDebut;
            string caseStyle;
            string caseClass;
            // Branch order matters. Today comes first. Mondays keep their day number visible and
            // are grey only if a holiday. Weekends and other holidays are greyed, and the
            // remaining weekdays get the hidden-number class. So a holiday Monday is grey but
            // still visible.
            if(day.Date == now.Date)
            {
                caseStyle = "background-color: rgba(255,220,40,.2);";
                caseClass = "planning-header-case-now";
            }
            else if(day.DayOfWeek == DayOfWeek.Monday)
            {
                caseStyle = casePlanning.IsJourFerie ? "background-color : #8c8c8f;" : "";
                caseClass = "planning-header-case-visible";
            }
            else if(day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday || casePlanning.IsJourFerie)
            {
                caseStyle = "background-color: #8c8c8f;";
                caseClass = "planning-header-case-end";
            }
            else
            {
                caseStyle = null;
                caseClass = "planning-header-case-hidden";
            }

            builder.OpenElement(22, "th");
            builder.AddAttribute(23, "class", "planning-header-case");
            if(caseStyle != null)
            {
                builder.AddAttribute(24, "style", caseStyle);
            }
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", caseClass);
            builder.AddContent(27, day.ToString("dd"));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.AddMarkupContent(28, "<th class=\"planning-header-case-hidden\"></th>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(29, "tbody");
        builder.AddAttribute(30, "class", "planning-body");
        foreach(RowPlanning rowPlanning in this._rowPlanning)
        {
            // Items starting after DateFin get no row. Items that ended before DateDebut still get
            // a row, with no bars.
            if(rowPlanning.DateDebut > this.DateFin)
            {
                continue;
            }

            builder.OpenElement(31, "tr");
            builder.AddAttribute(32, "class", "planning-body-row");
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "class", "planning-body-row-title");
            builder.AddAttribute(35, "style", "background-color:white; cursor:pointer;");
            builder.AddAttribute(36, "title", rowPlanning.Name);
            // foreach gives a fresh rowPlanning per iteration, so each captured lambda reports its
            // own row's name.
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.EditTaskMethod.Invoke(rowPlanning.Name)));
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "body-row-title");
            builder.AddAttribute(40, "style", "width: 300px; text-overflow:clip; overflow:hidden");
            builder.AddContent(41, rowPlanning.Name);
            builder.CloseElement();
            builder.CloseElement();

            foreach(CasePlanning casePlanning in rowPlanning.CasePlannings)
            {
                DateTime day = casePlanning.DateDebut;
                // Weekend and holiday slots are drawn as empty grey cells even when the item
                // covers them, so no bar shows there.
                if(day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday || casePlanning.IsJourFerie)
                {
                    builder.AddMarkupContent(42, "<td style=\"background-color: #8c8c8f;\"></td>");
                    continue;
                }

                DateTime now = DateTime.Now;
                builder.OpenElement(43, "td");
                builder.AddAttribute(44, "class", "planning-body-row-case");
                if(day.Date == now.Date)
                {
                    builder.AddAttribute(45, "style", "background-color: rgba(255,220,40,.2);");
                }
                // A slot holds at most one element, added by GenerateRowPlanning, so this draws
                // one bar when the item covers the slot's start. The row colour is concatenated
                // into the style as given.
                foreach(ElementPlanning element in casePlanning.ElementPlannings)
                {
                    builder.OpenElement(46, "div");
                    builder.AddAttribute(47, "class", "planning-body-element");
                    builder.AddAttribute(48, "title", rowPlanning.Bulles);
                    builder.AddAttribute(49, "style", "background-color:" + rowPlanning.Color);
                    builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.EditTaskMethod.Invoke(rowPlanning.Name)));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.AddMarkupContent(51, "<td></td>");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    #region methods

    /// <summary>
    /// Builds back-to-back slots [i, i + duree) from DateDebut while i is not after DateFin, so the
    /// last slot may run past DateFin. With Jour and DateFin two days after DateDebut, both at
    /// midnight, there are three slots. An unknown Unite throws.
    /// </summary>
    private async Task GenerateCasePlanning()
    {
        List<CasePlanning> casePlannings = new List<CasePlanning>();
        TimeSpan duree;
        switch(this.Unite)
        {
            case UnitePlanning.Jour:
                duree = new TimeSpan(1, 0, 0, 0);
                break;
            case UnitePlanning.Heure:
                duree = new TimeSpan(0, 1, 0, 0);
                break;
            case UnitePlanning.Minute:
                duree = new TimeSpan(0, 0, 1, 0);
                break;
            default:
                throw new Exception();
        }
        // _datefin starts as DateFin only to fill the declaration; the body sets it to i + duree
        // before it becomes the next i.
        for(DateTime i = this.DateDebut, _datefin = this.DateFin; i <= this.DateFin; i = _datefin)
        {
            _datefin = i.Add(duree);
            casePlannings.Add(await CasePlanning.Init(i, _datefin));
        }
        this._baseCasePlanning = casePlannings;
    }

    private async Task GenerateRowPlanning()
    {
        List<RowPlanning> rowPlannings = new List<RowPlanning>();
        int index = 0;
        foreach(object item in this.Datas)
        {
            Type type = item.GetType();
            string name = type.GetProperty(this.NamePropriete).GetValue(item).ToString();
            string color = type.GetProperty("Color").GetValue(item).ToString();
            DateTime datedebut = (DateTime)type.GetProperty(this.DateDebutPropriete).GetValue(item);
            DateTime datefin = (DateTime)type.GetProperty(this.DateFinPropriete).GetValue(item);
            // Bubbles are taken by position, and index stops at Bulles' length, so later items get
            // null from ElementAtOrDefault. With two bubbles and three items, the third gets null.
            string bulle = this.Bulles.ElementAtOrDefault(index);

            if(index < this.Bulles.Count())
            {
                index++;
            }

            RowPlanning row = new RowPlanning()
            {
                Name = name,
                CasePlannings = new List<CasePlanning>(),
                DateDebut = datedebut,
                DateFin = datefin,
                Bulles = bulle,
                Color = color
            };

            DateTimeRange rangeData = new DateTimeRange(datedebut, datefin);

            foreach(CasePlanning casePlanningBase in this._baseCasePlanning)
            {
                // Each row gets new slot objects because elements are added per row. This repeats
                // the holiday lookup for every slot, served from the cache once the year is
                // fetched.
                CasePlanning casePlanning = await CasePlanning.Init(casePlanningBase.DateDebut, casePlanningBase.DateFin);
                row.CasePlannings.Add(casePlanning);
                DateTimeRange rangeCasePlanning = new DateTimeRange(casePlanning.DateDebut, casePlanning.DateFin);
                // Only the slot's start is tested, so with Jour units an item running from 10:00
                // to 14:00 marks no slot, because that day's slot starts at 00:00.
                if(rangeData.IsInRange(rangeCasePlanning.Start))
                {
                    casePlanning.ElementPlannings.Add(new ElementPlanning() { Name = name });
                }
            }
            rowPlannings.Add(row);
        }
        this._rowPlanning = rowPlannings;
    }

    /// <summary>
    /// Counts the calendar days from dateDebut to dateFin inclusive, ignoring times, with one entry
    /// per month touched. A range covering the last 4 days of January, a 28-day February and the
    /// first 2 days of March yields [4, 28, 2].
    /// </summary>
    private void DaysInMonth(DateTime dateDebut, DateTime dateFin)
    {
        this._daysInMonth = new List<int>();
        DateTime tempDay = dateDebut;

        while(tempDay.Year <= dateFin.Year)
        {
            int tmpMaxValue = (tempDay.Year == dateFin.Year) ? dateFin.Month : 12;

            while(tempDay.Month <= tmpMaxValue)
            {
                int count = 0;
                int tempMonth = tempDay.Month;
                while(tempDay.Month == tempMonth && tempDay.Date <= dateFin.Date)
                {
                    count++;
                    tempDay = tempDay.AddDays(1);
                }
                this._daysInMonth.Add(count);
                // Breaking after each month returns control to the outer loop, which recomputes
                // the month limit for tempDay's year. At a December-to-January rollover neither
                // test holds, and the inner loop goes on with January.
                if(tempDay.Month > tempMonth || tempDay.Date > dateFin.Date)
                {
                    break;
                }
            }

            if(tempDay.Date > dateFin.Date)
            {
                break;
            }
        }
    }

    #endregion

    #region class

    /// <summary>
    /// Per-item render model: name, colour, bubble text and date range, plus one slot per base
    /// slot, holding an element where the item covers that slot.
    /// </summary>
    private class RowPlanning
    {
        public string Name { get; set; }

        public List<CasePlanning> CasePlannings { get; set; }
        public List<Object> meres;
        public List<Object> filles;


        public DateTime DateDebut { get; set; }
        public DateTime DateFin { get; set; }
        public string Bulles;        
        public string Color { get; set; }
        
    }

    private class CasePlanning
    {
        public DateTime DateDebut { get; set; }

        public DateTime DateFin { get; set; }

        public List<ElementPlanning> ElementPlannings { get; set; }

        public bool IsJourFerie { get; set; }

        private CasePlanning(DateTime dateDebut, DateTime dateFin)
        {
            this.DateDebut = dateDebut;
            this.DateFin = dateFin;
            this.ElementPlannings = new List<ElementPlanning>();
        }

        /// <summary>
        /// Creation is async because the holiday flag comes from PlanningHelper. Only the start
        /// date is checked, so with hourly slots every hour of a holiday is flagged.
        /// </summary>
        public static async Task<CasePlanning> Init(DateTime dateDebut, DateTime dateFin)
        {
            CasePlanning casePlanning = new CasePlanning(dateDebut, dateFin);
            casePlanning.IsJourFerie = await PlanningHelper.IsJourFerie(dateDebut);
            return casePlanning;
        }
    }

    private class ElementPlanning
    {
        public string Name { get; set; }

        public bool Past { get; set; }
    }

    #endregion
}
