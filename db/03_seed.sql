-- Seed data: the site at http://127.0.0.1:8080/, its columns, internal roles, the registry of the
-- site's controls, and its first pages and modules.
INSERT INTO ZALDANO_SITE (ID, SITE_URL, SITE_NAME, STYLE_SHEET) VALUES (1, '127.0.0.1:8080', 'LANREZO', 'Styles/Site.css');

-- Left and Right come before Center: ModuleContainer counts them to size the Center column.
INSERT INTO ZALDANO_DIV (ID, SITE_ID, DIV_NAME, DIV_SORT) VALUES
  (1, 1, 'Top', 1), (2, 1, 'Left', 2), (3, 1, 'Right', 3), (4, 1, 'Center', 4), (5, 1, 'Bottom', 5);

INSERT INTO ZALDANO_ROLE (ID, SITE_ID, ROLE_NAME, IS_INTERNAL) VALUES
  (1, 1, 'Admin', 1), (2, 1, 'Guests', 1), (3, 1, 'Registered', 1);

INSERT INTO ZALDANO_MOD (ID, MOD_PATH, MOD_NAME, MOD_FRIENDLY_NAME, IS_ADMIN, CAN_SHOW_MOD_HEADER, MOD_IS_VIEWSTATE_ENABLED) VALUES
  (1, 'Modules/Core/', 'MenuTop.ascx', 'Top Menu', 1, 0, 0),
  (2, 'Modules/Core/', 'MenuMain.ascx', 'Main Menu', 1, 0, 0),
  (3, 'Modules/Core/', 'BreadCrumbs.ascx', 'Bread Crumbs', 1, 0, 0),
  (4, 'Modules/JMDHTML/', 'JMDHTML.ascx', 'HTML Text', 0, 1, 1),
  (5, 'Modules/JMDHTML/', 'JMDHTMLMenuLeft.ascx', 'Section Menu', 0, 1, 1),
  (6, 'Modules/JMDHTML/', 'JMDHTMLEditContents.ascx', 'HTML Editor', 1, 1, 1),
  (7, 'Modules/Core/', 'Login.ascx', 'Sign In', 1, 1, 1),
  (8, 'Modules/Core/', 'NewUser.ascx', 'User Registration', 1, 1, 1),
  (9, 'Modules/Core/', 'Error.ascx', 'Error', 1, 1, 0),
  (10, 'Modules/Core/', 'Footer.ascx', 'Footer', 0, 0, 0),
  (11, 'Modules/Core/', 'MenuLeft.ascx', 'Left Menu', 0, 1, 0),
  (12, 'Modules/Core/', 'ModuleFooter.ascx', 'Module Footer', 0, 0, 0),
  (13, 'Modules/Core/', 'ModuleHeader.ascx', 'Module Header', 0, 0, 0),
  (14, 'Modules/Core/', 'Upload.ascx', 'Upload', 0, 1, 1),
  (15, 'Modules/Core/', 'copyright.ascx', 'Copyright', 0, 0, 0),
  (20, 'Modules/Admin/', 'Admin.ascx', 'Administration', 1, 1, 1),
  (21, 'Modules/Admin/', 'Users.ascx', 'Users', 1, 1, 1),
  (22, 'Modules/Admin/', 'UserRoles.ascx', 'User Roles', 1, 1, 1),
  (23, 'Modules/Admin/', 'DeleteUser.ascx', 'Delete User', 1, 1, 1),
  (24, 'Modules/Admin/', 'Modules.ascx', 'Modules', 1, 1, 1),
  (25, 'Modules/Admin/', 'AddPage.ascx', 'Add Page', 1, 1, 1),
  (26, 'Modules/Admin/', 'DeletePage.ascx', 'Delete Page', 1, 1, 1),
  (27, 'Modules/Admin/', 'Pages.ascx', 'Pages', 1, 1, 1),
  (28, 'Modules/Admin/', 'AddModule.ascx', 'Add Module', 1, 1, 1),
  (29, 'Modules/Admin/', 'DeletePageModule.ascx', 'Delete Page Module', 1, 1, 1),
  (30, 'Modules/Admin/', 'Roles.ascx', 'Roles', 1, 1, 1),
  (31, 'Modules/Admin/', 'AddRole.ascx', 'Add Role', 1, 1, 1),
  (32, 'Modules/Admin/', 'DeleteRole.ascx', 'Delete Role', 1, 1, 1),
  (33, 'Modules/Admin/', 'FileManager.ascx', 'File Manager', 1, 1, 1),
  (40, 'Modules/Forms/', 'BrowseForms.ascx', 'Forms', 1, 1, 1),
  (41, 'Modules/Forms/', 'NewForm.ascx', 'New Form', 1, 1, 1),
  (42, 'Modules/Forms/', 'BrowseCols.ascx', 'Form Columns', 1, 1, 1),
  (43, 'Modules/Forms/', 'NewCol.ascx', 'New Column', 1, 1, 1),
  (44, 'Modules/Forms/', 'NewRecord.ascx', 'New Record', 0, 1, 1),
  (45, 'Modules/Forms/', 'BrowseRecords.ascx', 'Browse Records', 0, 1, 1),
  (46, 'Modules/Forms/', 'LookupDialog.ascx', 'Lookup Dialog', 0, 1, 1),
  (47, 'Modules/Forms/', 'DeleteForm.ascx', 'Delete Form', 1, 1, 1),
  (48, 'Modules/Forms/', 'DeleteRecord.ascx', 'Delete Record', 0, 1, 1),
  (50, 'Modules/Research/', 'DynamicForms.ascx', 'Dynamic Forms', 0, 1, 1);

INSERT INTO ZALDANO_PAGE (ID, SITE_ID, PAGE_NAME, PARENT_PAGE_NAME, PAGE_CAPTION, PAGE_SORT, META_TITLE, META_DESC, META_KEYWORDS,
  IS_ROOT, IS_MENU_ITEM, VIEW_ROLES, ADD_ROLES, EDIT_ROLES, DELETE_ROLES, MOVE_ROLES, ADD_MODULE_ROLES) VALUES
  (1, 1, 'Default', '', 'Home', 1, 'LANREZO Home', 'The home page', 'home,lanrezo', 1, 1, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (2, 1, 'About', 'Default', 'About Us', 2, 'About LANREZO', 'Who we are', 'about', 0, 1, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (3, 1, 'Members', 'Default', 'Members', 3, 'Members', 'For signed-in users', 'members', 0, 1, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (4, 1, 'Moved', 'Default', 'Moved', 4, 'Moved', 'A page that has moved', 'moved', 0, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (10, 1, 'Login', 'Default', 'Sign In', 10, 'Sign In', 'Sign in', 'login', 0, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (11, 1, 'NewUser', 'Default', 'Register', 11, 'Register', 'Register or edit a user', 'register', 0, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (20, 1, 'Admin', '', 'Admin', 90, 'Administration', 'Site administration', 'admin', 1, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (21, 1, 'Users', 'Admin', 'Users', 1, 'Users', 'Users', 'users', 0, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (22, 1, 'UserRoles', 'Admin', 'User Roles', 2, 'User Roles', 'User roles', 'roles', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (23, 1, 'DeleteUser', 'Admin', 'Delete User', 3, 'Delete User', 'Delete a user', 'users', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (30, 1, 'addPage', 'Admin', 'Add Page', 10, 'Add Page', 'Add Page', 'admin', 0, 0, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (31, 1, 'DeletePage', 'Admin', 'Delete Page', 11, 'Delete Page', 'Delete Page', 'admin', 0, 0, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (32, 1, 'Pages', 'Admin', 'Pages', 12, 'Pages', 'Pages', 'admin', 0, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (33, 1, 'AddModule', 'Admin', 'Add Module', 13, 'Add Module', 'Add Module', 'admin', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (34, 1, 'DeletePageModule', 'Admin', 'Delete Page Module', 14, 'Delete Page Module', 'Delete Page Module', 'admin', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (35, 1, 'JMDHTMLEdit', 'Admin', 'Edit HTML', 15, 'Edit HTML', 'Edit HTML', 'admin', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (36, 1, 'Roles', 'Admin', 'Roles', 16, 'Roles', 'Roles', 'admin', 0, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (37, 1, 'AddRole', 'Admin', 'Add Role', 17, 'Add Role', 'Add Role', 'admin', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (38, 1, 'DeleteRole', 'Admin', 'Delete Role', 18, 'Delete Role', 'Delete Role', 'admin', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (39, 1, 'FileManager', 'Admin', 'Files', 19, 'Files', 'Files', 'admin', 0, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (50, 1, 'BrowseForms', 'Admin', 'Forms', 20, 'Forms', 'Forms', 'forms', 0, 1, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (51, 1, 'NewForm', 'Admin', 'Form', 21, 'Form', 'Add or edit a form', 'forms', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (52, 1, 'BrowseCols', 'Admin', 'Form Columns', 22, 'Form Columns', 'The columns of a form', 'forms', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (53, 1, 'NewCol', 'Admin', 'Form Column', 23, 'Form Column', 'Add or edit a column', 'forms', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (54, 1, 'NewRecord', 'Admin', 'Form Data', 24, 'Form Data', 'Enter a record', 'forms', 0, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin', 'Admin');

INSERT INTO ZALDANO_PAGE_MOD (ID, PAGE_ID, MOD_ID, DIV_ID, MOD_TITLE, MOD_SORT, SHOW_ON_ALL_PAGES,
  MOD_VIEW_ROLE, MOD_EDIT_ROLE, MOD_DELETE_ROLE, MOD_MOVE_ROLE, MOD_EDIT_CONTENTS_ROLE) VALUES
  (1, 1, 1, 1, 'Top Menu', 1, 1, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (2, 1, 2, 1, 'Main Menu', 2, 1, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (3, 1, 3, 1, 'Bread Crumbs', 3, 1, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (4, 1, 4, 4, 'Welcome', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (5, 2, 5, 2, 'In This Section', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (6, 2, 4, 4, 'About Us', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (7, 3, 4, 4, 'Members Area', 1, 0, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (8, 4, 4, 4, 'Moved', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (10, 10, 7, 4, 'Sign In', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (11, 11, 8, 4, 'User', 1, 0, 'Guests;Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (20, 20, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (21, 20, 20, 4, 'Admin', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (22, 21, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (23, 21, 21, 4, 'Users', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (24, 22, 22, 4, 'User Roles', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (25, 23, 23, 4, 'Delete User', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (30, 30, 25, 4, 'Add Page', 2, 0, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (31, 31, 26, 4, 'Delete Page', 2, 0, 'Registered', 'Admin', 'Admin', 'Admin', 'Admin'),
  (32, 32, 27, 4, 'Pages', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (33, 33, 28, 4, 'Add Module', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (34, 34, 29, 4, 'Delete Page Module', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (35, 35, 6, 4, 'Edit HTML', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (36, 36, 30, 4, 'Roles', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (37, 37, 31, 4, 'Add Role', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (38, 38, 32, 4, 'Delete Role', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (39, 39, 33, 4, 'Files', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (40, 32, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (41, 36, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (42, 39, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (50, 50, 40, 4, 'Forms', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (51, 51, 41, 4, 'Form', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (52, 52, 42, 4, 'Form Columns', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (53, 53, 43, 4, 'Form Column', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (54, 54, 44, 4, 'Form Data', 2, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin'),
  (55, 50, 5, 2, 'Administration', 1, 0, 'Admin', 'Admin', 'Admin', 'Admin', 'Admin');

-- HTML texts are stored HTML-encoded, as the editor saves them.
INSERT INTO ZALDANO_MOD_HTML (PAGE_MOD_ID, HTML_TEXT) VALUES
  (4, '&lt;p&gt;Welcome to the LANREZO site.&lt;/p&gt;'),
  (6, '&lt;p&gt;LANREZO builds sites from pages and modules.&lt;/p&gt;'),
  (7, '&lt;p&gt;News for signed-in members.&lt;/p&gt;'),
  (8, '[redirect]About.aspx[/redirect]');

-- The administrator: user Admin, password admin123 (Util.CreatePasswordHash of it with this salt).
INSERT INTO ZALDANO_USER (ID, SITE_ID, USER_NAME, USER_DISPLAY_NAME, PASSWORD_HASH, SALT, EMAIL, IS_INTERNAL) VALUES
  (1, 1, 'Admin', 'Administrator', 'E1912D61A16236F6EC20A4756E4B68405E1D3D65', 'Qk9xZw==', 'admin@127.0.0.1', 1);
INSERT INTO ZALDANO_USER_ROLE (USER_ID, ROLE_ID) VALUES (1, 1);

-- The form designer's column types.
INSERT INTO ZALDANO_COL_TYPE (ID, COL_TYPE) VALUES
  (1, 'SingleLine'), (2, 'MultiLine'), (3, 'Number'), (4, 'Money'), (5, 'DateTime'), (6, 'CheckBox'),
  (7, 'CheckBoxList'), (8, 'ComboBox'), (9, 'ListBox'), (10, 'RadioButton'), (11, 'Lookup');
