/*
 * Loads every user row of one site from the MySQL table ZALDANO_USER and maps each row onto a
 * ZaldanoUser, ordered by user name. The connection, command and reader live only for one call, so
 * each GetUsers opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using LANREZO.BusinessLayer.BusinessObjects;
using LANREZO.DataLayer.DataObjects.Interfaces;
using MySqlConnector;

namespace LANREZO.DataLayer.DataObjects
{
    /// <summary>
    /// Users from the site's database, through the connection string named LANREZO in the
    /// caller's configuration.
    /// </summary>
    public class ZaldanoUserDao : IZaldanoUserDao
    {
        public IList<ZaldanoUser> GetUsers(int siteID)
        {
            List<ZaldanoUser> users = new List<ZaldanoUser>();
            // Throws NullReferenceException when no connection string named LANREZO is configured,
            // before any query runs.
            using (MySqlConnection cn = new MySqlConnection(ConfigurationManager.ConnectionStrings["LANREZO"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(
                "SELECT ID, SITE_ID, USER_NAME, USER_DISPLAY_NAME, PASSWORD_HASH, SALT, EMAIL, IS_INTERNAL, STATUS, " +
                "CREATION_DATE, VALID_FROM, VALID_TO, ACTIVATION_KEY FROM ZALDANO_USER WHERE SITE_ID = @site ORDER BY USER_NAME", cn))
            {
                // The site id goes in as a parameter, not as part of the SQL text.
                cmd.Parameters.AddWithValue("@site", siteID);
                cn.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Text columns go through ToString, so a NULL display name, hash, salt or
                        // email becomes an empty string. Convert.ToInt32 on a NULL integer column
                        // throws instead.
                        ZaldanoUser user = new ZaldanoUser(Convert.ToInt32(reader["ID"]), reader["USER_NAME"].ToString());
                        user.SiteId = Convert.ToInt32(reader["SITE_ID"]);
                        user.UserDisplayName = reader["USER_DISPLAY_NAME"].ToString();
                        user.PasswordHash = reader["PASSWORD_HASH"].ToString();
                        user.Salt = reader["SALT"].ToString();
                        user.Email = reader["EMAIL"].ToString();
                        user.IsInternal = Convert.ToInt32(reader["IS_INTERNAL"]);
                        user.Status = Convert.ToInt32(reader["STATUS"]);
                        user.CreationDate = Convert.ToDateTime(reader["CREATION_DATE"]);
                        // A NULL validity date becomes DateTime.MinValue, so MinValue stands for
                        // "no stored date".
                        user.ValidFrom = reader["VALID_FROM"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(reader["VALID_FROM"]);
                        user.ValidTo = reader["VALID_TO"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(reader["VALID_TO"]);
                        user.ActivationKey = reader["ACTIVATION_KEY"] is DBNull ? null : reader["ACTIVATION_KEY"].ToString();
                        users.Add(user);
                    }
                }
            }
            // A site with no users gives an empty list, not null.
            return users;
        }
    }
}
