/*
 * Abstracts how an SQLite connection is obtained, so callers can get one without knowing how it is
 * created.
 */
using SQLite;

namespace App5.Baza
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
