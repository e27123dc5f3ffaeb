/*
 * Key/value setting row; Key is the SQLite primary key, so each key has one row.
 */
using SQLite;

namespace MobileApp.Core.Models
{
    public class AppConfiguration
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
