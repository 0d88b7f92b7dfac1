/*
 * Creates one shared MachineDatabaseSqlite the first time MDB is read, then returns that same
 * instance on every later read.
 */
using Selmo.Core;

namespace ElriTor
{
    public static class MachineDB
    {
        private static MachineDatabaseSqlite _MDB = null;

        public static MachineDatabaseSqlite MDB
        {
            get
            {
                if (_MDB == null)
                {
                    _MDB = new MachineDatabaseSqlite();
                }

                // The field is assigned only here, so the instance stays cached.
                return _MDB;
            }
        }
    }
}
