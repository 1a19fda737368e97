/*
 * Reads a company's orders and invoices from PostgreSQL using Dapper. GetOrderList runs two
 * queries on one connection. It first fetches the filtered orders, then every order line for the
 * company, and attaches each order's lines by OrderID in memory.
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
    public class OrderRepository : IOrderRepository
    {
        private readonly NpgsqlDataSource _dataSource;

        public OrderRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public List<AllOrderResponse> GetOrderList(string alphabet, Guid companyID)
        {
            using var connection = _dataSource.OpenConnection();
            // starts_with on lowercased values gives a case-insensitive prefix match, so "j"
            // matches both "John" and "jane". A null alphabet becomes "", and every non-null name
            // starts with "". Newest orders come first.
            var orders = connection.Query<AllOrderResponse>(
                @"SELECT o.OrderID, concat_ws(' ', u.FirstName, u.LastName) AS UserName, o.OrderDate, o.TotalAmount
                  FROM Orders o JOIN Users u ON u.UserID = o.UserID
                  WHERE o.CompanyID = @companyID AND starts_with(lower(u.FirstName), lower(@alphabet)) ORDER BY o.OrderDate DESC",
                new { companyID, alphabet = alphabet ?? "" }).ToList();
            // One query loads the lines for all of the company's orders, including orders the name
            // filter dropped, and groups them by OrderID. This avoids one query per order.
            var products = connection.Query<OrderProduct>(
                @"SELECT op.OrderID, op.ProductID, p.ProductName, p.ProductLogoName_Small AS ProductLogo, op.Quantity, op.Amount
                  FROM OrderProducts op JOIN Orders o ON o.OrderID = op.OrderID JOIN Products p ON p.ProductID = op.ProductID
                  WHERE o.CompanyID = @companyID ORDER BY p.ProductName", new { companyID }).ToLookup(p => p.OrderID);
            foreach (var order in orders)
            {
                // Indexing a lookup with a missing key yields an empty sequence, so an order with
                // no lines gets an empty list, not null.
                order.product = products[order.OrderID].ToList();
            }
            return orders;
        }

        public List<AllInvoiceList> GetInvoiceList(string alphabet, Guid companyID)
        {
            using var connection = _dataSource.OpenConnection();
            // Uses the same case-insensitive prefix filter and null-to-"" rule as GetOrderList,
            // with the newest invoices first.
            return connection.Query<AllInvoiceList>(
                @"SELECT i.InvoiceID, i.InvoiceNumber, concat_ws(' ', u.FirstName, u.LastName) AS UserName, i.InvoiceDate, i.Amount
                  FROM Invoices i JOIN Users u ON u.UserID = i.UserID
                  WHERE i.CompanyID = @companyID AND starts_with(lower(u.FirstName), lower(@alphabet)) ORDER BY i.InvoiceDate DESC",
                new { companyID, alphabet = alphabet ?? "" }).ToList();
        }
    }
}
