/*
 * Category request and response shapes and the generic activation toggle request, nested inside
 * Base and imported by static using.
 */
using System;

namespace Jalrono.Entities
{
    public class Base
    {
        public class CategoryResponse
        {
            public Guid CategoryID { get; set; }
            public string CategoryName { get; set; }
            public bool IsActive { get; set; }
        }

        public class CategoryRequest
        {
            /// <summary>
            /// Guid.Empty means create a new category in AddandUpdateCategory, and any other value
            /// means update that category.
            /// </summary>
            public Guid CategoryID { get; set; }
            public string CategoryName { get; set; }
            public Guid UserID { get; set; }
        }

        public class EnableDisableItemsRequest
        {
            public Guid ID { get; set; }
            public bool IsActive { get; set; }
            /// <summary>
            /// Must exactly match "Category", "Product" or "SubProduct", which are the keys
            /// ProductRepository uses to pick the table. Any other value makes the toggle throw.
            /// </summary>
            public string ItemCategory { get; set; }
        }
    }
}
