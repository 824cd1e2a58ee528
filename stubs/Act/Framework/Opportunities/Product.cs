// Stand-in for the Act! SDK (Act.Framework.Opportunities): products, kept in the database file.
namespace Act.Framework.Opportunities
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Product : MutableEntity
    {
        protected internal Product()
        {
        }
    }

    public partial class ProductFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ProductFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class ProductList : MutableEntityList<Product>
    {
        internal ProductList(System.Collections.Generic.IEnumerable<Product> items) : base(items)
        {
        }
    }

    public partial class ProductManager : MutableEntityManager<Product>
    {
        internal ProductManager(ActFramework framework) : base(framework, "Product")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new ProductFieldDescriptor(Framework, field);
        }

        public ProductFieldDescriptor[] GetProductFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<ProductFieldDescriptor>().ToArray();
        }

        /// <summary>A new product; it is written to the database file by its Update.</summary>
        public Product CreateProduct()
        {
            return CreateEntity();
        }

        public ProductList GetProducts(SortCriteria[] sortCriteria)
        {
            return new ProductList(Sort(AllEntities(), sortCriteria));
        }
    }
}
