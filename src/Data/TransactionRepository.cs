/*
 * Builds admin transaction reports from PostgreSQL using Dapper. ViewAllCardsAdmin summarises the
 * transactions for each product and sub-product pair, and ViewTransactionDetailAdmin lists the
 * individual transactions behind one such pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using Npgsql;

namespace Jalrono.Data
{
    public class TransactionRepository : ITransactionRepository
    {
        private readonly NpgsqlDataSource _dataSource;

        public TransactionRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public List<ViewAllCardsAdminResponse> ViewAllCardsAdmin()
        {
            using var connection = _dataSource.OpenConnection();
            // Pairs with no transactions never appear, because the query starts from Transactions
            // with inner joins. The count is cast to int because PostgreSQL's count returns
            // bigint. Rows are sorted by product name and then by sub-product amount.
            return connection.Query<ViewAllCardsAdminResponse>(
                @"SELECT p.ProductID, p.ProductName, s.SubProductID, s.SubProductName, p.ProductLogoName_Small AS Logo_Small,
                  p.ProductLogoName_Big AS Logo_Big, count(*)::int AS NoOfTransactions, sum(t.Amount) AS TotalAmount
                  FROM Transactions t JOIN Products p ON p.ProductID = t.ProductID JOIN SubProducts s ON s.SubProductID = t.SubProductID
                  GROUP BY p.ProductID, s.SubProductID ORDER BY p.ProductName, s.Amount").ToList();
        }

        public List<ViewTransactionDetailAdminResponse> ViewTransactionDetailAdmin(Guid productId, Guid subProductId)
        {
            using var connection = _dataSource.OpenConnection();
            // Both IDs must match, so the result is the transactions for one exact product and
            // sub-product pair, newest first.
            return connection.Query<ViewTransactionDetailAdminResponse>(
                @"SELECT t.TransactionID, t.UserID, concat_ws(' ', u.FirstName, u.LastName) AS UserName, t.Amount, t.TransactionDate
                  FROM Transactions t JOIN Users u ON u.UserID = t.UserID
                  WHERE t.ProductID = @productId AND t.SubProductID = @subProductId ORDER BY t.TransactionDate DESC",
                new { productId, subProductId }).ToList();
        }
    }
}
