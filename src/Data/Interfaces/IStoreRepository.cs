/*
 * Contract for store locations, QR scan history and banner activation. Stores can be added,
 * edited, listed, fetched by ID and toggled.
 */
using System;
using System.Collections.Generic;
using Jalrono.Entities;
using static Jalrono.Entities.StoreEntity;

namespace Jalrono.Data.Interfaces
{
    public interface IStoreRepository
    {
        List<QRScanResponse> GetAllQRCodeScan();
        StoreInsertResponse AddStoreLocationDetail(StoreLocationDetailsRequest request);
        StoreInsertResponse EditStoreLocationDetail(StoreLocationDetailsRequest request);
        List<GetAllStoreDetailsResponse> GetAllStoreLocation();
        /// <summary>
        /// Returns a list rather than a single item, and the list is empty when the ID is unknown.
        /// </summary>
        List<GetAllStoreDetailsResponse> GetStoreLocationByStoreID(Guid storeID);
        StatusEntity EnableDisableStoreLocation(EnableDisableStoreRequest request);
        StatusEntity EnableDisableBanner(EnableDisableBannerRequest request);
    }
}
