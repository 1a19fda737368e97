using System.Net.Http.Json;
using Dapper;
using Jalrono.Entities;
using Xunit;
using static Jalrono.Entities.StoreEntity;

namespace Jalrono.DashboardAPI.Tests
{
    [Collection("Api")]
    public class StoreOrderTransactionTests
    {
        private readonly ApiFixture _api;

        public StoreOrderTransactionTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public async Task StoresAreAddedEditedListedAndDisabledWithTheirBannersAndScans()
        {
            var client = await _api.SignedInClient(Guid.NewGuid());
            var request = new StoreLocationDetailsRequest { StoreName = "Corner shop", Address = "1 Main St", Latitude = 51.5m, Longitude = -0.12m };
            var added = await ApiFixture.Post<StoreInsertResponse>(client, "/api/Store/AddStoreLocationDetail", request);
            request.StoreID = added.StoreID;
            request.StoreName = "Corner store";
            Assert.True((await ApiFixture.Post<StoreInsertResponse>(client, "/api/Store/EditStoreLocation", request)).Success);
            var store = Assert.Single(await client.GetFromJsonAsync<List<GetAllStoreDetailsResponse>>($"/api/Store/GetStoreLocationByStoreID?StoreID={added.StoreID}"));
            Assert.Equal(("Corner store", 51.5m), (store.StoreName, store.Latitude));
            await client.PostAsJsonAsync("/api/Store/EnableDisableStoreLocation", new EnableDisableStoreRequest { StoreID = added.StoreID, IsActive = false });
            Assert.Contains(await client.GetFromJsonAsync<List<GetAllStoreDetailsResponse>>("/api/Store/GetAllStoreLocation"), s => s.StoreID == added.StoreID && !s.IsActive);

            using var db = _api.Database();
            var ids = new { added.StoreID, BannerID = Guid.NewGuid(), UserID = Guid.NewGuid(), EmailID = $"{Guid.NewGuid():N}@example.test" };
            await db.ExecuteAsync(@"INSERT INTO Banners (BannerID, StoreID) VALUES (@BannerID, @StoreID);
                INSERT INTO Users (UserID, FirstName, LastName, EmailID) VALUES (@UserID, 'Quentin', 'Scan', @EmailID);
                INSERT INTO QRScans (UserID, StoreID) VALUES (@UserID, @StoreID)", ids);
            await client.PostAsJsonAsync("/api/Store/EnableDisableBanner", new EnableDisableBannerRequest { BannerID = ids.BannerID, IsActive = false });
            Assert.False(await db.ExecuteScalarAsync<bool>("SELECT IsActive FROM Banners WHERE BannerID = @BannerID", ids));
            Assert.Contains(await client.GetFromJsonAsync<List<QRScanResponse>>("/api/Store/GetAllQRCodeScan"), q => q.UserID == ids.UserID && q.UserName == "Quentin Scan" && q.StoreName == "Corner store");
        }

        [Fact]
        public async Task OrdersAndInvoicesOfACompanyComeWithTheirProductsByFirstLetter()
        {
            var company = await _api.SignUp("Orders " + Guid.NewGuid(), "Olga");
            var other = await _api.SignUp("Others " + Guid.NewGuid(), "Olga");
            var ids = new { company.CompanyID, company.UserID, OtherCompanyID = other.CompanyID, OtherUserID = other.UserID, BobID = Guid.NewGuid(), EmailID = $"{Guid.NewGuid():N}@example.test",
                CategoryID = Guid.NewGuid(), ProductID = Guid.NewGuid(), OrderID = Guid.NewGuid() };
            using (var db = _api.Database())
            {
                await db.ExecuteAsync(@"INSERT INTO Users (UserID, CompanyID, FirstName, EmailID) VALUES (@BobID, @CompanyID, 'Bob', @EmailID);
                    INSERT INTO Categories (CategoryID, CategoryName) VALUES (@CategoryID, 'Orders');
                    INSERT INTO Products (ProductID, CategoryID, ProductName, ProductLogoName_Small) VALUES (@ProductID, @CategoryID, 'Gift card', 'gift.png');
                    INSERT INTO Orders (OrderID, CompanyID, UserID, TotalAmount) VALUES (@OrderID, @CompanyID, @UserID, 50);
                    INSERT INTO Orders (CompanyID, UserID, TotalAmount) VALUES (@CompanyID, @BobID, 20), (@OtherCompanyID, @OtherUserID, 10);
                    INSERT INTO OrderProducts (OrderID, ProductID, Quantity, Amount) VALUES (@OrderID, @ProductID, 2, 50);
                    INSERT INTO Invoices (CompanyID, UserID, InvoiceNumber, Amount) VALUES (@CompanyID, @UserID, 'INV-1', 50), (@CompanyID, @BobID, 'INV-2', 20), (@OtherCompanyID, @OtherUserID, 'INV-3', 10)", ids);
            }
            var client = await _api.SignedInClient(Guid.NewGuid());

            var order = Assert.Single(await client.GetFromJsonAsync<List<AllOrderResponse>>($"/api/Order/GetOrderList?alphabet=o&companyID={company.CompanyID}"));
            var product = Assert.Single(order.product);
            Assert.Equal((ids.OrderID, "Gift card", 2, "http://127.0.0.1:5000/ProductImages/gift.png"), (order.OrderID, product.ProductName, product.Quantity, product.LogoPath));
            Assert.Equal(2, (await client.GetFromJsonAsync<List<AllOrderResponse>>($"/api/Order/GetOrderList?companyID={company.CompanyID}")).Count);
            var invoice = Assert.Single(await client.GetFromJsonAsync<List<AllInvoiceList>>($"/api/Order/GetInvoiceList?alphabet=B&companyID={company.CompanyID}"));
            Assert.Equal(("INV-2", 20m), (invoice.InvoiceNumber, invoice.Amount));
        }

        [Fact]
        public async Task CardsSumTheTransactionsOfEachSubProductAndDetailsListThem()
        {
            var ids = new { UserID = Guid.NewGuid(), EmailID = $"{Guid.NewGuid():N}@example.test", CategoryID = Guid.NewGuid(), ProductID = Guid.NewGuid(), Ten = Guid.NewGuid(), Twenty = Guid.NewGuid() };
            using (var db = _api.Database())
            {
                await db.ExecuteAsync(@"INSERT INTO Users (UserID, FirstName, LastName, EmailID) VALUES (@UserID, 'Tara', 'Buyer', @EmailID);
                    INSERT INTO Categories (CategoryID, CategoryName) VALUES (@CategoryID, 'Cards');
                    INSERT INTO Products (ProductID, CategoryID, ProductName, ProductLogoName_Small, ProductLogoName_Big) VALUES (@ProductID, @CategoryID, 'Card', 's.png', 'b.png');
                    INSERT INTO SubProducts (SubProductID, ProductID, SubProductName, Amount) VALUES (@Ten, @ProductID, 'Ten', 10), (@Twenty, @ProductID, 'Twenty', 20);
                    INSERT INTO Transactions (UserID, ProductID, SubProductID, Amount) VALUES (@UserID, @ProductID, @Ten, 10), (@UserID, @ProductID, @Ten, 10), (@UserID, @ProductID, @Twenty, 20)", ids);
            }
            var client = await _api.SignedInClient(Guid.NewGuid());

            var card = Assert.Single(await client.GetFromJsonAsync<List<ViewAllCardsAdminResponse>>("/api/Transaction/ViewAllCardsAdmin"), c => c.SubProductID == ids.Ten);
            Assert.Equal((ids.ProductID, 2, 20m, "http://localhost/ProductImages/s.png"), (card.ProductID, card.NoOfTransactions, card.TotalAmount, card.Logo_Small));
            var details = await client.GetFromJsonAsync<List<ViewTransactionDetailAdminResponse>>($"/api/Transaction/ViewTransactionDetailAdmin?productId={ids.ProductID}&subProductId={ids.Ten}");
            Assert.Equal(new[] { "Tara Buyer", "Tara Buyer" }, details.Select(d => d.UserName));
        }
    }
}
