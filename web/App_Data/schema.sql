-- The site's database (SQLite): every table and view the pages name, and the seed.
-- The D3 (福彩) and P3 (體彩) tables are twins. Dates are text 'yyyy-MM-dd HH:mm[:ss]'.
-- Every table is STRICT: a number column refuses text that is no number, as Access's typed columns do.

CREATE TABLE AdminUser (AdminId TEXT PRIMARY KEY, AdminPassword TEXT, AdminName TEXT, AdminLevel TEXT,
  AdminHelper TEXT, CoNo TEXT, EditChip TEXT, ChipList TEXT, class_id TEXT) STRICT;

CREATE TABLE D3NoWin (sysid INTEGER PRIMARY KEY, tmwinno TEXT, tmwindate TEXT, tmwinName TEXT, tmwinstart TEXT,
  tmwinzmend TEXT, tmwinend TEXT, tmwinmemo TEXT, tmManageMemo TEXT, CoNo TEXT,
  TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT,
  TmZmSum INTEGER, TmZmDa INTEGER, TmZmXa INTEGER, TmZmHeda INTEGER, TmZmSumda INTEGER, TmZmSumxa INTEGER,
  TmZmAXa TEXT, TmZmBXa TEXT, TmZmCXa TEXT, TmDate TEXT, Manageid TEXT, ManageName TEXT, ManageDate TEXT,
  WinState INTEGER, AutoextPlayWin INTEGER, AutoextClearZreo INTEGER, UrlWinNoInfo TEXT) STRICT;

CREATE TABLE D3NoDate (SysId INTEGER PRIMARY KEY, tmwinno TEXT, tmwindate TEXT, tmwinName TEXT, tmwinstart TEXT,
  tmwinzmend TEXT, tmwinend TEXT, CoNo TEXT, TmDate TEXT, Manageid TEXT, ManageName TEXT, WinState INTEGER,
  ManageDate TEXT) STRICT;

CREATE TABLE D3NoKJ (UserId INTEGER PRIMARY KEY, TmNo TEXT, TmDate TEXT, tmwinName TEXT,
  TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT,
  ManageId TEXT, ManageName TEXT, ManageDate TEXT, CONO TEXT) STRICT;

CREATE TABLE D3Win (sysid INTEGER PRIMARY KEY, tmDateNo TEXT, TmTypeId TEXT, TmTypeName TEXT, tmnouser INTEGER,
  tmno TEXT, tmnoMemo TEXT, tmnoValue TEXT, tmje REAL, TmTypePl REAL, tmwinje REAL DEFAULT 0,
  TmTypeFs INTEGER DEFAULT 0, UserId TEXT, UserName TEXT, userDate TEXT, UserLevel INTEGER, class_id TEXT,
  IpAddress TEXT, TmClassId INTEGER, TmClassName TEXT, ManageDelete INTEGER DEFAULT 0,
  manageover INTEGER DEFAULT 0, CoNo TEXT) STRICT;

CREATE TABLE D3WinManage (CoNo TEXT, Tmdateno TEXT) STRICT;

CREATE TABLE P3NoWin (sysid INTEGER PRIMARY KEY, tmwinno TEXT, tmwindate TEXT, tmwinName TEXT, tmwinstart TEXT,
  tmwinzmend TEXT, tmwinend TEXT, tmwinmemo TEXT, tmManageMemo TEXT, CoNo TEXT,
  TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT,
  TmZmSum INTEGER, TmZmDa INTEGER, TmZmXa INTEGER, TmZmHeda INTEGER, TmZmSumda INTEGER, TmZmSumxa INTEGER,
  TmZmAXa TEXT, TmZmBXa TEXT, TmZmCXa TEXT, TmDate TEXT, Manageid TEXT, ManageName TEXT, ManageDate TEXT,
  WinState INTEGER, AutoextPlayWin INTEGER, AutoextClearZreo INTEGER, UrlWinNoInfo TEXT) STRICT;
CREATE TABLE P3NoDate (SysId INTEGER PRIMARY KEY, tmwinno TEXT, tmwindate TEXT, tmwinName TEXT, tmwinstart TEXT,
  tmwinzmend TEXT, tmwinend TEXT, CoNo TEXT, TmDate TEXT, Manageid TEXT, ManageName TEXT, WinState INTEGER,
  ManageDate TEXT) STRICT;
CREATE TABLE P3NoKJ (UserId INTEGER PRIMARY KEY, TmNo TEXT, TmDate TEXT, tmwinName TEXT,
  TmZma TEXT, TmZmb TEXT, TmZmc TEXT, TmZmd TEXT, TmZme TEXT, TmZmf TEXT, TmZm TEXT,
  ManageId TEXT, ManageName TEXT, ManageDate TEXT, CONO TEXT) STRICT;
CREATE TABLE P3Win (sysid INTEGER PRIMARY KEY, tmDateNo TEXT, TmTypeId TEXT, TmTypeName TEXT, tmnouser INTEGER,
  tmno TEXT, tmnoMemo TEXT, tmnoValue TEXT, tmje REAL, TmTypePl REAL, tmwinje REAL DEFAULT 0,
  TmTypeFs INTEGER DEFAULT 0, UserId TEXT, UserName TEXT, userDate TEXT, UserLevel INTEGER, class_id TEXT,
  IpAddress TEXT, TmClassId INTEGER, TmClassName TEXT, ManageDelete INTEGER DEFAULT 0,
  manageover INTEGER DEFAULT 0, CoNo TEXT) STRICT;
CREATE TABLE P3WinManage (CoNo TEXT, Tmdateno TEXT) STRICT;

-- Bet types of both games; TmTypeValue is the value a bet of that type stands on.
CREATE TABLE D3Type (sysid INTEGER PRIMARY KEY, TmTypeId TEXT, TmTypeName TEXT, TmTypeValue TEXT,
  TmClassId INTEGER, CoNo TEXT) STRICT;

-- The history with the sum and the A (digits 1+2), B (2+3), C (1+3) odd "dr" / even "sa" marks.
CREATE VIEW v_D3NoKJ AS SELECT *, TmZma + TmZmb + TmZmc AS TmZmSum,
  iif((TmZma + TmZmb) % 2 = 1, 'dr', 'sa') AS TmZmAXa, iif((TmZmb + TmZmc) % 2 = 1, 'dr', 'sa') AS TmZmBXa,
  iif((TmZma + TmZmc) % 2 = 1, 'dr', 'sa') AS TmZmCXa FROM D3NoKJ;
CREATE VIEW v_P3NoKJ AS SELECT *, TmZma + TmZmb + TmZmc AS TmZmSum,
  iif((TmZma + TmZmb) % 2 = 1, 'dr', 'sa') AS TmZmAXa, iif((TmZmb + TmZmc) % 2 = 1, 'dr', 'sa') AS TmZmBXa,
  iif((TmZma + TmZmc) % 2 = 1, 'dr', 'sa') AS TmZmCXa FROM P3NoKJ;
CREATE VIEW v_D3Win AS SELECT * FROM D3Win;
CREATE VIEW v_P3Win AS SELECT * FROM P3Win;

-- Seed: one company, its level-0 administrator, the current draw of each game and the bet types.
INSERT INTO AdminUser VALUES ('admin', 'admin888', '管理员', '0', '0', 'C01', '1', '1', 'C01');
INSERT INTO D3NoWin (tmwinno, tmwindate, tmwinName, tmwinstart, tmwinzmend, tmwinend, tmwinmemo, tmManageMemo, CoNo,
  TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa,
  TmZmAXa, TmZmBXa, TmZmCXa, TmDate, Manageid, ManageName, ManageDate, WinState, AutoextPlayWin, AutoextClearZreo,
  UrlWinNoInfo)
  VALUES ('26001', '2026-01-01 21:15', '第26001期', '2026-01-01 08:00', '2026-01-01 20:00', '2026-01-01 20:00', '', '',
  'C01', '', '', '', '', '', '', '', 0, 0, 0, 0, 0, 0, '', '', '', '2026-01-01 08:00', 'admin', '管理员',
  '2026-01-01 08:00', 0, 1, 1, '');
INSERT INTO P3NoWin SELECT * FROM D3NoWin;
WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 27)
INSERT INTO D3Type (TmTypeId, TmTypeName, TmTypeValue, TmClassId, CoNo)
  SELECT '101', '直选', '', 1, 'C01'
  UNION ALL SELECT c || i, substr('百十个', c - 1, 1) || '位' || i, i, c, 'C01' FROM n, (SELECT 2 AS c UNION SELECT 3 UNION SELECT 4) WHERE i < 10
  UNION ALL SELECT '5' || i, '和值' || i, i, 5, 'C01' FROM n
  UNION ALL SELECT c || v, substr('ABC', c - 5, 1) || iif(v = 'dr', '单', '双'), v, c, 'C01'
    FROM (SELECT 6 AS c UNION SELECT 7 UNION SELECT 8), (SELECT 'dr' AS v UNION SELECT 'sa');

-- Like Access's Date/Time columns, the draw and schedule dates refuse a value that is no date: the write
-- aborts and the page gets an OleDbException. IsDate() is the site's own (stubs/OleDb.cs), so these come
-- after the seed, which the sqlite3 shell loads.
CREATE TRIGGER D3NoWin_Insert BEFORE INSERT ON D3NoWin WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'D3NoWin: not a date'); END;
CREATE TRIGGER D3NoWin_Update BEFORE UPDATE OF tmwinstart, tmwindate, tmwinzmend, tmwinend ON D3NoWin WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'D3NoWin: not a date'); END;
CREATE TRIGGER D3NoDate_Insert BEFORE INSERT ON D3NoDate WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'D3NoDate: not a date'); END;
CREATE TRIGGER D3NoDate_Update BEFORE UPDATE OF tmwinstart, tmwindate, tmwinzmend, tmwinend ON D3NoDate WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'D3NoDate: not a date'); END;
CREATE TRIGGER D3NoKJ_Insert BEFORE INSERT ON D3NoKJ WHEN NOT IsDate(NEW.TmDate)
  BEGIN SELECT RAISE(ABORT, 'D3NoKJ: not a date'); END;
CREATE TRIGGER P3NoWin_Insert BEFORE INSERT ON P3NoWin WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'P3NoWin: not a date'); END;
CREATE TRIGGER P3NoWin_Update BEFORE UPDATE OF tmwinstart, tmwindate, tmwinzmend, tmwinend ON P3NoWin WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'P3NoWin: not a date'); END;
CREATE TRIGGER P3NoDate_Insert BEFORE INSERT ON P3NoDate WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'P3NoDate: not a date'); END;
CREATE TRIGGER P3NoDate_Update BEFORE UPDATE OF tmwinstart, tmwindate, tmwinzmend, tmwinend ON P3NoDate WHEN NOT (IsDate(NEW.tmwinstart) AND IsDate(NEW.tmwindate) AND IsDate(NEW.tmwinzmend) AND IsDate(NEW.tmwinend))
  BEGIN SELECT RAISE(ABORT, 'P3NoDate: not a date'); END;
CREATE TRIGGER P3NoKJ_Insert BEFORE INSERT ON P3NoKJ WHEN NOT IsDate(NEW.TmDate)
  BEGIN SELECT RAISE(ABORT, 'P3NoKJ: not a date'); END;
