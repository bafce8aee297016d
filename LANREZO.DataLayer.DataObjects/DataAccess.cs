using LANREZO.DataLayer.DataObjects.Interfaces;

namespace LANREZO.DataLayer.DataObjects
{
    /// <summary>
    /// The data access objects the business layer uses.
    /// </summary>
    public static class DataAccess
    {
        public static IZaldanoUserDao UserDao
        {
            get { return new ZaldanoUserDao(); }
        }
    }
}
