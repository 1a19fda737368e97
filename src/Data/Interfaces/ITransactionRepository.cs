/*
 * Contract for admin reports that summarise transactions per product and sub-product and list the
 * detail for one such pair.
 */
using System;
using System.Collections.Generic;
using Jalrono.Entities;

namespace Jalrono.Data.Interfaces
{
    public interface ITransactionRepository
    {
        List<ViewAllCardsAdminResponse> ViewAllCardsAdmin();
        List<ViewTransactionDetailAdminResponse> ViewTransactionDetailAdmin(Guid productId, Guid subProductId);
    }
}
