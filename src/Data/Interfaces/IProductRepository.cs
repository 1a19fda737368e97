/*
 * Contract for managing categories, products and sub-products. It covers filtered listings, bulk
 * inserts, edits, and an activation toggle in which a string picks the item type.
 */
using System;
using System.Collections.Generic;
using Jalrono.Entities;
using static Jalrono.Entities.Base;
using static Jalrono.Entities.ProductEntity;

namespace Jalrono.Data.Interfaces
{
    public interface IProductRepository
    {
        StatusEntity EnableDisableItems(EnableDisableItemsRequest request);
        List<GetProductListResponse> GetProductList(Guid categoryId, Guid excludeProductID, string source);
        /// <summary>
        /// The implementation returns the input items with their generated ProductIDs filled in.
        /// </summary>
        StatusEntity<AddProduct> AddMultipleProducts(List<AddProduct> products);
        StatusEntity EditProduct(EditProductRequest request);
        List<GetProductListResponse> GetProductListByAll(Guid categoryId);
        List<GetSubProductListResponse> GetSubProduct(Guid productID);
        StatusEntity AddSubProducts(List<AddSubProduct> subProducts);
        StatusEntity EditSubProduct(EditSubProductRequest request);
    }
}
