using System;

namespace Jalrono.Entities
{
    public class StoreEntity
    {
        public class QRScanResponse
        {
            public Guid QRScanID { get; set; }
            public Guid UserID { get; set; }
            public string UserName { get; set; }
            public Guid StoreID { get; set; }
            public string StoreName { get; set; }
            public DateTime ScanDate { get; set; }
        }

        public class StoreInsertResponse : StatusEntity
        {
            public Guid StoreID { get; set; }
        }

        public class StoreLocationDetailsRequest
        {
            public Guid StoreID { get; set; }
            public string StoreName { get; set; }
            public string Address { get; set; }
            public decimal Latitude { get; set; }
            public decimal Longitude { get; set; }
            public Guid UserID { get; set; }
        }

        public class GetAllStoreDetailsResponse
        {
            public Guid StoreID { get; set; }
            public string StoreName { get; set; }
            public string Address { get; set; }
            public decimal Latitude { get; set; }
            public decimal Longitude { get; set; }
            public bool IsActive { get; set; }
            public DateTime CreatedDate { get; set; }
        }

        public class EnableDisableStoreRequest
        {
            public Guid StoreID { get; set; }
            public bool IsActive { get; set; }
        }

        public class EnableDisableBannerRequest
        {
            public Guid BannerID { get; set; }
            public bool IsActive { get; set; }
        }
    }
}
