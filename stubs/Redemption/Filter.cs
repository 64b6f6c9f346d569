// Stand-in for the Redemption library (a COM library over Outlook's MAPI); this is NOT the real product.
// Written from its callers in src/. This file: the restriction that Items.Find takes, in the forms the
// callers write: "[Property] = 'value'" joined by "and" ('' inside a value stands for one quote).
// Dates compare to the minute, as Outlook's Find does; text compares without regard to case.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Redemption
{
    internal static class Filter
    {
        internal sealed class Condition
        {
            internal string Property;
            internal string Operator;
            internal string Value;
        }

        private static readonly string[] s_dateFormats =
        {
            "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-M-d H:m:s", "yyyy-M-d",
            "yyyy-MM-dd'T'HH:mm:ss", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy hh:mm:ss tt", "MM/dd/yyyy hh:mm tt", "MM/dd/yyyy",
        };

        internal static List<Condition> Parse(string filter)
        {
            List<Condition> conditions = new List<Condition>();
            string text = filter ?? "";
            int i = 0;
            while (true)
            {
                SkipSpaces(text, ref i);
                if (i >= text.Length) break;
                if (conditions.Count > 0)
                {
                    // Conditions can only be joined by "and" here, so a filter using "or", "not"
                    // or parentheses throws, whereas Redemption's Find accepts Outlook's fuller
                    // restriction syntax, which allows them.
                    if (string.Compare(text, i, "and", 0, 3, StringComparison.OrdinalIgnoreCase) != 0)
                        throw Bad(filter, "\"and\" expected at " + i);
                    i += 3;
                    SkipSpaces(text, ref i);
                }
                if (i >= text.Length || text[i] != '[') throw Bad(filter, "\"[\" expected at " + i);
                int close = text.IndexOf(']', i);
                if (close < 0) throw Bad(filter, "\"]\" missing");
                Condition condition = new Condition { Property = text.Substring(i + 1, close - i - 1).Trim() };
                i = close + 1;
                SkipSpaces(text, ref i);
                string[] operators = { "<>", ">=", "<=", "=", "<", ">" };
                foreach (string op in operators)
                {
                    if (string.CompareOrdinal(text, i, op, 0, op.Length) == 0) { condition.Operator = op; i += op.Length; break; }
                }
                if (condition.Operator == null) throw Bad(filter, "comparison expected at " + i);
                SkipSpaces(text, ref i);
                if (i < text.Length && (text[i] == '\'' || text[i] == '"'))
                {
                    char quote = text[i++];
                    StringBuilder value = new StringBuilder();
                    while (true)
                    {
                        if (i >= text.Length) throw Bad(filter, "unterminated value");
                        if (text[i] == quote)
                        {
                            if (i + 1 < text.Length && text[i + 1] == quote) { value.Append(quote); i += 2; continue; }
                            i++;
                            break;
                        }
                        value.Append(text[i++]);
                    }
                    condition.Value = value.ToString();
                }
                else
                {
                    int start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i])) i++;
                    condition.Value = text.Substring(start, i - start);
                }
                conditions.Add(condition);
            }
            if (conditions.Count == 0) throw Bad(filter, "no condition");
            return conditions;
        }

        internal static bool Matches(object item, List<Condition> conditions)
        {
            foreach (Condition condition in conditions)
            {
                PropertyInfo property = item.GetType().GetProperty(condition.Property,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanRead || property.GetIndexParameters().Length > 0) return false;
                int comparison;
                if (!Compare(property.GetValue(item, null), condition.Value, out comparison)) return false;
                bool ok;
                switch (condition.Operator)
                {
                    case "=": ok = comparison == 0; break;
                    case "<>": ok = comparison != 0; break;
                    case "<": ok = comparison < 0; break;
                    case ">": ok = comparison > 0; break;
                    case "<=": ok = comparison <= 0; break;
                    default: ok = comparison >= 0; break;
                }
                if (!ok) return false;
            }
            return true;
        }

        private static bool Compare(object actual, string wanted, out int comparison)
        {
            comparison = 0;
            if (actual is DateTime)
            {
                DateTime date;
                if (!DateTime.TryParseExact(wanted, s_dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                    && !DateTime.TryParse(wanted, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                    return false;
                DateTime value = (DateTime)actual;
                DateTime a = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
                DateTime b = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                comparison = a.CompareTo(b);
                return true;
            }
            if (actual is bool)
            {
                bool flag;
                if (!bool.TryParse(wanted, out flag)) flag = wanted == "1" || wanted == "-1";
                comparison = ((bool)actual).CompareTo(flag);
                return true;
            }
            if (actual is int || actual is Enum)
            {
                int number;
                if (!int.TryParse(wanted, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return false;
                comparison = Convert.ToInt32(actual, CultureInfo.InvariantCulture).CompareTo(number);
                return true;
            }
            comparison = string.Compare(Convert.ToString(actual, CultureInfo.InvariantCulture) ?? "", wanted, StringComparison.OrdinalIgnoreCase);
            return true;
        }

        private static void SkipSpaces(string text, ref int i)
        {
            while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
        }

        private static COMException Bad(string filter, string why)
        {
            return new COMException("Cannot parse the restriction \"" + filter + "\": " + why + ".", unchecked((int)0x80070057));
        }
    }
}
