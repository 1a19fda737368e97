using System;

namespace Jalrono.Entities
{
    public class ViewAllCardsAdminResponse
    {
        public Guid ProductID { get; set; }
        public string ProductName { get; set; }
        public Guid SubProductID { get; set; }
        public string SubProductName { get; set; }
        public string Logo_Small { get; set; }
        public string Logo_Big { get; set; }
        public int NoOfTransactions { get; set; }
        public decimal TotalAmount { get; set; }
    }

    public class ViewTransactionDetailAdminResponse
    {
        public Guid TransactionID { get; set; }
        public Guid UserID { get; set; }
        public string UserName { get; set; }
        public decimal Amount { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}
