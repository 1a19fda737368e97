/*
 * Serves the dashboard's authorized endpoints for categories, products and sub-products, each
 * action forwarding its request to the product or category repository and returning that result
 * unchanged or lightly enriched. Write actions put the caller's UserId onto the request before
 * handing it over. The three enable/disable actions share one repository call and differ only in
 * the ItemCategory string they set. Product list actions turn stored logo file names into URLs
 * using the RxImages:GetProductImageUrl setting. The upload action writes an image into the folder
 * named by RxImages:ProductImages and returns the generated file name in the status message. Every
 * action logs any exception under a controller and action label, then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Jalrono.Common.Logging;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using static Jalrono.Entities.Base;
using static Jalrono.Entities.ProductEntity;

namespace Jalrono.DashboardAPI.Controllers
{
    /// <summary>
    /// Every action requires an authenticated caller; the UserId that write actions put on requests
    /// comes from BaseController.
    /// </summary>
    [Authorize]
    public class ProductController : BaseController
    {
        #region Variable Declaration
        /// <summary>
        /// Products, sub-products and all three enable/disable toggles, including the category
        /// toggle, go through _productRepository; only category reads and writes use
        /// _categoryRepository.
        /// </summary>
        private readonly IProductRepository _productRepository;
        private readonly ICategoryRepository _categoryRepository;
        /// <summary>
        /// Supplies the image URL prefix used by the product list actions and the folder path used
        /// by the upload action.
        /// </summary>
        private readonly IConfiguration _configuration;
        #endregion

        #region Constructor
        /// <summary>
        /// Included all imported dependencies through dependency injection
        /// </summary>
        /// <param name="productRepository"></param>
        /// <param name="categoryRepository"></param>
        /// <param name="configuration"></param>
        public ProductController(IProductRepository productRepository, ICategoryRepository categoryRepository,
            IConfiguration configuration)
        {
            _productRepository = productRepository;
            _categoryRepository = categoryRepository;
            _configuration = configuration;
        }

        #endregion

        #region Category

        /// <summary>
        /// To GetCategory
        /// </summary>
        /// <param name="Action"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetCategorys")]
        public async Task<List<CategoryResponse>> GetCategorys(string Action = null)
        {
            // The empty list is replaced by the repository result; the Action filter is passed
            // through as given, null when the query omits it.
            List<CategoryResponse> Response = new List<CategoryResponse>();

            try
            {
                Response = _categoryRepository.GetCategorys(Action);
            }
            catch (Exception ex)
            {
                // The logging label pair identifies the action in the log; the same exception
                // object is then rethrown to the framework.
                SerilogLogging.LogException("DashBoard_ProductController", "GetCategorys", ex);
                throw ex;
            }

            return Response;
        }

        [HttpGet]
        [Route("GetCategorysByAll")]
        public async Task<List<CategoryResponse>> GetCategorysByAll()
        {
            try
            {
                // Takes no filter, unlike GetCategorys; the repository alone decides which
                // categories this returns.
                return _categoryRepository.GetCategorysByAll();
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "GetCategorysByAll", ex);
                throw ex;
            }

        }

        [HttpGet]
        [Route("GetCategoryByCategoryID")]
        public CategoryResponse GetCategoryByCategoryID(Guid CategoryID)
        {
            try
            {
                // Returns whatever the repository gives for the ID; if that is null, ASP.NET
                // Core's default output formatters answer 204 No Content rather than a not-found
                // status.
                return _categoryRepository.GetCategoryByCategoryID(CategoryID);


            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "GetCategoryByCategoryID", ex);
                throw ex;
            }

        }

        /// <summary>
        /// To AddorUpdateCategory
        /// </summary>
        /// <param name="Category"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("AddandUpdateCategory")]
        public CategoryResponse AddandUpdateCategory([FromBody]CategoryRequest Category)
        {
            try
            {
                // Overwrites any UserID sent in the body with the authenticated caller's id, so
                // the change is always recorded against the signed-in user whatever the client
                // sent.
                Category.UserID = UserId;
                return _categoryRepository.AddandUpdateCategory(Category);
            }

            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "AddandUpdateCategory", ex);
                throw ex;
            }

        }

        /// <summary>
        /// To EnableandDisableCategory
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("EnableDisableCategory")]
        public StatusEntity EnableDisableCategory(EnableDisableItemsRequest request)
        {
            // The failure default is replaced by the repository result on every path that returns
            // normally; an exception is rethrown instead.
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                // The shared EnableDisableItems call tells the kinds apart only by this string, so
                // the three toggles must keep using exactly "Category", "Product" and
                // "SubProduct".
                request.ItemCategory = "Category";
                status = _productRepository.EnableDisableItems(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "EnableDisableCategory", ex);
                throw ex;
            }

            return status;
        }

        #endregion Category

        #region Product

        /// <summary>
        /// Get Product List by Category ID
        /// </summary>
        /// <param name="categoryId">Category</param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns Product list</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("GetProductListByCategoryID")]
        public async Task<List<GetProductListResponse>> GetProductListByCategoryID(Guid categoryId, Guid excludeProductID)
        {
            List<GetProductListResponse> lResponse;

            try
            {
                // The category and the product to leave out are passed straight through with the
                // fixed "Dashboard" label as the third argument.
                lResponse = _productRepository.GetProductList(categoryId,excludeProductID, "Dashboard");

                // Builds display URLs in place on each returned item: with a configured prefix
                // "img/p" and ProductLogoName_Small "a.png", ProductLogoPath_Small becomes
                // "img/p/a.png". A missing setting gives a null prefix, which concatenation treats
                // as empty, giving "/a.png".
                foreach (var val in lResponse)
                {
                    val.ProductLogoPath_Small = _configuration.GetValue<string>("RxImages:GetProductImageUrl") + "/" + val.ProductLogoName_Small;
                    val.ProductLogoPath_Big = _configuration.GetValue<string>("RxImages:GetProductImageUrl") + "/" + val.ProductLogoName_Big;

                }
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_PharmacyController", "GetProductListByCategoryID", ex);
                throw ex;
            }

            return lResponse;
        }
        /// <summary>
        /// To Add Multiple Product
        /// </summary>
        /// <param name="product"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns added product.</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpPost]
        [Route("AddMultipleProducts")]
        public async Task<StatusEntity<AddProduct>> AddMultipleProducts([FromBody] AddProductList product)
        {
            try
            {
                // Each entry gets the caller's id before the whole list goes to the repository in
                // a single call, whose typed status is returned unchanged.
                List<AddProduct> lrequest = product.Products;
                foreach (var val in lrequest)
                {
                    val.UserID = UserId;
                }
                StatusEntity<AddProduct> status = _productRepository.AddMultipleProducts(lrequest);

                return status;
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Dashboard_ProductController", "AddMultipleProducts", ex);
                throw ex;
            }
        }

        /// <summary>
        /// To Edit Product
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns edited product.</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpPost]
        [Route("EditProduct")]
        public async Task<StatusEntity> EditProduct([FromBody] EditProductRequest request)
        {
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                // Overrides any client-sent UserID so the edit is recorded against the signed-in
                // user.
                request.UserID = UserId;
                status = _productRepository.EditProduct(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Dashboard_ProductController", "EditProduct", ex);
                throw ex;
            }
            return status;
        }

        /// <summary>
        /// Get Product List by Category ID
        /// </summary>
        /// <param name="categoryId">Category</param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns Product list</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("GetProductListByAll")]
        public async Task<List<GetProductListResponse>> GetProductListByAll(Guid categoryId)
        {
            List<GetProductListResponse> lResponse;
            try
            {
                // Unlike GetProductListByCategoryID, no product is excluded and no source label is
                // passed.
                lResponse = _productRepository.GetProductListByAll(categoryId);


                // Same in-place URL building as GetProductListByCategoryID, so both lists return
                // paths in the same form.
                foreach (var val in lResponse)
                {
                    val.ProductLogoPath_Small = _configuration.GetValue<string>("RxImages:GetProductImageUrl") + "/" + val.ProductLogoName_Small;
                    val.ProductLogoPath_Big = _configuration.GetValue<string>("RxImages:GetProductImageUrl") + "/" + val.ProductLogoName_Big;

                }
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_PharmacyController", "GetProductListByAll", ex);
                throw ex;
            }

            return lResponse;
        }

        [HttpPost]
        [Route("UploadProductImage")]
        public StatusEntity UploadProductImage()
        {
            StatusEntity status = new StatusEntity(false, "");

            try
            {
                // Only the first form file is read and any others are ignored; a request with no
                // files throws here, and that exception is logged and rethrown.
                var file = Request.Form.Files[0];

                // Serves as the file name prefix, so stored names look like Product_ followed by
                // 32 hex digits and the extension.
                var imageType = "Product"; //don't change, should be this way only

                // Appends the configured folder to the root of the system directory's drive: root
                // "C:\" plus "Images\Products" gives "C:\Images\Products". Path.Combine below then
                // adds the file name.
                var ProductImageFolderPath = Path.GetPathRoot(Environment.SystemDirectory) + _configuration.GetValue<string>("RxImages:ProductImages");

                // A zero-length file skips the save and returns the initial failure status with an
                // empty message.
                if (file.Length > 0)
                {
                    var extension = Path.GetExtension(file.FileName);  // If you need file type
                    // The extension comes from the client-supplied name and is compared in lower
                    // case, so "photo.JPG" passes. "photo.svg", or a name with no extension (which
                    // gives ""), is rejected with a message.
                    if (Array.IndexOf(new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".webp" }, extension.ToLowerInvariant()) < 0)
                    {
                        status.Message = "Only image files can be uploaded";
                        return status;
                    }
                    // A new GUID in "N" format (32 hex digits, no hyphens) makes each stored name
                    // unique and independent of the client's name; the extension is kept as sent,
                    // including its case.
                    var fileName = imageType + "_" + Guid.NewGuid().ToString("N") + extension;

                    var imagepath = Path.Combine(ProductImageFolderPath, fileName);
                    // FileMode.Create would overwrite a same-named file, and the using block
                    // closes the stream before success is reported.
                    using (FileStream fs = new FileStream(imagepath, FileMode.Create))
                    {
                        file.CopyTo(fs);
                    }

                    // On success the message carries the stored file name instead of text, which
                    // the caller needs to refer to the image afterwards.
                    status.Success = true;
                    status.Message = fileName;
                }
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Dashbaord_ProductController", "UploadProductIcon", ex);
                throw ex;
            }

            return status;
        }
        /// <summary>
        /// To EnableDisableProduct
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("EnableDisableProduct")]
        public StatusEntity EnableDisableProduct(EnableDisableItemsRequest request)
        {
            // The failure default is replaced by the repository result whenever the call returns
            // normally.
            StatusEntity objResponse = new StatusEntity(false, "");
            try
            {
                // Marks the request as a product toggle for the shared EnableDisableItems call.
                request.ItemCategory = "Product";
                objResponse = _productRepository.EnableDisableItems(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "EnableDisableProduct", ex);
                throw ex;
            }

            return objResponse;
        }
        #endregion Product

        #region SubProduct

        /// <summary>
        /// To Get SubProduct based on Sub Product ID
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns GetSubProduct.</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpGet]
        [Route("GetSubProduct")]
        public async Task<List<GetSubProductListResponse>> GetSubProduct(Guid ProductID)
        {
            try
            {
                // Returns the repository list for the product as is; unlike the product lists, no
                // image URLs are built here.
                return _productRepository.GetSubProduct(ProductID);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "GetSubProduct", ex);
                throw ex;
            }


        }

        /// <summary>
        /// To Add Sub Product
        /// </summary>
        /// <param name="subproduct"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns Add Sub Product.</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpPost]
        [Route("AddSubProducts")]
        public async Task<StatusEntity> AddSubProducts([FromBody] AddSubProductList subproduct)
        {
            List<AddSubProduct> lrequest = subproduct.SubProducts;
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                // Each sub-product gets the caller's id before the list goes to the repository in
                // one call.
                foreach (var val in lrequest)
                {
                    val.UserID = UserId;
                }
                status = _productRepository.AddSubProducts(lrequest);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Dashboard_ProductController", "AddSubProducts", ex);
                throw ex;
            }
            return status;
        }

        /// <summary>
        /// To Edit SubProduct
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Return Success(True/False)</returns>
        /// <response code="200">Returns EditSubProduct.</response>
        /// <response code="500">Error in execution. Check error section</response>
        [HttpPost]
        [Route("EditSubProduct")]
        public async Task<StatusEntity> EditSubProduct([FromBody] EditSubProductRequest request)
        {
            StatusEntity status = new StatusEntity(false, "");
            try
            {
                // Overrides any client-sent UserID so the edit is recorded against the signed-in
                // user.
                request.UserID = UserId;
                status = _productRepository.EditSubProduct(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("Dashboard_ProductController", "EditSubProduct", ex);
                throw ex;
            }
            return status;
        }
        /// <summary>
        /// To EnableDisableSubProduct
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("EnableDisableSubProduct")]
        public StatusEntity EnableDisableSubProduct(EnableDisableItemsRequest request)
        {
            StatusEntity objResponse = new StatusEntity(false, "");
            try
            {
                // Marks the request as a sub-product toggle for the shared EnableDisableItems
                // call.
                request.ItemCategory = "SubProduct";
                objResponse = _productRepository.EnableDisableItems(request);
            }
            catch (Exception ex)
            {
                SerilogLogging.LogException("DashBoard_ProductController", "EnableDisableSubProduct", ex);
                throw ex;
            }

            return objResponse;
        }

        #endregion Subproduct

    }
}
