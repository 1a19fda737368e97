/*
 * Contract for reading category lists and single categories and for inserting or updating a
 * category, as implemented by CategoryRepository.
 */
using System;
using System.Collections.Generic;
using static Jalrono.Entities.Base;

namespace Jalrono.Data.Interfaces
{
    public interface ICategoryRepository
    {
        List<CategoryResponse> GetCategorys(string action);
        List<CategoryResponse> GetCategorysByAll();
        CategoryResponse GetCategoryByCategoryID(Guid categoryID);
        CategoryResponse AddandUpdateCategory(CategoryRequest request);
    }
}
