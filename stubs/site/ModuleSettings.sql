/* Host stand-in: DotNetNuke's module settings table in the site's database, one row per module and
   setting name. Re-runnable; start.sh runs it. */
CREATE TABLE IF NOT EXISTS ModuleSettings (
    ModuleID INT NOT NULL,
    SettingName VARCHAR(50) NOT NULL,
    SettingValue TEXT NULL,
    PRIMARY KEY (ModuleID, SettingName)
);
