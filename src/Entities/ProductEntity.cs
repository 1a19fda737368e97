using System;
using System.Collections.Generic;

namespace Jalrono.Entities
{
    public class ProductEntity
    {
        public class GetProductListResponse
        {
            public Guid ProductID { get; set; }
            public Guid CategoryID { get; set; }
            public string ProductName { get; set; }
            public string ProductLogoName_Small { get; set; }
            public string ProductLogoName_Big { get; set; }
            public string ProductLogoPath_Small { get; set; }
            public string ProductLogoPath_Big { get; set; }
            public bool IsActive { get; set; }
        }

        public class AddProduct
        {
            public Guid ProductID { get; set; }
            public Guid CategoryID { get; set; }
            public string ProductName { get; set; }
            public string ProductLogoName_Small { get; set; }
            public string ProductLogoName_Big { get; set; }
            public Guid UserID { get; set; }
        }

        public class AddProductList
        {
            public List<AddProduct> Products { get; set; }
        }

        public class EditProductRequest : AddProduct
        {
        }

        public class GetSubProductListResponse
        {
            public Guid SubProductID { get; set; }
            public Guid ProductID { get; set; }
            public string SubProductName { get; set; }
            public decimal Amount { get; set; }
            public bool IsActive { get; set; }
        }

        public class AddSubProduct
        {
            public Guid SubProductID { get; set; }
            public Guid ProductID { get; set; }
            public string SubProductName { get; set; }
            public decimal Amount { get; set; }
            public Guid UserID { get; set; }
        }

        public class AddSubProductList
        {
            public List<AddSubProduct> SubProducts { get; set; }
        }

        public class EditSubProductRequest : AddSubProduct
        {
        }
    }
}
