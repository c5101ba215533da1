/*
 * Writes the installed system font families to standard output as a JSON array of display names,
 * returning 0, or writes an error line and returns 1. Each family's name is looked up in the
 * requested locale, then in its parent cultures, and falls back to the family's source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Markup;
using System.Windows.Media;

internal static class FontReader
{
    [STAThread]
    private static int Main(string[] args)
    {
        try
        {
            if (args.Length > 1)
            {
                throw new ArgumentException("Expected at most one locale.");
            }

            // One argument is read as a culture name; with none, the current UI culture is used.
            CultureInfo locale = args.Length == 1
                ? CultureInfo.GetCultureInfo(args[0])
                : CultureInfo.CurrentUICulture;
            List<string> typefaces = new List<string>();

            foreach (FontFamily family in Fonts.SystemFontFamilies)
            {
                string name = null;
                // Walks from, say, "de-AT" to "de" and stops at the invariant culture, whose name
                // is empty.
                for (CultureInfo culture = locale; culture.Name.Length > 0; culture = culture.Parent)
                {
                    if (family.FamilyNames.TryGetValue(XmlLanguage.GetLanguage(culture.IetfLanguageTag), out name))
                    {
                        break;
                    }
                }

                if (string.IsNullOrEmpty(name))
                {
                    name = family.Source;
                }

                if (!string.IsNullOrEmpty(name))
                {
                    typefaces.Add(name);
                }
            }

            // UTF-8 without a byte-order mark, so the output begins with the JSON's opening
            // bracket.
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.Write(new JavaScriptSerializer().Serialize(typefaces));
            return 0;
        }
        catch
        {
            // Any exception ends here with exit code 1, including an unknown culture name or more
            // than one argument.
            Console.Error.WriteLine("Windows font enumeration failed.");
            return 1;
        }
    }
}
