namespace App5
{
    /// <summary>
    /// A task of the to-do service; a list shows it by its name.
    /// </summary>
    public class TodoItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public bool Done { get; set; }

        public override string ToString() => Name;
    }
}
