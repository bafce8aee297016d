// Stand-in for the affiliate-advertising product search web service that CJWS calls (not rebuilt
// here): it answers from the products it holds, filtered by advertiser and paged.
using System;
using System.Collections.Generic;

namespace LANREZO.CJ.Lib.CJ.ProductSearchService
{
    public class ProductSearchService
    {
        private static readonly string[][] Held =
        {
            new[] { "1566996", "Garden Hose", "19.99" },
            new[] { "1566996", "Watering Can", "9.50" },
            new[] { "2000001", "Desk Lamp", "24.00" },
        };

        /// <summary>
        /// The products of the advertisers (comma-separated ids; all when empty), from the
        /// startAt-th (0-based), at most maxResults of them.
        /// </summary>
        public ProductSearchResponse search(string developerKey, int websiteId, string advertiserIds, string productId, string language,
            string serviceableArea, string sortBy, string sortOrder, string manufacturerName, string manufacturerSku, string keywords,
            string lowPrice, string highPrice, int startAt, int maxResults)
        {
            List<ProductData> found = new List<ProductData>();
            string[] advertisers = advertiserIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string[] row in Held)
            {
                if (advertisers.Length == 0 || Array.IndexOf(advertisers, row[0]) >= 0)
                    found.Add(new ProductData { advertiserId = row[0], name = row[1], price = row[2] });
            }
            int start = Math.Min(Math.Max(startAt, 0), found.Count);
            ProductSearchResponse response = new ProductSearchResponse();
            response.products = found.GetRange(start, Math.Min(Math.Max(maxResults, 0), found.Count - start)).ToArray();
            return response;
        }
    }

    public class ProductSearchResponse
    {
        public ProductData[] products { get; set; }
    }

    public class ProductData
    {
        public string advertiserId { get; set; }
        public string name { get; set; }
        public string price { get; set; }
    }

    public class searchCompletedEventArgs : EventArgs { }
}
