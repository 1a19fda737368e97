/*
 * Contract for listing one company's orders and invoices, filtered by the first letters of the
 * user's first name.
 */
using System;
using System.Collections.Generic;
using Jalrono.Entities;

namespace Jalrono.Data.Interfaces
{
    public interface IOrderRepository
    {
        List<AllOrderResponse> GetOrderList(string alphabet, Guid companyID);
        List<AllInvoiceList> GetInvoiceList(string alphabet, Guid companyID);
    }
}
