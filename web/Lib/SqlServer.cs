/*
 * Data access for the site on MariaDB through MySqlConnector. Most public methods map one to one
 * onto a stored procedure: Table returns the first result set, or an empty table, and Call returns
 * all of them. Both go through Run, which opens a connection for each call, binds the arguments as
 * @p0, @p1, … and fills a DataSet. A MySqlException is turned into a SqlClient SqlException, so
 * callers that catch SqlException still get the error and its number. Nothing but the connection
 * string is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace LANREZO.Web.Lib
{
    /// <summary>
    /// The site's data access: each ZALDANO_* method calls the stored procedure of its own name
    /// with its arguments as parameters.
    /// </summary>
    public class SqlServer
    {
        /// <summary>
        /// The only state; each call opens and closes its own connection from it.
        /// </summary>
        private readonly string _connectionString;

        public SqlServer(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string Test()
        {
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            {
                cn.Open();
                // Reports the data source and server version that the connection string reaches;
                // if the server cannot be reached, Open throws.
                return string.Format("Connected: {0} {1}", cn.DataSource, cn.ServerVersion);
            }
        }

        public DataTable ZALDANO_SITE_SELECT(string SiteURL) { return Table("ZALDANO_SITE_SELECT", SiteURL); }
        /// <summary>
        /// This overload passes an empty filter as the procedure's third parameter.
        /// </summary>
        public DataTable ZALDANO_PAGE_SELECT(string SiteURL, string PageName) { return Table("ZALDANO_PAGE_SELECT", SiteURL, PageName, string.Empty); }
        /// <summary>
        /// PageName " " lists every page of the site, narrowed by Filter (" and ..." conditions).
        /// </summary>
        public DataTable ZALDANO_PAGE_SELECT(string SiteURL, string PageName, string Filter) { return Table("ZALDANO_PAGE_SELECT", SiteURL, PageName, Filter); }
        public DataTable ZALDANO_PAGE_AUTH(string SiteURL, string PageName) { return Table("ZALDANO_PAGE_AUTH", SiteURL, PageName); }
        public DataSet ZALDANO_LOAD_MODS(string SiteURL, string PageName) { return Call("ZALDANO_LOAD_MODS", SiteURL, PageName); }
        public DataTable ZALDANO_MAIN_MENU(string SiteURL) { return Table("ZALDANO_MAIN_MENU", SiteURL); }
        public DataTable ZALDANO_MOD_BreadCrumbs(string SiteURL, string PageName) { return Table("ZALDANO_MOD_BreadCrumbs", SiteURL, PageName); }
        public DataTable ZALDANO_MOD_HTML_Select(string PageModId) { return Table("ZALDANO_MOD_HTML_Select", PageModId); }
        public DataSet ZALDANO_MOD_HTML_LEFT_MENU(string SiteURL, string PageName) { return Call("ZALDANO_MOD_HTML_LEFT_MENU", SiteURL, PageName); }

        public DataSet ZALDANO_USER_AUTH(string SiteURL, string UserName) { return Call("ZALDANO_USER_AUTH", SiteURL, UserName); }
        /// <summary>
        /// Passes DBNull where the overload below passes one user's id.
        /// </summary>
        public DataTable ZALDANO_USER_SELECT(string SiteURL) { return Table("ZALDANO_USER_SELECT", SiteURL, DBNull.Value); }
        public DataTable ZALDANO_USER_SELECT(string SiteURL, string UserId) { return Table("ZALDANO_USER_SELECT", SiteURL, UserId); }
        /// <summary>The user named Admin, whom no one may delete or give other roles.</summary>
        public bool IsAdminUser(string SiteURL, string UserId)
        {
            DataTable dt = ZALDANO_USER_SELECT(SiteURL, UserId);
            // With no row, as for an unknown id, the user is not Admin. The comparison is ordinal,
            // so the name must be exactly "Admin", case included.
            bool admin = dt.Rows.Count > 0 && dt.Rows[0]["USER_NAME"].ToString() == "Admin";
            dt.Dispose();
            return admin;
        }
        public void ZALDANO_USER_INSERT(string UserId, string SiteURL, string UserName, string UserDisplayName, string PasswordHash, string Salt, string Email)
        {
            // Arguments bind by position, so this signature's order, with the user id first, must
            // match the procedure's parameter order.
            Call("ZALDANO_USER_INSERT", UserId, SiteURL, UserName, UserDisplayName, PasswordHash, Salt, Email);
        }
        public void ZALDANO_USER_ROLE_SAVE(string UserId, string Roles) { Call("ZALDANO_USER_ROLE_SAVE", UserId, Roles); }
        public void ZALDANO_USER_DELETE(string SiteURL, string UserId) { Call("ZALDANO_USER_DELETE", SiteURL, UserId); }
        public DataTable ZALDANO_ROLE_SELECT(string SiteURL) { return Table("ZALDANO_ROLE_SELECT", SiteURL, DBNull.Value); }
        public DataTable ZALDANO_ROLE_SELECT(string SiteURL, string RoleId) { return Table("ZALDANO_ROLE_SELECT", SiteURL, RoleId); }

        public void ZALDANO_PAGE_SAVE(string PageId, string SiteURL, string PageName, string PageCaption, string MetaTitle, string MetaDesc,
            string MetaKeywords, string ParentPageName, string IsPublished, string IsRoot, string IsMenuItem, string ViewRoles, string AddRoles,
            string EditRoles, string DeleteRoles, string MoveRoles, string AddModuleRoles, string IsDeleted, string LoadSharedModules,
            string PageSort, string IsViewStateEnabled)
        {
            // All 21 values bind by position in this order. The flags are strings, passed exactly
            // as the caller gives them.
            Call("ZALDANO_PAGE_SAVE", PageId, SiteURL, PageName, PageCaption, MetaTitle, MetaDesc, MetaKeywords, ParentPageName, IsPublished, IsRoot,
                IsMenuItem, ViewRoles, AddRoles, EditRoles, DeleteRoles, MoveRoles, AddModuleRoles, IsDeleted, LoadSharedModules, PageSort, IsViewStateEnabled);
        }
        public void ZALDANO_PAGE_DELETE(string SiteURL, string PageName) { Call("ZALDANO_PAGE_DELETE", SiteURL, PageName); }
        public DataTable ZALDANO_DIV_SELECT(string SiteURL) { return Table("ZALDANO_DIV_SELECT", SiteURL); }
        public DataTable ZALDANO_MOD_SELECT(string SiteURL, string IsAdmin) { return Table("ZALDANO_MOD_SELECT", SiteURL, IsAdmin); }
        public void ZALDANO_PAGE_MOD_SAVE(string PageModId, string SiteURL, string PageName, string ModId, string ModTitle, string DivId,
            string IsPublished, string ShowOnAllPages, string ViewRoles, string EditRoles, string DeleteRoles, string MoveRoles,
            string EditContentsRoles, string ModSort)
        {
            // All 14 values bind by position in this order, with PageModId first.
            Call("ZALDANO_PAGE_MOD_SAVE", PageModId, SiteURL, PageName, ModId, ModTitle, DivId, IsPublished, ShowOnAllPages, ViewRoles,
                EditRoles, DeleteRoles, MoveRoles, EditContentsRoles, ModSort);
        }
        public DataTable ZALDANO_PAGE_MOD_SELECT_Sp(string PageModId) { return Table("ZALDANO_PAGE_MOD_SELECT_Sp", PageModId); }
        /// <summary>
        /// Action "1" moves the module to the recycle bin, "0" brings it back, "5" removes it.
        /// </summary>
        public void ZALDANO_PAGE_MOD_DELETE(string PageModId, string Action) { Call("ZALDANO_PAGE_MOD_DELETE", PageModId, Action); }
        public void ZALDANO_ROLE_SAVE(string RoleId, string SiteURL, string RoleName) { Call("ZALDANO_ROLE_SAVE", RoleId, SiteURL, RoleName); }
        public void ZALDANO_ROLE_DELETE(string SiteURL, string RoleId) { Call("ZALDANO_ROLE_DELETE", SiteURL, RoleId); }
        public void ZALDANO_MOD_HTML_SAVE(string PageModId, string HtmlTitle, string HtmlText) { Call("ZALDANO_MOD_HTML_SAVE", PageModId, HtmlTitle, HtmlText); }

        public DataTable ZALDANO_OBJ_SELECT_TABLES(string SiteURL) { return Table("ZALDANO_OBJ_SELECT_TABLES", SiteURL); }
        public DataTable ZALDANO_OBJ_SELECT(string ObjId) { return Table("ZALDANO_OBJ_SELECT", ObjId); }
        public void ZALDANO_OBJ_SAVE(string ObjId, string SiteURL, string ObjName, string IsForm, string ObjDesc, string IsInternal, string IsActive)
        {
            Call("ZALDANO_OBJ_SAVE", ObjId, SiteURL, ObjName, IsForm, ObjDesc, IsInternal, IsActive);
        }
        public DataTable ZALDANO_COL_SELECT_COLUMNS(string ObjId) { return Table("ZALDANO_COL_SELECT_COLUMNS", ObjId); }
        public DataTable ZALDANO_COL_SELECT_COL(string ColId) { return Table("ZALDANO_COL_SELECT_COL", ColId); }
        public DataTable ZALDANO_COL_TYPE_SELECT(string SiteURL) { return Table("ZALDANO_COL_TYPE_SELECT", SiteURL); }
        public void ZALDANO_COL_SAVE(string ColId, string ObjId, string ColName, string ColCaption, string ColDesc, string ColTypeId, string ColExtData)
        {
            Call("ZALDANO_COL_SAVE", ColId, ObjId, ColName, ColCaption, ColDesc, ColTypeId, ColExtData);
        }
        public DataTable ZALDANO_GET_TABLE_NAME(string SiteURL, string ObjId) { return Table("ZALDANO_GET_TABLE_NAME", SiteURL, ObjId); }

        /// <summary>
        /// The named columns (a column list, as given) of every row of a form's data table.
        /// </summary>
        public DataTable DynamicTableSelect(string TableName, string Columns)
        {
            return First(Run(string.Format("SELECT {0} FROM {1}", Columns, TableName)));
        }

        /// <summary>
        /// Runs SQL that the caller built, as it is.
        /// </summary>
        public void ExecuteSql(string Sql)
        {
            Run(Sql);
        }

        private DataTable Table(string procedure, params object[] args)
        {
            // Any further result sets the procedure returns are dropped.
            return First(Call(procedure, args));
        }

        private static DataTable First(DataSet ds)
        {
            // A procedure that returns no result set gives an empty table with no columns, so
            // callers can read Rows.Count without a null check.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Runs "CALL procedure(@p0, @p1, ...)" and returns every result set it gives.
        /// </summary>
        private DataSet Call(string procedure, params object[] args)
        {
            string[] names = new string[args.Length];
            for (int i = 0; i < args.Length; i++) names[i] = "@p" + i;
            // For example, three arguments give "CALL name(@p0,@p1,@p2)", and Run binds them to
            // those names in the same order.
            return Run(string.Format("CALL {0}({1})", procedure, string.Join(",", names)), args);
        }

        /// <summary>
        /// Runs the SQL with the arguments as @p0, @p1, ... and returns every result set it gives.
        /// </summary>
        private DataSet Run(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection cn = new MySqlConnection(_connectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                // AddWithValue infers each parameter's type from its value; DBNull.Value sends
                // NULL.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                try
                {
                    // Fill opens and closes the connection itself and adds one table to the set
                    // for each result set.
                    new MySqlDataAdapter(cmd).Fill(ds);
                }
                catch (MySqlException ex)
                {
                    // Only driver errors are converted here; any other exception passes through
                    // unchanged.
                    throw ToSqlException(ex);
                }
            }
            return ds;
        }

        /// <summary>
        /// The callers catch SQL Server's SqlException, so MariaDB's error reaches them as one, with the server's
        /// message. A duplicate key (1062) takes SQL Server's number: 2601 for a unique index (keys named IX_ in
        /// db/01_schema.sql), 2627 for a unique constraint; any other error keeps MariaDB's number.
        /// SqlException and SqlError have no public constructor, hence the reflection on System.Data's own members.
        /// </summary>
        private static SqlException ToSqlException(MySqlException ex)
        {
            int number = ex.Number;
            // For example, a message naming key 'tbl.IX_name' or 'IX_name' gives 2601, and key
            // 'PRIMARY' gives 2627. The optional group allows a table prefix before the key name.
            if (number == 1062) number = Regex.IsMatch(ex.Message, @"for key '([^']*\.)?IX_") ? 2601 : 2627;
            const BindingFlags nonPublic = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            // Built through the collection's non-public constructor.
            SqlErrorCollection errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            object error = typeof(SqlError).GetConstructor(nonPublic, null, new[] { typeof(int), typeof(byte), typeof(byte), typeof(string),
                typeof(string), typeof(string), typeof(int), typeof(uint), typeof(Exception) }, null)
                .Invoke(new object[] { number, (byte)0, (byte)16, string.Empty, ex.Message, string.Empty, 0, 0u, ex });
            typeof(SqlErrorCollection).GetMethod("Add", nonPublic).Invoke(errors, new[] { error });
            // CreateException builds the exception from the one-error collection.
            // SqlException.Number reads the first error, so callers see the mapped number.
            return (SqlException)typeof(SqlException).GetMethod("CreateException", nonPublic, null,
                new[] { typeof(SqlErrorCollection), typeof(string) }, null).Invoke(null, new object[] { errors, string.Empty });
        }
    }
}
