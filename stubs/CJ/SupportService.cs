// Stand-in for the affiliate-advertising support web service that CJWS calls (not rebuilt here):
// it answers from the categories it holds.
using System;

namespace LANREZO.CJ.Lib.CJ.SupportService
{
    public class SupportServiceElement
    {
        internal static readonly string[] Categories = { "Apparel", "Books", "Computers", "Travel" };

        /// <summary>The link categories, by name (one language is held).</summary>
        public string[] getCategories(string developerKey, string locale)
        {
            return (string[])Categories.Clone();
        }
    }

    public class getCategoriesCompletedEventArgs : EventArgs { }
    public class getCountriesCompletedEventArgs : EventArgs { }
    public class getLanguagesCompletedEventArgs : EventArgs { }
    public class getLinkSizesCompletedEventArgs : EventArgs { }
    public class getLinkTypesCompletedEventArgs : EventArgs { }
}
