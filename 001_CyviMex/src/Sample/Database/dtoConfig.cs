/*
 * One config row: the indexed key Codice, its Valore, and an auto-numbered Id.
 */
using SQLite;

namespace CyviMex.Sample.Database
{
    public class dtoConfig
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public string Codice { get; set; }
        public string Valore { get; set; }
    }
}
