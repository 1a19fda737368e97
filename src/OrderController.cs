/*
 * Serves the dashboard's order and invoice lists for a company, filtered by an alphabet argument,
 * by passing both to the order repository. Order results are post-processed so each product
 * carries a full image URL built from configuration, while invoice results are returned as the
 * repository gives them. Both actions log any failure under this controller's name and rethrow it.
 * The class-level Authorize attribute requires an authenticated caller for either action.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalrono.Common.Helper;
using Jalrono.Common.Logging;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;

namespace Jalrono.DashboardAPI.Controllers
{
    #region Claims

    [Authorize]
    #endregion
    public class OrderController : BaseController
    {
        private readonly IOrderRepository _orderRepository;
        private readonly IConfiguration _configuration;

        public OrderController(IOrderRepository orderRepository, IConfiguration configuration)
        {
            _orderRepository = orderRepository;
            _configuration = configuration;
        }

        [HttpGet("GetOrderList")]
        public async Task<List<AllOrderResponse>> GetOrderList(string alphabet, Guid companyID)
        {

            var OrderList = new List<AllOrderResponse>();
            try
            {
                // The repository result replaces the empty list, so the loops below see whatever
                // it returns; an order whose product collection is null throws in the inner loop,
                // and that exception is logged and rethrown below.
                OrderList = _orderRepository.GetOrderList(alphabet, companyID);
                foreach (var item in OrderList)
                {
                    foreach (var product in item.product)
                    {
                        // The base URL is read from configuration once per product. If the key is
                        // absent, GetValue returns null and the path becomes just a slash plus the
                        // logo name, e.g. "/abc.png".
                        product.LogoPath = _configuration.GetValue<string>("RxImages:GetProductImageUrl") + "/" + product.ProductLogo;
                    }
                }

            }
            catch (Exception e)
            {
                SerilogLogging.LogException("DashBoard_OrderController", "getOrderList", e);
                throw e;
            }

            return OrderList;
        }

        // invoice 

        [HttpGet("GetInvoiceList")]
        public async Task<List<AllInvoiceList>> GetInvoiceList(string alphabet, Guid companyID)
        {

            var InvoiceList = new List<AllInvoiceList>();
            try
            {
                InvoiceList = _orderRepository.GetInvoiceList(alphabet, companyID);

            }
            catch (Exception e)
            {
                SerilogLogging.LogException("DashBoard_OrderController", "GetInvoice", e);
                throw e;
            }

            return InvoiceList;
        }


    }
}
