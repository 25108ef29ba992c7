using App5.Baza;

namespace App5
{
    public partial class App
    {
        static ContactDataBase database;

        /// <summary>
        /// The job pages' local database, opened on first use (the platform's ISQLite is there by then).
        /// </summary>
        public static ContactDataBase Database => database ?? (database = new ContactDataBase());

        public static TodoItemManager TodoManager { get; } = new TodoItemManager();
    }
}
