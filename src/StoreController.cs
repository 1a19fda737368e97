/*
 * Exposes the dashboard's store-location, QR-scan and banner operations as thin wrappers, each
 * making one store repository call. Add and edit stamp the request with the caller's UserId before
 * passing it on. Read actions log and rethrow failures. Write and toggle actions log and swallow
 * them, returning a default response object instead, so callers must inspect the returned value
 * rather than rely on an error status. The class-level Authorize attribute requires an
 * authenticated caller for every action.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalrono.Common.Logging;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalrono.DashboardAPI.Controllers
{
    #region Claims

    [Authorize]
    #endregion
    public class StoreController : BaseController
    {
        private readonly IStoreRepository _storeRepository;
        private readonly IConfiguration _configuration;

        public StoreController(IStoreRepository storeRepository, IConfiguration configuration)
        {
            _storeRepository = storeRepository;
            _configuration = configuration;
        }

        [HttpGet("GetAllQRCodeScan")]
        public async Task<List<Entities.StoreEntity.QRScanResponse>> GetAllQRCodeScan()
        {
            try
            {
                var result = _storeRepository.GetAllQRCodeScan();
                
                return result;

            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "GetAllQRCodeScan", e);
                // Unlike the write and toggle actions, read failures reach the caller after
                // logging.
                throw e;
            }
        }
        [HttpPost("AddStoreLocationDetail")]
        public Entities.StoreEntity.StoreInsertResponse AddStoreLocationDetail(Entities.StoreEntity.StoreLocationDetailsRequest req)
        {
            var result = new Entities.StoreEntity.StoreInsertResponse();
            // UserID is overwritten with the inherited UserId, so any value the client sent is
            // ignored. This runs before the try, so a null request throws without being logged.
            req.UserID = UserId;
            

            try
            {

                result = _storeRepository.AddStoreLocationDetail(req);

            }
            catch (System.Exception e)
            {
                // The exception is swallowed, and the caller receives the default-constructed
                // response created above, not a repository result.
                SerilogLogging.LogException("DashBoardStoreController", "AddStoreLocation", e);
            }
            return result;
        }

        [HttpPost("EditStoreLocation")]
        public Entities.StoreEntity.StoreInsertResponse EditStoreLocation(Entities.StoreEntity.StoreLocationDetailsRequest req)
        {
            var result = new Entities.StoreEntity.StoreInsertResponse();
            // Same stamping as in AddStoreLocationDetail, so edits are attributed to the caller
            // rather than to the request's UserID.
            req.UserID = UserId;

            try
            {

                result = _storeRepository.EditStoreLocationDetail(req);

            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "EditStoreLocation", e);
            }
            return result;
        }


        [HttpGet("GetAllStoreLocation")]
        public async Task<List<Entities.StoreEntity.GetAllStoreDetailsResponse>> GetAllStoreLocation()
        {
            var store = new List<Entities.StoreEntity.GetAllStoreDetailsResponse>();
            try
            {

                store = _storeRepository.GetAllStoreLocation();
            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "GetAllStoreLocation", e);
                throw e;
            }
            return store;

        }
        [HttpGet("GetStoreLocationByStoreID")]
        public async Task<List<Entities.StoreEntity.GetAllStoreDetailsResponse>> GetStoreLocationByStoreID(Guid StoreID)
        {
            var store = new List<Entities.StoreEntity.GetAllStoreDetailsResponse>();
            try
            {

                // StoreID is passed through unchecked, and the result is returned as a list rather
                // than a single store.
                store = _storeRepository.GetStoreLocationByStoreID(StoreID);
            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "GetStoreLocationByStoreID", e);
                throw e;
            }
            return store;

        }
        [HttpPost("EnableDisableStoreLocation")]
        public Entities.StatusEntity EnableDisableStoreLocation(Entities.StoreEntity.EnableDisableStoreRequest req)
        {
            // Starts as a false status, so a failed repository call reports failure instead of
            // throwing; its exception is logged and swallowed below.
            var res = new StatusEntity(false);
            try
            {
                res = _storeRepository.EnableDisableStoreLocation(req);
            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "EnableDisableStoreLocation", e);

            }
            return res;
        }
        [HttpPost("EnableDisableBanner")]
        public Entities.StatusEntity EnableDisableBanner(Entities.StoreEntity.EnableDisableBannerRequest req)
        {
            // Same false-by-default pattern as EnableDisableStoreLocation. The request is passed
            // through unchanged, with no UserId stamping.
            var res = new StatusEntity(false);
            try
            {
                res = _storeRepository.EnableDisableBanner(req);
            }
            catch (System.Exception e)
            {
                SerilogLogging.LogException("DashBoardStoreController", "EnableDisableBanner", e);

            }
            return res;
        }
    }

}
