namespace ColorPickerUi
{
    // Plot styles the study dialog offers per kind of study (PopulateEnumList); the names are
    // those of CalmeTra.chartTypes1, into which ApplyButtonClick parses the chosen one back.
    internal enum ConditionsType
    {
        Point_High = 1,
        Point_Low,
        Point_Close,
        Point_Open,
        Arrow_High,
        Arrow_Low,
        Arrow_Close,
        Arrow_Open
    }

    internal enum Signals
    {
        Signals = 1,
        Arrow_High,
        Arrow_Low,
        Arrow_Close,
        Arrow_Open
    }

    internal enum SignalRate
    {
        Point_chart = 1,
        Line_chart,
        Span_chart
    }

    internal enum Highest
    {
        Line_chart = 1,
        Point_chart,
        Span_chart
    }

    internal enum Strategy
    {
        Strategy = 1,
        Signals
    }
}
