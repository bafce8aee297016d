using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Collections.Generic;

using LANREZO.CJ.Lib.CJ.SupportService;
using LANREZO.CJ.Lib.CJ.ProductSearchService;
using LANREZO.CJ.Lib.CJ.LinkSearchService; 

namespace LANREZO.CJ.Lib
{
public class CJWS
{
    /// <summary>
    /// declare Dev Key and and Web Site Id that provide by CJ INC
    /// </summary>
    
    private static string devkey = "";
    private static int websiteId= 0;

    /// <summary>
    /// Holds no per-instance state, so any instance behaves the same.
    /// </summary>
    public CJWS()
    {
    }

  
    /// <summary>
    /// Search Product Comission from CJ.com
    /// </summary>
    /// <returns></returns>
    public List<ProductData> SearchProduct()
    {
       #region //-- Product Search Service --//

            // The advertiser id is fixed and paging starts at 0, so this always returns at most
            // the first ten products.
            ProductSearchService service = new ProductSearchService();
            ProductSearchResponse resp =
                    service.search(devkey,
                             websiteId,           // WebsiteId/PID
                             "1566996",   // AdvertiserIds
                             "",                  // ProductId
                             "",            // lang
                             "",            // serviceable  
                             "",     // sort by 
                             "",         // ascend or descend
                             "",               // Manufacturer Name
                             "",                    // Manufacturer SKU
                             "",                       // Key Words
                             "",                       // Low Price
                             "",                       // High Price
                             0,                         // StartAtNum
                             10);                       // MaxResultsNum
            List<ProductData> _lst = new List<ProductData>();
            // A search that finds no products answers with no products array: the list stays empty.
            if (resp.products != null)
            {
                foreach (ProductData _p in resp.products)
                {
                    _lst.Add(_p);
                }
            }

     #endregion

            return _lst;
    }

    /// <summary>
    /// Get Product Category from CJ.com
    /// </summary>
    /// <returns></returns>
    public string[] GetCategories()
    {
        SupportServiceElement support = new SupportServiceElement();
        // Names are requested in English only; the returned array goes to the caller as is.
        string[] categories=support.getCategories(devkey, "en");
        return categories;
    }


    /// <summary>
    /// Link Search from CJ.com
    /// </summary>
    /// <returns></returns>
     
    public List<LinkData> GetLinks(string Category,string From, string To)
    {
        SupportServiceElement support = new SupportServiceElement();
        string[] categories = support.getCategories(devkey, "en");
   

        LinkSearchService service = new LinkSearchService();
        LinkSearchResponse resp =
                service.search(devkey,
                         "",           // AdvertiserIds
                         websiteId,                  // WebsiteId/PID
                         "",               // Link ID
                         "",            // LinkType
                         Category,            // Category
                         "",             // SunCategory
                         "",                     // Keyword
                         "",        // Application
                         "",                      // lastoperation
                         "",                   // StartDate 
                         "",                      // EndDate
                         Convert.ToInt32(From),                      // StartAtNum
                         Convert.ToInt32(To));                    // MaxResultsNum
        List<LinkData> _lst = new List<LinkData>();
        // A search that finds no links answers with no links array: the list stays empty.
        if (resp.links != null)
        {
            foreach (LinkData _p in resp.links)
            {
                _lst.Add(_p);
            }
        }
        return _lst;

     
    }
}
}
