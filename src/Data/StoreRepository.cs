/*
 * Reads and writes store locations, QR scan history and banner flags in PostgreSQL using Dapper.
 * Each method opens its own pooled connection. Adding and editing a store use the same request
 * type and both return a StoreInsertResponse, while the toggles return a StatusEntity based on the
 * affected row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using Npgsql;
using static Jalrono.Entities.StoreEntity;

namespace Jalrono.Data
{
    public class StoreRepository : IStoreRepository
    {
        /// <summary>
        /// Has no WHERE clause, so callers append their own filter or ordering.
        /// </summary>
        private const string SelectStores = "SELECT StoreID, StoreName, Address, Latitude, Longitude, IsActive, CreatedDate FROM Stores";
        private readonly NpgsqlDataSource _dataSource;

        public StoreRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public List<QRScanResponse> GetAllQRCodeScan()
        {
            using var connection = _dataSource.OpenConnection();
            // Inner joins leave out any scan whose user or store row is missing. Scans are listed
            // newest first, with the user's full name joined by concat_ws, which skips null parts.
            return connection.Query<QRScanResponse>(
                @"SELECT q.QRScanID, q.UserID, concat_ws(' ', u.FirstName, u.LastName) AS UserName, q.StoreID, s.StoreName, q.ScanDate
                  FROM QRScans q JOIN Users u ON u.UserID = q.UserID JOIN Stores s ON s.StoreID = q.StoreID ORDER BY q.ScanDate DESC").ToList();
        }

        public StoreInsertResponse AddStoreLocationDetail(StoreLocationDetailsRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // StoreID is generated by the database and read back through RETURNING.
            Guid storeID = connection.ExecuteScalar<Guid>(
                @"INSERT INTO Stores (StoreName, Address, Latitude, Longitude, CreatedBy)
                  VALUES (@StoreName, @Address, @Latitude, @Longitude, @UserID) RETURNING StoreID", request);
            // Success is always true here, because a failed insert throws instead of reaching this
            // line.
            return new StoreInsertResponse { Success = true, Message = "Store added", StoreID = storeID };
        }

        public StoreInsertResponse EditStoreLocationDetail(StoreLocationDetailsRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            int rows = connection.Execute(
                @"UPDATE Stores SET StoreName = @StoreName, Address = @Address, Latitude = @Latitude, Longitude = @Longitude,
                  ModifiedBy = @UserID WHERE StoreID = @StoreID", request);
            // Echoes the request's StoreID even when no row matched and Success is false.
            return new StoreInsertResponse { Success = rows > 0, Message = rows > 0 ? "Store updated" : "Store not found", StoreID = request.StoreID };
        }

        public List<GetAllStoreDetailsResponse> GetAllStoreLocation()
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<GetAllStoreDetailsResponse>(SelectStores + " ORDER BY StoreName").ToList();
        }

        public List<GetAllStoreDetailsResponse> GetStoreLocationByStoreID(Guid storeID)
        {
            using var connection = _dataSource.OpenConnection();
            // Returns zero or one row in a list, so callers check whether it is empty rather than
            // checking for null.
            return connection.Query<GetAllStoreDetailsResponse>(SelectStores + " WHERE StoreID = @storeID", new { storeID }).ToList();
        }

        public StatusEntity EnableDisableStoreLocation(EnableDisableStoreRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            int rows = connection.Execute("UPDATE Stores SET IsActive = @IsActive WHERE StoreID = @StoreID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Store status updated" : "Store not found");
        }

        public StatusEntity EnableDisableBanner(EnableDisableBannerRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // Writes to the Banners table even though it sits in the store repository, and uses
            // the same row-count-to-status pattern.
            int rows = connection.Execute("UPDATE Banners SET IsActive = @IsActive WHERE BannerID = @BannerID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Banner status updated" : "Banner not found");
        }
    }
}
