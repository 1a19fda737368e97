/*
 * Reads and writes the Categories table in PostgreSQL using Dapper. Each method opens a pooled
 * connection from the shared data source and disposes it when it returns. All the queries share
 * one column list, so they all map to the same response shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Npgsql;
using static Jalrono.Entities.Base;

namespace Jalrono.Data
{
    public class CategoryRepository : ICategoryRepository
    {
        /// <summary>
        /// Has no WHERE clause, so callers append either their own WHERE or just an ORDER BY.
        /// </summary>
        private const string SelectCategories = "SELECT CategoryID, CategoryName, IsActive FROM Categories";
        private readonly NpgsqlDataSource _dataSource;

        public CategoryRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        /// <summary>
        /// Returns only active categories, sorted by name.
        /// </summary>
        public List<CategoryResponse> GetCategorys(string action)
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<CategoryResponse>(SelectCategories + " WHERE IsActive ORDER BY CategoryName").ToList();
        }

        /// <summary>
        /// Includes inactive categories too, which admin listings need.
        /// </summary>
        public List<CategoryResponse> GetCategorysByAll()
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<CategoryResponse>(SelectCategories + " ORDER BY CategoryName").ToList();
        }

        public CategoryResponse GetCategoryByCategoryID(Guid categoryID)
        {
            using var connection = _dataSource.OpenConnection();
            // Returns null when no row matches. If more than one row matches, QuerySingleOrDefault
            // throws.
            return connection.QuerySingleOrDefault<CategoryResponse>(SelectCategories + " WHERE CategoryID = @categoryID", new { categoryID });
        }

        public CategoryResponse AddandUpdateCategory(CategoryRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // A CategoryID of Guid.Empty selects an insert, and any other value selects an update
            // of that row. The insert supplies no CategoryID or IsActive, so the database fills
            // both, and RETURNING sends them back.
            string sql = request.CategoryID == Guid.Empty
                ? "INSERT INTO Categories (CategoryName, CreatedBy) VALUES (@CategoryName, @UserID)"
                : "UPDATE Categories SET CategoryName = @CategoryName, ModifiedBy = @UserID WHERE CategoryID = @CategoryID";
            // RETURNING is appended to whichever statement was chosen. An update whose CategoryID
            // matches no row returns no row, so the result is null.
            return connection.QuerySingleOrDefault<CategoryResponse>(sql + " RETURNING CategoryID, CategoryName, IsActive", request);
        }
    }
}
