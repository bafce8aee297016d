-- Stored procedures the site calls (LANREZO.Web.Lib.SqlServer), one per method of its name.
DELIMITER //

CREATE FUNCTION SITE_ID_OF(p_site VARCHAR(255)) RETURNS INT READS SQL DATA
  RETURN (SELECT ID FROM ZALDANO_SITE WHERE SITE_URL = p_site) //

CREATE PROCEDURE ZALDANO_SITE_SELECT(IN p_site VARCHAR(255))
  SELECT * FROM ZALDANO_SITE WHERE SITE_URL = p_site //

-- One page; or, for the page name " ", every page of the site with PUBLISHED and DELETED for
-- display, narrowed by p_filter (" and ..." conditions written for a quoted T-SQL literal, so
-- their quotes come doubled and are undone here).
CREATE PROCEDURE ZALDANO_PAGE_SELECT(IN p_site VARCHAR(255), IN p_page VARCHAR(100), IN p_filter VARCHAR(1000))
BEGIN
  IF TRIM(p_page) <> '' THEN
    SELECT * FROM ZALDANO_PAGE WHERE SITE_ID = SITE_ID_OF(p_site) AND PAGE_NAME = p_page;
  ELSE
    SET @page_sql = CONCAT('SELECT *, IF(IS_PUBLISHED = 1, ''Yes'', ''No'') AS PUBLISHED, IF(IS_DELETED = 1, ''Yes'', ''No'') AS DELETED ',
      'FROM ZALDANO_PAGE WHERE SITE_ID = ', IFNULL(SITE_ID_OF(p_site), 0), ' ', REPLACE(IFNULL(p_filter, ''), '''''', ''''), ' ORDER BY PAGE_NAME');
    PREPARE page_stmt FROM @page_sql;
    EXECUTE page_stmt;
    DEALLOCATE PREPARE page_stmt;
  END IF;
END //

CREATE PROCEDURE ZALDANO_PAGE_AUTH(IN p_site VARCHAR(255), IN p_page VARCHAR(100))
  SELECT VIEW_ROLES, ADD_ROLES, EDIT_ROLES, DELETE_ROLES, MOVE_ROLES, ADD_MODULE_ROLES
  FROM ZALDANO_PAGE WHERE SITE_ID = SITE_ID_OF(p_site) AND PAGE_NAME = p_page //

-- The site's top-level pages, in menu order.
CREATE PROCEDURE ZALDANO_MAIN_MENU(IN p_site VARCHAR(255))
  SELECT PAGE_NAME, PAGE_CAPTION, VIEW_ROLES, IS_PUBLISHED, IS_MENU_ITEM, IS_DELETED
  FROM ZALDANO_PAGE WHERE SITE_ID = SITE_ID_OF(p_site) AND IS_ROOT = 1 ORDER BY PAGE_SORT, PAGE_NAME //

-- The page and its ancestors, from the top one down.
CREATE PROCEDURE ZALDANO_MOD_BreadCrumbs(IN p_site VARCHAR(255), IN p_page VARCHAR(100))
BEGIN
  DECLARE v_site INT DEFAULT SITE_ID_OF(p_site);
  WITH RECURSIVE T AS (
    SELECT PAGE_NAME, PAGE_CAPTION, PARENT_PAGE_NAME, 0 AS LVL FROM ZALDANO_PAGE
    WHERE SITE_ID = v_site AND PAGE_NAME = p_page
    UNION ALL
    SELECT P.PAGE_NAME, P.PAGE_CAPTION, P.PARENT_PAGE_NAME, T.LVL + 1 FROM ZALDANO_PAGE P
    JOIN T ON P.SITE_ID = v_site AND P.PAGE_NAME = T.PARENT_PAGE_NAME WHERE T.LVL < 20)
  SELECT PAGE_NAME, PAGE_CAPTION FROM T ORDER BY LVL DESC;
END //

-- The section of a page (its top ancestor), then the section's child pages.
CREATE PROCEDURE ZALDANO_MOD_HTML_LEFT_MENU(IN p_site VARCHAR(255), IN p_page VARCHAR(100))
BEGIN
  DECLARE v_site INT DEFAULT SITE_ID_OF(p_site);
  DECLARE v_root VARCHAR(100);
  WITH RECURSIVE T AS (
    SELECT PAGE_NAME, PARENT_PAGE_NAME, 0 AS LVL FROM ZALDANO_PAGE
    WHERE SITE_ID = v_site AND PAGE_NAME = p_page
    UNION ALL
    SELECT P.PAGE_NAME, P.PARENT_PAGE_NAME, T.LVL + 1 FROM ZALDANO_PAGE P
    JOIN T ON P.SITE_ID = v_site AND P.PAGE_NAME = T.PARENT_PAGE_NAME WHERE T.LVL < 20)
  SELECT PAGE_NAME INTO v_root FROM T ORDER BY LVL DESC LIMIT 1;
  SELECT PAGE_NAME, PAGE_CAPTION, VIEW_ROLES FROM ZALDANO_PAGE WHERE SITE_ID = v_site AND PAGE_NAME = v_root;
  SELECT PAGE_NAME, PAGE_CAPTION, VIEW_ROLES, IS_PUBLISHED, IS_MENU_ITEM, IS_DELETED FROM ZALDANO_PAGE
  WHERE SITE_ID = v_site AND PARENT_PAGE_NAME = v_root ORDER BY PAGE_SORT, PAGE_NAME;
END //

-- The page's modules and those shown on all pages, by column order; then the shared modules of
-- other pages not to draw when the page does not load shared modules.
CREATE PROCEDURE ZALDANO_LOAD_MODS(IN p_site VARCHAR(255), IN p_page VARCHAR(100))
BEGIN
  DECLARE v_site INT DEFAULT SITE_ID_OF(p_site);
  SELECT PM.ID AS PAGE_MOD_ID, PM.MOD_TITLE, PM.MOD_SORT, PM.IS_MOD_PUBLISHED, PM.IS_MOD_DELETED,
         PM.MOD_VIEW_ROLE, PM.MOD_EDIT_ROLE, PM.MOD_DELETE_ROLE, PM.MOD_MOVE_ROLE, PM.MOD_EDIT_CONTENTS_ROLE,
         D.DIV_NAME, M.MOD_PATH, M.MOD_NAME, M.IS_ADMIN, M.CAN_SHOW_MOD_HEADER, M.MOD_IS_VIEWSTATE_ENABLED
  FROM ZALDANO_PAGE_MOD PM
  JOIN ZALDANO_PAGE P ON P.ID = PM.PAGE_ID
  JOIN ZALDANO_DIV D ON D.ID = PM.DIV_ID
  JOIN ZALDANO_MOD M ON M.ID = PM.MOD_ID
  WHERE P.SITE_ID = v_site AND (P.PAGE_NAME = p_page OR PM.SHOW_ON_ALL_PAGES = 1)
    AND EXISTS (SELECT 1 FROM ZALDANO_PAGE C WHERE C.SITE_ID = v_site AND C.PAGE_NAME = p_page)
  ORDER BY D.DIV_SORT, PM.MOD_SORT, PM.ID;
  SELECT PM.ID AS PAGE_MOD_ID FROM ZALDANO_PAGE_MOD PM JOIN ZALDANO_PAGE P ON P.ID = PM.PAGE_ID
  WHERE P.SITE_ID = v_site AND PM.SHOW_ON_ALL_PAGES = 1 AND P.PAGE_NAME <> p_page
    AND EXISTS (SELECT 1 FROM ZALDANO_PAGE C WHERE C.SITE_ID = v_site AND C.PAGE_NAME = p_page AND C.LOAD_SHARED_MODULES = 0);
END //

CREATE PROCEDURE ZALDANO_MOD_HTML_Select(IN p_page_mod_id INT)
  SELECT PAGE_MOD_ID, HTML_TEXT FROM ZALDANO_MOD_HTML WHERE PAGE_MOD_ID = p_page_mod_id //

-- The user's salt and hash, then the user's roles joined with ";".
CREATE PROCEDURE ZALDANO_USER_AUTH(IN p_site VARCHAR(255), IN p_user VARCHAR(50))
BEGIN
  DECLARE v_site INT DEFAULT SITE_ID_OF(p_site);
  SELECT ID, SALT, PASSWORD_HASH FROM ZALDANO_USER WHERE SITE_ID = v_site AND USER_NAME = p_user;
  SELECT IFNULL(GROUP_CONCAT(R.ROLE_NAME ORDER BY R.ROLE_NAME SEPARATOR ';'), '') AS ROLES
  FROM ZALDANO_USER U JOIN ZALDANO_USER_ROLE UR ON UR.USER_ID = U.ID JOIN ZALDANO_ROLE R ON R.ID = UR.ROLE_ID
  WHERE U.SITE_ID = v_site AND U.USER_NAME = p_user;
END //

-- The site's users (p_id NULL) or one of them, each with its roles joined with ";".
CREATE PROCEDURE ZALDANO_USER_SELECT(IN p_site VARCHAR(255), IN p_id INT)
  SELECT U.ID, U.USER_NAME, U.USER_DISPLAY_NAME, U.EMAIL, U.IS_INTERNAL, U.STATUS, U.CREATION_DATE,
         IFNULL((SELECT GROUP_CONCAT(R.ROLE_NAME ORDER BY R.ROLE_NAME SEPARATOR ';') FROM ZALDANO_USER_ROLE UR
                 JOIN ZALDANO_ROLE R ON R.ID = UR.ROLE_ID WHERE UR.USER_ID = U.ID), '') AS ROLES
  FROM ZALDANO_USER U WHERE U.SITE_ID = SITE_ID_OF(p_site) AND (p_id IS NULL OR U.ID = p_id)
  ORDER BY U.USER_NAME //

-- Id 0 inserts a user; any other id updates it, keeping the password when hash and salt are "0".
CREATE PROCEDURE ZALDANO_USER_INSERT(IN p_id INT, IN p_site VARCHAR(255), IN p_name VARCHAR(50),
  IN p_display VARCHAR(100), IN p_hash VARCHAR(100), IN p_salt VARCHAR(50), IN p_email VARCHAR(100))
BEGIN
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_USER (SITE_ID, USER_NAME, USER_DISPLAY_NAME, PASSWORD_HASH, SALT, EMAIL)
    VALUES (SITE_ID_OF(p_site), p_name, p_display, p_hash, p_salt, p_email);
  ELSE
    UPDATE ZALDANO_USER SET USER_NAME = p_name, USER_DISPLAY_NAME = p_display, EMAIL = p_email,
      PASSWORD_HASH = IF(p_hash = '0', PASSWORD_HASH, p_hash), SALT = IF(p_salt = '0', SALT, p_salt)
    WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site);
  END IF;
END //

-- Replaces the user's roles with the named ones (names joined with ";").
CREATE PROCEDURE ZALDANO_USER_ROLE_SAVE(IN p_id INT, IN p_roles VARCHAR(2000))
BEGIN
  DELETE FROM ZALDANO_USER_ROLE WHERE USER_ID = p_id;
  INSERT INTO ZALDANO_USER_ROLE (USER_ID, ROLE_ID)
  SELECT U.ID, R.ID FROM ZALDANO_USER U JOIN ZALDANO_ROLE R ON R.SITE_ID = U.SITE_ID
  WHERE U.ID = p_id AND FIND_IN_SET(R.ROLE_NAME, REPLACE(p_roles, ';', ',')) > 0;
END //

CREATE PROCEDURE ZALDANO_USER_DELETE(IN p_site VARCHAR(255), IN p_id INT)
BEGIN
  DELETE UR FROM ZALDANO_USER_ROLE UR JOIN ZALDANO_USER U ON U.ID = UR.USER_ID
  WHERE U.ID = p_id AND U.SITE_ID = SITE_ID_OF(p_site);
  DELETE FROM ZALDANO_USER WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site);
END //

-- The site's roles (p_id NULL) or one of them.
CREATE PROCEDURE ZALDANO_ROLE_SELECT(IN p_site VARCHAR(255), IN p_id INT)
  SELECT ID, ROLE_NAME, IS_INTERNAL FROM ZALDANO_ROLE
  WHERE SITE_ID = SITE_ID_OF(p_site) AND (p_id IS NULL OR ID = p_id) ORDER BY ID //

-- Id 0 inserts a page; any other id updates it.
CREATE PROCEDURE ZALDANO_PAGE_SAVE(IN p_id INT, IN p_site VARCHAR(255), IN p_name VARCHAR(100), IN p_caption VARCHAR(100),
  IN p_title VARCHAR(255), IN p_desc VARCHAR(500), IN p_keywords VARCHAR(500), IN p_parent VARCHAR(100), IN p_published TINYINT,
  IN p_root TINYINT, IN p_menu TINYINT, IN p_view VARCHAR(500), IN p_add VARCHAR(500), IN p_edit VARCHAR(500),
  IN p_delete VARCHAR(500), IN p_move VARCHAR(500), IN p_add_module VARCHAR(500), IN p_deleted TINYINT,
  IN p_load_shared TINYINT, IN p_sort INT, IN p_viewstate TINYINT)
BEGIN
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_PAGE (SITE_ID, PAGE_NAME, PAGE_CAPTION, META_TITLE, META_DESC, META_KEYWORDS, PARENT_PAGE_NAME,
      IS_PUBLISHED, IS_ROOT, IS_MENU_ITEM, VIEW_ROLES, ADD_ROLES, EDIT_ROLES, DELETE_ROLES, MOVE_ROLES, ADD_MODULE_ROLES,
      IS_DELETED, LOAD_SHARED_MODULES, PAGE_SORT, IS_VIEWSTATE_ENABLED)
    VALUES (SITE_ID_OF(p_site), p_name, p_caption, p_title, p_desc, p_keywords, p_parent, p_published, p_root, p_menu,
      p_view, p_add, p_edit, p_delete, p_move, p_add_module, p_deleted, p_load_shared, p_sort, p_viewstate);
  ELSE
    UPDATE ZALDANO_PAGE SET PAGE_NAME = p_name, PAGE_CAPTION = p_caption, META_TITLE = p_title, META_DESC = p_desc,
      META_KEYWORDS = p_keywords, PARENT_PAGE_NAME = p_parent, IS_PUBLISHED = p_published, IS_ROOT = p_root,
      IS_MENU_ITEM = p_menu, VIEW_ROLES = p_view, ADD_ROLES = p_add, EDIT_ROLES = p_edit, DELETE_ROLES = p_delete,
      MOVE_ROLES = p_move, ADD_MODULE_ROLES = p_add_module, IS_DELETED = p_deleted, LOAD_SHARED_MODULES = p_load_shared,
      PAGE_SORT = p_sort, IS_VIEWSTATE_ENABLED = p_viewstate
    WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site);
  END IF;
END //

-- Marks the page deleted, or undeletes a deleted one.
CREATE PROCEDURE ZALDANO_PAGE_DELETE(IN p_site VARCHAR(255), IN p_name VARCHAR(100))
  UPDATE ZALDANO_PAGE SET IS_DELETED = 1 - IS_DELETED WHERE SITE_ID = SITE_ID_OF(p_site) AND PAGE_NAME = p_name //

CREATE PROCEDURE ZALDANO_DIV_SELECT(IN p_site VARCHAR(255))
  SELECT ID, DIV_NAME, DIV_SORT FROM ZALDANO_DIV WHERE SITE_ID = SITE_ID_OF(p_site) ORDER BY DIV_SORT //

-- The registered controls, administration ones (p_is_admin 1) or the others.
CREATE PROCEDURE ZALDANO_MOD_SELECT(IN p_site VARCHAR(255), IN p_is_admin TINYINT)
  SELECT * FROM ZALDANO_MOD WHERE IS_ADMIN = p_is_admin ORDER BY MOD_FRIENDLY_NAME //

-- Id 0 places a module on the page; any other id updates the placement.
CREATE PROCEDURE ZALDANO_PAGE_MOD_SAVE(IN p_id INT, IN p_site VARCHAR(255), IN p_page VARCHAR(100), IN p_mod_id INT,
  IN p_title VARCHAR(100), IN p_div_id INT, IN p_published TINYINT, IN p_all_pages TINYINT, IN p_view VARCHAR(500),
  IN p_edit VARCHAR(500), IN p_delete VARCHAR(500), IN p_move VARCHAR(500), IN p_edit_contents VARCHAR(500), IN p_sort INT)
BEGIN
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_PAGE_MOD (PAGE_ID, MOD_ID, DIV_ID, MOD_TITLE, MOD_SORT, IS_MOD_PUBLISHED, SHOW_ON_ALL_PAGES,
      MOD_VIEW_ROLE, MOD_EDIT_ROLE, MOD_DELETE_ROLE, MOD_MOVE_ROLE, MOD_EDIT_CONTENTS_ROLE)
    SELECT ID, p_mod_id, p_div_id, p_title, p_sort, p_published, p_all_pages, p_view, p_edit, p_delete, p_move, p_edit_contents
    FROM ZALDANO_PAGE WHERE SITE_ID = SITE_ID_OF(p_site) AND PAGE_NAME = p_page;
  ELSE
    UPDATE ZALDANO_PAGE_MOD SET MOD_ID = p_mod_id, DIV_ID = p_div_id, MOD_TITLE = p_title, MOD_SORT = p_sort,
      IS_MOD_PUBLISHED = p_published, SHOW_ON_ALL_PAGES = p_all_pages, MOD_VIEW_ROLE = p_view, MOD_EDIT_ROLE = p_edit,
      MOD_DELETE_ROLE = p_delete, MOD_MOVE_ROLE = p_move, MOD_EDIT_CONTENTS_ROLE = p_edit_contents
    WHERE ID = p_id;
  END IF;
END //

CREATE PROCEDURE ZALDANO_PAGE_MOD_SELECT_Sp(IN p_id INT)
  SELECT ID AS PAGE_MOD_ID, MOD_ID, DIV_ID, MOD_TITLE, MOD_SORT, IS_MOD_PUBLISHED, IS_MOD_DELETED, SHOW_ON_ALL_PAGES,
         MOD_VIEW_ROLE, MOD_EDIT_ROLE, MOD_DELETE_ROLE, MOD_MOVE_ROLE, MOD_EDIT_CONTENTS_ROLE
  FROM ZALDANO_PAGE_MOD WHERE ID = p_id //

-- Action 1 moves the module to the recycle bin, 0 brings it back, 5 removes it.
CREATE PROCEDURE ZALDANO_PAGE_MOD_DELETE(IN p_id INT, IN p_action INT)
BEGIN
  IF p_action = 5 THEN
    DELETE FROM ZALDANO_MOD_HTML WHERE PAGE_MOD_ID = p_id;
    DELETE FROM ZALDANO_PAGE_MOD WHERE ID = p_id;
  ELSEIF p_action IN (0, 1) THEN
    UPDATE ZALDANO_PAGE_MOD SET IS_MOD_DELETED = p_action WHERE ID = p_id;
  END IF;
END //

-- Id 0 adds a role; any other id renames it.
CREATE PROCEDURE ZALDANO_ROLE_SAVE(IN p_id INT, IN p_site VARCHAR(255), IN p_name VARCHAR(50))
BEGIN
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_ROLE (SITE_ID, ROLE_NAME) VALUES (SITE_ID_OF(p_site), p_name);
  ELSE
    UPDATE ZALDANO_ROLE SET ROLE_NAME = p_name WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site) AND IS_INTERNAL = 0;
  END IF;
END //

CREATE PROCEDURE ZALDANO_ROLE_DELETE(IN p_site VARCHAR(255), IN p_id INT)
BEGIN
  DELETE UR FROM ZALDANO_USER_ROLE UR JOIN ZALDANO_ROLE R ON R.ID = UR.ROLE_ID
  WHERE R.ID = p_id AND R.SITE_ID = SITE_ID_OF(p_site) AND R.IS_INTERNAL = 0;
  DELETE FROM ZALDANO_ROLE WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site) AND IS_INTERNAL = 0;
END //

-- Stores the HTML text of a module (p_title is not kept).
CREATE PROCEDURE ZALDANO_MOD_HTML_SAVE(IN p_page_mod_id INT, IN p_title VARCHAR(100), IN p_text MEDIUMTEXT)
  INSERT INTO ZALDANO_MOD_HTML (PAGE_MOD_ID, HTML_TEXT) VALUES (p_page_mod_id, p_text)
  ON DUPLICATE KEY UPDATE HTML_TEXT = p_text //

-- The site's forms.
CREATE PROCEDURE ZALDANO_OBJ_SELECT_TABLES(IN p_site VARCHAR(255))
  SELECT * FROM ZALDANO_OBJ WHERE SITE_ID = SITE_ID_OF(p_site) ORDER BY OBJ_NAME //

CREATE PROCEDURE ZALDANO_OBJ_SELECT(IN p_id INT)
  SELECT * FROM ZALDANO_OBJ WHERE ID = p_id //

-- Id 0 adds a form and creates its data table, with an auto-numbered ID column; any other id
-- updates it. Name and description come with their quotes doubled, which is undone here.
CREATE PROCEDURE ZALDANO_OBJ_SAVE(IN p_id INT, IN p_site VARCHAR(255), IN p_name VARCHAR(100), IN p_is_form TINYINT,
  IN p_desc VARCHAR(1000), IN p_is_internal TINYINT, IN p_is_active TINYINT)
BEGIN
  SET p_name = REPLACE(p_name, '''''', ''''), p_desc = REPLACE(p_desc, '''''', '''');
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_OBJ (SITE_ID, OBJ_NAME, OBJ_DESC, IS_FORM, IS_INTERNAL, IS_ACTIVE)
    VALUES (SITE_ID_OF(p_site), p_name, p_desc, p_is_form, p_is_internal, p_is_active);
    SET p_id = LAST_INSERT_ID();
    UPDATE ZALDANO_OBJ SET TABLE_NAME = CONCAT('ZALDANO_DATA_', p_id) WHERE ID = p_id;
    SET @obj_sql = CONCAT('CREATE TABLE ZALDANO_DATA_', p_id, ' (ID INT AUTO_INCREMENT PRIMARY KEY)');
    PREPARE obj_stmt FROM @obj_sql;
    EXECUTE obj_stmt;
    DEALLOCATE PREPARE obj_stmt;
  ELSE
    UPDATE ZALDANO_OBJ SET OBJ_NAME = p_name, OBJ_DESC = p_desc, IS_FORM = p_is_form, IS_INTERNAL = p_is_internal,
      IS_ACTIVE = p_is_active WHERE ID = p_id AND SITE_ID = SITE_ID_OF(p_site);
  END IF;
END //

-- The form's columns with their type names, and the form's name and description on each row.
CREATE PROCEDURE ZALDANO_COL_SELECT_COLUMNS(IN p_obj_id INT)
  SELECT C.*, T.COL_TYPE, O.OBJ_NAME, O.OBJ_DESC FROM ZALDANO_COL C
  JOIN ZALDANO_COL_TYPE T ON T.ID = C.ZALDANO_COL_TYPE_ID JOIN ZALDANO_OBJ O ON O.ID = C.OBJ_ID
  WHERE C.OBJ_ID = p_obj_id ORDER BY C.ID //

CREATE PROCEDURE ZALDANO_COL_SELECT_COL(IN p_id INT)
  SELECT C.*, T.COL_TYPE FROM ZALDANO_COL C JOIN ZALDANO_COL_TYPE T ON T.ID = C.ZALDANO_COL_TYPE_ID WHERE C.ID = p_id //

CREATE PROCEDURE ZALDANO_COL_TYPE_SELECT(IN p_site VARCHAR(255))
  SELECT ID, COL_TYPE FROM ZALDANO_COL_TYPE ORDER BY ID //

-- Id 0 adds a column to the form and to its data table; any other id updates it, renaming the
-- data table's column with it. Values come with their quotes doubled, which is undone here.
CREATE PROCEDURE ZALDANO_COL_SAVE(IN p_id INT, IN p_obj_id INT, IN p_name VARCHAR(64), IN p_caption VARCHAR(100),
  IN p_desc VARCHAR(1000), IN p_type_id INT, IN p_ext_data VARCHAR(4000))
BEGIN
  DECLARE v_table VARCHAR(64) DEFAULT (SELECT TABLE_NAME FROM ZALDANO_OBJ WHERE ID = p_obj_id);
  DECLARE v_old VARCHAR(64) DEFAULT (SELECT ZALDANO_COL_NAME FROM ZALDANO_COL WHERE ID = p_id);
  SET p_name = REPLACE(REPLACE(p_name, '''''', ''''), '`', ''), p_caption = REPLACE(p_caption, '''''', ''''),
      p_desc = REPLACE(p_desc, '''''', '''');
  IF p_id = 0 THEN
    INSERT INTO ZALDANO_COL (OBJ_ID, ZALDANO_COL_NAME, ZALDANO_COL_CAPTION, ZALDANO_COL_DESC, ZALDANO_COL_TYPE_ID, COL_EXT_DATA)
    VALUES (p_obj_id, p_name, p_caption, p_desc, p_type_id, p_ext_data);
    SET @col_sql = CONCAT('ALTER TABLE `', v_table, '` ADD COLUMN `', p_name, '` TEXT NULL');
  ELSE
    UPDATE ZALDANO_COL SET ZALDANO_COL_NAME = p_name, ZALDANO_COL_CAPTION = p_caption, ZALDANO_COL_DESC = p_desc,
      ZALDANO_COL_TYPE_ID = p_type_id, COL_EXT_DATA = p_ext_data WHERE ID = p_id;
    SET @col_sql = CONCAT('ALTER TABLE `', v_table, '` CHANGE COLUMN `', v_old, '` `', p_name, '` TEXT NULL');
  END IF;
  PREPARE col_stmt FROM @col_sql;
  EXECUTE col_stmt;
  DEALLOCATE PREPARE col_stmt;
END //

CREATE PROCEDURE ZALDANO_GET_TABLE_NAME(IN p_site VARCHAR(255), IN p_obj_id INT)
  SELECT TABLE_NAME AS Table_Name FROM ZALDANO_OBJ WHERE ID = p_obj_id AND SITE_ID = SITE_ID_OF(p_site) //

DELIMITER ;
