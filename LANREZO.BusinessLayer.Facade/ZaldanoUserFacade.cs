/*
 * Gives data-binding callers the users of a site by passing the site ID straight to the user
 * data-access object and returning its list unchanged.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography;
using LANREZO.BusinessLayer.BusinessObjects;
using LANREZO.DataLayer.DataObjects;
using LANREZO.DataLayer.DataObjects.Interfaces;

#endregion

namespace LANREZO.BusinessLayer.Facade
{
  [DataObject(true)]
  public class ZaldanoUserFacade
  {

      /// <summary>
      /// Read from DataAccess once, when each facade instance is constructed, then reused by every
      /// call on that instance.
      /// </summary>
      private IZaldanoUserDao _zaldanoUserDao = DataAccess.UserDao;
    
        /// <summary>
        /// The Select attribute lets designer data sources pick this method to fetch rows.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IList<ZaldanoUser> GetUsers(int siteID)
        {
            return this._zaldanoUserDao.GetUsers(siteID);
        }
    }
}
