/*
 * Defines a SQLite row pairing an auto-numbered key with a customer id string.
 */
using System;

using SQLite;

namespace QBImportTable.Classes.DB
{
    public class CustomerTable
    {
        /// <summary>
        /// SQLite assigns Id on insert.
        /// </summary>
        [AutoIncrement]
        [PrimaryKey]
        public int Id { get; set; }
        public String CustomerId { get; set; }
    }
}
