// Stand-in for Unity IAP's Product: there is no store, so only a caller's own code builds one.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(string id, string receipt)
        {
            definition = new ProductDefinition(id);
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }

        public string receipt { get; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }
}
