/*
 * Response shapes for a company's orders and invoices. AllOrderResponse holds its order lines,
 * which are filled in after loading by matching OrderProduct.OrderID.
 */
using System;
using System.Collections.Generic;

namespace Jalrono.Entities
{
    public class AllOrderResponse
    {
        public Guid OrderID { get; set; }
        public string UserName { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// Starts as an empty list, so an order without lines serialises as an empty array, not
        /// null.
        /// </summary>
        public List<OrderProduct> product { get; set; } = new List<OrderProduct>();
    }

    public class OrderProduct
    {
        /// <summary>
        /// The grouping key used to attach each line to its order.
        /// </summary>
        public Guid OrderID { get; set; }
        public Guid ProductID { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// Filled from the product's small logo column.
        /// </summary>
        public string ProductLogo { get; set; }
        public string LogoPath { get; set; }
        public int Quantity { get; set; }
        public decimal Amount { get; set; }
    }

    public class AllInvoiceList
    {
        public Guid InvoiceID { get; set; }
        public string InvoiceNumber { get; set; }
        public string UserName { get; set; }
        public DateTime InvoiceDate { get; set; }
        public decimal Amount { get; set; }
    }
}
