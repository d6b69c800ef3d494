using System.Globalization;

public static class HelperUtil
{
    /// <summary>
    /// The number with thousands separators, e.g. 1,234,567, whatever the machine's culture.
    /// </summary>
    public static string GetNumberString(uint number)
    {
        return number.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
