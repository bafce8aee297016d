using System.Collections.Generic;
using LANREZO.BusinessLayer.BusinessObjects;

namespace LANREZO.DataLayer.DataObjects.Interfaces
{
    /// <summary>
    /// Reads the users of a site.
    /// </summary>
    public interface IZaldanoUserDao
    {
        IList<ZaldanoUser> GetUsers(int siteID);
    }
}
