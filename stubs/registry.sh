#!/bin/bash
# Stand-in for the suite's installer: writes what it would put in the registry (Mono keeps a
# file-backed registry under ~/.mono/registry): the logon profile "demo" (Mono keeps registry key names in lower case), which points at the
# database stand-in on this machine (stubs/db.sh, port ECM_DB_PORT), and the program's Version.
set -e
PORT="${ECM_DB_PORT:-3307}"
csharp -e "
var p = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\DG\Logon\Profiles\demo\");
p.SetValue(\"SQLServer\", \"127.0.0.1,$PORT\");
p.SetValue(\"DGServer\", \"127.0.0.1\");
p.SetValue(\"DGServerPort\", 8850);
p.SetValue(\"Company\", \"DEMO\");
p.SetValue(\"BranchID\", 1);
p.SetValue(\"Branch\", \"MAIN\");
p.SetValue(\"ShowOnlyLoggedInBranch\", 0);
p.Close();
var a = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\DG\Applications\ecmAPP\");
a.SetValue(\"Version\", \"4.5.1\");
a.Close();
"
