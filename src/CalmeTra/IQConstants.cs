namespace CalmeTra
{
    /// <summary>
    /// Display formats of the alert windows.
    /// </summary>
    internal static class IQConstants
    {
        public const string strDateTFormat = "dd/MM/yyyy HH:mm:ss";
        public const string strNumberFormat = "0.00";
    }

    /// <summary>
    /// Price scale of an exchange segment ('C' currency rates carry four decimals).
    /// </summary>
    internal enum RateTypes
    {
        FIXED_FOUR_DECIMAL = 'C',
    }

    internal static class Helper
    {
        public const int RATE_MULTIPLIER = 100;
    }
}
