/*
 * Manages categories, products and sub-products in PostgreSQL using Dapper. The bulk add methods
 * wrap their inserts in one transaction, so a batch is stored whole or not at all. Status results
 * come from affected row counts, and one activation toggle covers all three item types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using Npgsql;
using static Jalrono.Entities.Base;
using static Jalrono.Entities.ProductEntity;

namespace Jalrono.Data
{
    public class ProductRepository : IProductRepository
    {
        /// <summary>
        /// Already contains WHERE CategoryID, so any extra filter appended to it must begin with
        /// AND.
        /// </summary>
        private const string SelectProducts = "SELECT ProductID, CategoryID, ProductName, ProductLogoName_Small, ProductLogoName_Big, IsActive FROM Products WHERE CategoryID = @categoryId";
        private static readonly Dictionary<string, string> EnableDisableItemsSql = new Dictionary<string, string>
        {
            ["Category"] = "UPDATE Categories SET IsActive = @IsActive WHERE CategoryID = @ID",
            ["Product"] = "UPDATE Products SET IsActive = @IsActive WHERE ProductID = @ID",
            ["SubProduct"] = "UPDATE SubProducts SET IsActive = @IsActive WHERE SubProductID = @ID"
        };
        private readonly NpgsqlDataSource _dataSource;

        public ProductRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public StatusEntity EnableDisableItems(EnableDisableItemsRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // The dictionary lookup is exact and case-sensitive. Any other ItemCategory, such as
            // "product", throws KeyNotFoundException, and a null one throws ArgumentNullException.
            int rows = connection.Execute(EnableDisableItemsSql[request.ItemCategory], request);
            // Uses the category text in the message, so "Product" produces "Product status
            // updated" or "Product not found".
            return new StatusEntity(rows > 0, rows > 0 ? request.ItemCategory + " status updated" : request.ItemCategory + " not found");
        }

        public List<GetProductListResponse> GetProductList(Guid categoryId, Guid excludeProductID, string source)
        {
            using var connection = _dataSource.OpenConnection();
            // Returns active products in the category except the one whose ID equals
            // excludeProductID.
            return connection.Query<GetProductListResponse>(SelectProducts + " AND IsActive AND ProductID <> @excludeProductID ORDER BY ProductName",
                new { categoryId, excludeProductID }).ToList();
        }

        public StatusEntity<AddProduct> AddMultipleProducts(List<AddProduct> products)
        {
            using var connection = _dataSource.OpenConnection();
            using var transaction = connection.BeginTransaction();
            foreach (var product in products)
            {
                // Each insert returns the generated ProductID, which is written back into the
                // caller's list item. The returned list therefore carries the new IDs.
                product.ProductID = connection.ExecuteScalar<Guid>(
                    @"INSERT INTO Products (CategoryID, ProductName, ProductLogoName_Small, ProductLogoName_Big, CreatedBy)
                      VALUES (@CategoryID, @ProductName, @ProductLogoName_Small, @ProductLogoName_Big, @UserID) RETURNING ProductID", product, transaction);
            }
            // An exception during any insert skips the commit, and disposal then rolls back every
            // insert in the batch. An empty list commits nothing and still reports success.
            transaction.Commit();
            return new StatusEntity<AddProduct>(true, "Products added", products);
        }

        public StatusEntity EditProduct(EditProductRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // Can move a product to another category because CategoryID is overwritten too.
            int rows = connection.Execute(
                @"UPDATE Products SET CategoryID = @CategoryID, ProductName = @ProductName, ProductLogoName_Small = @ProductLogoName_Small,
                  ProductLogoName_Big = @ProductLogoName_Big, ModifiedBy = @UserID WHERE ProductID = @ProductID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Product updated" : "Product not found");
        }

        public List<GetProductListResponse> GetProductListByAll(Guid categoryId)
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<GetProductListResponse>(SelectProducts + " ORDER BY ProductName", new { categoryId }).ToList();
        }

        public List<GetSubProductListResponse> GetSubProduct(Guid productID)
        {
            using var connection = _dataSource.OpenConnection();
            // Sorted by Amount first, so sub-products appear from cheapest to most expensive, with
            // the name breaking ties.
            return connection.Query<GetSubProductListResponse>(
                "SELECT SubProductID, ProductID, SubProductName, Amount, IsActive FROM SubProducts WHERE ProductID = @productID ORDER BY Amount, SubProductName",
                new { productID }).ToList();
        }

        public StatusEntity AddSubProducts(List<AddSubProduct> subProducts)
        {
            using var connection = _dataSource.OpenConnection();
            using var transaction = connection.BeginTransaction();
            // Given a list, Dapper runs the INSERT once per element inside the transaction.
            connection.Execute("INSERT INTO SubProducts (ProductID, SubProductName, Amount, CreatedBy) VALUES (@ProductID, @SubProductName, @Amount, @UserID)",
                subProducts, transaction);
            transaction.Commit();
            // Reports success whenever no exception occurred, including when the list was empty.
            return new StatusEntity(true, "Sub-products added");
        }

        public StatusEntity EditSubProduct(EditSubProductRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // Only the name and amount can change. The sub-product keeps its parent ProductID.
            int rows = connection.Execute(
                "UPDATE SubProducts SET SubProductName = @SubProductName, Amount = @Amount, ModifiedBy = @UserID WHERE SubProductID = @SubProductID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Sub-product updated" : "Sub-product not found");
        }
    }
}
