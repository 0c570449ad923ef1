/*
 * Parses trimmed text in exact MM/dd/yyyy form. Blank or null text gives today, and any other form
 * throws FormatException.
 */
using System;
using System.Globalization;

namespace TradingBL
{
    public static class Functions
    {
        public static DateTime ConvertToDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return DateTime.Today;
            }
            return DateTime.ParseExact(text.Trim(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
