/*
 * Holds the three collections of objects, lines and schema rows as sortable binding lists. The
 * constructor creates them empty, and the private setters stop other classes from replacing them.
 */
namespace TortazoModel
{
    public class TortazoModel
    {
        public TortazoModel()
        {
            TortazoObjects = new SortableBindingList<TortazoObject>();
            LineObjects = new SortableBindingList<LineObject>();
            TortazoSchemas = new SortableBindingList<TortazoSchema>();
        }
        public SortableBindingList<TortazoObject> TortazoObjects { get; private set; }
        public SortableBindingList<LineObject> LineObjects { get; private set; }
        public SortableBindingList<TortazoSchema> TortazoSchemas { get; private set; }
    }
}
