// Stand-in for Selmo.Core's machine database: the panel only creates it and calls no member.
namespace Selmo.Core
{
    public class MachineDatabaseSqlite
    {
    }
}
