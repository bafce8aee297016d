// Stand-in for the affiliate-advertising link search web service that CJWS calls (not rebuilt
// here): it answers from the links it holds, filtered by category and paged; an empty page
// comes with no links array, as a web service's answer does.
using System;
using System.Collections.Generic;

namespace LANREZO.CJ.Lib.CJ.LinkSearchService
{
    public class LinkSearchService
    {
        private static readonly string[][] Held =
        {
            new[] { "1", "Apparel", "Summer Shirts", "http://127.0.0.1:8080/About.aspx" },
            new[] { "2", "Apparel", "Winter Coats", "http://127.0.0.1:8080/About.aspx" },
            new[] { "3", "Apparel", "Running Shoes", "http://127.0.0.1:8080/About.aspx" },
            new[] { "4", "Books", "New Novels", "http://127.0.0.1:8080/About.aspx" },
            new[] { "5", "Computers", "Laptops", "http://127.0.0.1:8080/About.aspx" },
        };

        /// <summary>
        /// The links of the category (all when empty), from the startAt-th (0-based), at most
        /// maxResults of them.
        /// </summary>
        public LinkSearchResponse search(string developerKey, string advertiserIds, int websiteId, string linkId, string linkType,
            string category, string subCategory, string keywords, string application, string lastOperation,
            string startDate, string endDate, int startAt, int maxResults)
        {
            List<LinkData> found = new List<LinkData>();
            foreach (string[] row in Held)
            {
                if (category == string.Empty || string.Compare(row[1], category, true) == 0)
                    found.Add(new LinkData { linkId = row[0], linkType = "Text Link", name = row[1], linkName = row[2], linkDestination = row[3],
                        linkCodeHTML = string.Format("<a href=\"{0}\">{1}</a>", row[3], row[2]) });
            }
            int start = Math.Min(Math.Max(startAt, 0), found.Count);
            int count = Math.Min(Math.Max(maxResults, 0), found.Count - start);
            LinkSearchResponse response = new LinkSearchResponse();
            response.links = count > 0 ? found.GetRange(start, count).ToArray() : null;
            response.totalResults = found.Count;
            response.resultsPerpage = maxResults;
            response.currentPage = maxResults > 0 ? start / maxResults + 1 : 1;
            return response;
        }
    }

    public class searchCompletedEventArgs : EventArgs { }
}
