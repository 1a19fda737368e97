/*
 * Contract for company and employee data: listings filtered by name prefix, lookups by ID, the
 * lookup lists for sign-up, corporate sign-up itself, and toggling or editing a company.
 */
using System;
using System.Collections.Generic;
using Jalrono.Entities;

namespace Jalrono.Data.Interfaces
{
    /// <summary>
    /// The implementation reports a toggle or edit that matches no company as a StatusEntity with
    /// success false, not as an exception.
    /// </summary>
    public interface IOrganisationRepository
    {
        List<ViewAllCompany> GetAllCompanyList(string alphabet);
        CompanyDetails GetCompanyByCompanyID(Guid companyID);
        List<AllEmployeesResponse> GetAllEmployeesList(string alphabet);
        SignUpResponse CorporateSignUp(SignUpRequest request);
        List<IndustryResponse> GetIndustryList();
        List<NoOfCompanyEmployeeDropDownResponse> GetNoOfCompanyEmployeeDropDown();
        StatusEntity EnableDisableCompany(EnableDisableCompanyRequest request);
        StatusEntity UpdateCompanyDetails(EditOrganisationEntity request);
    }
}
