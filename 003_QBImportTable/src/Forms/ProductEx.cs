using System;

namespace QBImportTable.Forms
{
    /// <summary>
    /// A product as the activity map's product lookup lists it: its ID and the name shown.
    /// </summary>
    public class ProductEx
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }
}
