using System.Net.Http.Json;
using Dapper;
using Jalrono.Entities;
using Xunit;
using static Jalrono.Entities.Base;
using static Jalrono.Entities.ProductEntity;

namespace Jalrono.DashboardAPI.Tests
{
    [Collection("Api")]
    public class ProductTests
    {
        private readonly ApiFixture _api;
        private readonly Guid _userId = Guid.NewGuid();

        public ProductTests(ApiFixture api)
        {
            _api = api;
        }

        private static Task<CategoryResponse> AddCategory(HttpClient client, CategoryRequest request)
        {
            return ApiFixture.Post<CategoryResponse>(client, "/api/Product/AddandUpdateCategory", request);
        }

        [Fact]
        public async Task CategoriesAreAddedUpdatedAndADisabledOneLeavesTheEnabledList()
        {
            var client = await _api.SignedInClient(_userId);
            var added = await AddCategory(client, new CategoryRequest { CategoryName = "Books" });
            var updated = await AddCategory(client, new CategoryRequest { CategoryID = added.CategoryID, CategoryName = "Music" });
            Assert.Equal(added.CategoryID, updated.CategoryID);
            Assert.Equal("Music", (await client.GetFromJsonAsync<CategoryResponse>($"/api/Product/GetCategoryByCategoryID?CategoryID={added.CategoryID}")).CategoryName);
            using (var db = _api.Database())
            {
                Assert.Equal(_userId, await db.ExecuteScalarAsync<Guid>("SELECT CreatedBy FROM Categories WHERE CategoryID = @CategoryID AND ModifiedBy = CreatedBy", added));
            }

            Assert.Contains(await client.GetFromJsonAsync<List<CategoryResponse>>("/api/Product/GetCategorys?Action=Dashboard"), c => c.CategoryID == added.CategoryID);
            await client.PostAsJsonAsync("/api/Product/EnableDisableCategory", new EnableDisableItemsRequest { ID = added.CategoryID, IsActive = false });
            Assert.DoesNotContain(await client.GetFromJsonAsync<List<CategoryResponse>>("/api/Product/GetCategorys"), c => c.CategoryID == added.CategoryID);
            Assert.Contains(await client.GetFromJsonAsync<List<CategoryResponse>>("/api/Product/GetCategorysByAll"), c => c.CategoryID == added.CategoryID && !c.IsActive);
        }

        [Fact]
        public async Task ProductsOfACategoryAreListedEditedAndDisabled()
        {
            var client = await _api.SignedInClient(_userId);
            var category = await AddCategory(client, new CategoryRequest { CategoryName = "Cards" });
            var products = new AddProductList { Products = new List<AddProduct>
            {
                new AddProduct { CategoryID = category.CategoryID, ProductName = "Gift card", ProductLogoName_Small = "gift_s.png", ProductLogoName_Big = "gift_b.png" },
                new AddProduct { CategoryID = category.CategoryID, ProductName = "Travel card" }
            } };
            var added = await ApiFixture.Post<StatusEntity<AddProduct>>(client, "/api/Product/AddMultipleProducts", products);
            Assert.True(added.Success);
            Guid gift = added.Data[0].ProductID, travel = added.Data[1].ProductID;

            string byCategory = $"/api/Product/GetProductListByCategoryID?categoryId={category.CategoryID}&excludeProductID=";
            var listed = await client.GetFromJsonAsync<List<GetProductListResponse>>(byCategory + Guid.Empty);
            Assert.Equal("http://127.0.0.1:5000/ProductImages/gift_s.png", listed.Single(p => p.ProductID == gift).ProductLogoPath_Small);
            Assert.Equal(new[] { travel }, (await client.GetFromJsonAsync<List<GetProductListResponse>>(byCategory + gift)).Select(p => p.ProductID));

            var edit = new EditProductRequest { ProductID = travel, CategoryID = category.CategoryID, ProductName = "Air card" };
            Assert.True((await ApiFixture.Post<StatusEntity>(client, "/api/Product/EditProduct", edit)).Success);
            await client.PostAsJsonAsync("/api/Product/EnableDisableProduct", new EnableDisableItemsRequest { ID = gift, IsActive = false });
            Assert.DoesNotContain(await client.GetFromJsonAsync<List<GetProductListResponse>>(byCategory + Guid.Empty), p => p.ProductID == gift);
            var all = await client.GetFromJsonAsync<List<GetProductListResponse>>($"/api/Product/GetProductListByAll?categoryId={category.CategoryID}");
            Assert.Equal(new[] { "Air card", "Gift card" }, all.Select(p => p.ProductName));
        }

        [Fact]
        public async Task SubProductsOfAProductAreAddedEditedAndDisabled()
        {
            var client = await _api.SignedInClient(_userId);
            var category = await AddCategory(client, new CategoryRequest { CategoryName = "Vouchers" });
            var products = new AddProductList { Products = new List<AddProduct> { new AddProduct { CategoryID = category.CategoryID, ProductName = "Voucher" } } };
            Guid productId = (await ApiFixture.Post<StatusEntity<AddProduct>>(client, "/api/Product/AddMultipleProducts", products)).Data[0].ProductID;

            var subProducts = new AddSubProductList { SubProducts = new List<AddSubProduct> { new AddSubProduct { ProductID = productId, SubProductName = "Ten", Amount = 10 } } };
            Assert.True((await ApiFixture.Post<StatusEntity>(client, "/api/Product/AddSubProducts", subProducts)).Success);
            string subProductUrl = $"/api/Product/GetSubProduct?ProductID={productId}";
            var subProduct = Assert.Single(await client.GetFromJsonAsync<List<GetSubProductListResponse>>(subProductUrl));

            await client.PostAsJsonAsync("/api/Product/EditSubProduct", new EditSubProductRequest { SubProductID = subProduct.SubProductID, SubProductName = "Twenty", Amount = 20 });
            await client.PostAsJsonAsync("/api/Product/EnableDisableSubProduct", new EnableDisableItemsRequest { ID = subProduct.SubProductID, IsActive = false });
            subProduct = Assert.Single(await client.GetFromJsonAsync<List<GetSubProductListResponse>>(subProductUrl));
            Assert.Equal(("Twenty", 20m, false), (subProduct.SubProductName, subProduct.Amount, subProduct.IsActive));
        }

        [Fact]
        public async Task EachUploadedImageIsWrittenToTheProductImagesFolderAndOtherFilesAreRefused()
        {
            var client = await _api.SignedInClient(_userId);
            async Task<StatusEntity> Upload(string name)
            {
                var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", name } };
                return await (await client.PostAsync("/api/Product/UploadProductImage", form)).Content.ReadFromJsonAsync<StatusEntity>();
            }
            var status = await Upload("logo.png");
            Assert.True(status.Success);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(ApiFixture.Root, "src/ProductImages", status.Message)));
            Assert.NotEqual(status.Message, (await Upload("logo.png")).Message);
            Assert.False((await Upload("logo.sh")).Success);
        }
    }
}
