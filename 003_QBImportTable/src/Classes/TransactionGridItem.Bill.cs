using System;

namespace QBImportTable.Classes {
    // What the bill editor (EditBillForm) keeps with each item of its lists.
    public partial class TransactionGridItem {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public string ItemListID { get; set; }
        public string ItemRef { get; set; }
        public string ItemType { get; set; }
    }
}
