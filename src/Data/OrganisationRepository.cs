/*
 * Handles companies, their employees and corporate sign-up in PostgreSQL using Dapper. Each method
 * opens its own pooled connection. CorporateSignUp is the only one that uses a transaction,
 * because it creates a company and its first user together. The toggle and edit methods turn the
 * affected row count into a success flag and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Jalrono.Data.Interfaces;
using Jalrono.Entities;
using Npgsql;

namespace Jalrono.Data
{
    public class OrganisationRepository : IOrganisationRepository
    {
        private readonly NpgsqlDataSource _dataSource;

        public OrganisationRepository(NpgsqlDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        /// <summary>
        /// The LEFT JOIN keeps companies that have no matching industry, and for those IndustryName
        /// is null. A null alphabet lists every company.
        /// </summary>
        public List<ViewAllCompany> GetAllCompanyList(string alphabet)
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<ViewAllCompany>(
                @"SELECT c.CompanyID, c.CompanyName, i.IndustryName, c.IsActive, c.CreatedDate
                  FROM Companies c LEFT JOIN Industries i ON i.IndustryID = c.IndustryID
                  WHERE starts_with(lower(c.CompanyName), lower(@alphabet)) ORDER BY c.CompanyName",
                new { alphabet = alphabet ?? "" }).ToList();
        }

        public CompanyDetails GetCompanyByCompanyID(Guid companyID)
        {
            using var connection = _dataSource.OpenConnection();
            // Returns raw IndustryID and NoOfEmployeeID values, not names, so that edit forms can
            // preselect them. Returns null for an unknown ID.
            return connection.QuerySingleOrDefault<CompanyDetails>(
                @"SELECT CompanyID, CompanyName, IndustryID, NoOfEmployeeID, PhoneNumber, IsActive, CreatedDate
                  FROM Companies WHERE CompanyID = @companyID", new { companyID });
        }

        public List<AllEmployeesResponse> GetAllEmployeesList(string alphabet)
        {
            using var connection = _dataSource.OpenConnection();
            // The inner join drops users without a matching company. UserRepository lists those
            // users instead.
            return connection.Query<AllEmployeesResponse>(
                @"SELECT u.UserID, u.CompanyID, c.CompanyName, u.FirstName, u.LastName, u.EmailID, u.IsActive
                  FROM Users u JOIN Companies c ON c.CompanyID = u.CompanyID
                  WHERE starts_with(lower(u.FirstName), lower(@alphabet)) ORDER BY u.FirstName, u.LastName",
                new { alphabet = alphabet ?? "" }).ToList();
        }

        public SignUpResponse CorporateSignUp(SignUpRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            using var transaction = connection.BeginTransaction();
            // The email check ignores case, so "A@x" and "a@x" count as the same address.
            // Returning here disposes the transaction without a commit, which rolls it back,
            // although nothing has been written yet.
            if (connection.ExecuteScalar<bool>("SELECT EXISTS (SELECT 1 FROM Users WHERE lower(EmailID) = lower(@EmailID))", request, transaction))
            {
                return new SignUpResponse { Success = false, Message = "This email is already registered" };
            }
            // EmailTempKey is generated here, stored on the new user row and returned to the
            // caller.
            var response = new SignUpResponse { Success = true, Message = "Signed up successfully", EmailID = request.EmailID, EmailTempKey = Guid.NewGuid() };
            // The company is inserted first because the user row needs its generated CompanyID.
            response.CompanyID = connection.ExecuteScalar<Guid>(
                @"INSERT INTO Companies (CompanyName, IndustryID, NoOfEmployeeID, PhoneNumber)
                  VALUES (@CompanyName, @IndustryID, @NoOfEmployeeID, @PhoneNumber) RETURNING CompanyID", request, transaction);
            // Takes its parameters from an anonymous object because CompanyID and EmailTempKey
            // come from the response, not from the request.
            response.UserID = connection.ExecuteScalar<Guid>(
                @"INSERT INTO Users (CompanyID, FirstName, LastName, EmailID, PhoneNumber, Password, EmailTempKey)
                  VALUES (@CompanyID, @FirstName, @LastName, @EmailID, @PhoneNumber, @Password, @EmailTempKey) RETURNING UserID",
                new { response.CompanyID, request.FirstName, request.LastName, request.EmailID, request.PhoneNumber, request.Password, response.EmailTempKey }, transaction);
            // This is reached only after both inserts succeed. An exception earlier leaves the
            // transaction uncommitted, and disposing it rolls back the company insert as well.
            transaction.Commit();
            return response;
        }

        public List<IndustryResponse> GetIndustryList()
        {
            using var connection = _dataSource.OpenConnection();
            // Sorted by ID rather than by name, so a dropdown keeps the table's stored order.
            return connection.Query<IndustryResponse>("SELECT IndustryID, IndustryName FROM Industries ORDER BY IndustryID").ToList();
        }

        public List<NoOfCompanyEmployeeDropDownResponse> GetNoOfCompanyEmployeeDropDown()
        {
            using var connection = _dataSource.OpenConnection();
            return connection.Query<NoOfCompanyEmployeeDropDownResponse>("SELECT NoOfEmployeeID, NoOfEmployee FROM NoOfEmployees ORDER BY NoOfEmployeeID").ToList();
        }

        public StatusEntity EnableDisableCompany(EnableDisableCompanyRequest request)
        {
            using var connection = _dataSource.OpenConnection();
            // Updates only the IsActive flag. If the ID is unknown, no rows change and the result
            // reports "Company not found".
            int rows = connection.Execute("UPDATE Companies SET IsActive = @IsActive WHERE CompanyID = @CompanyID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Company status updated" : "Company not found");
        }

        public StatusEntity UpdateCompanyDetails(EditOrganisationEntity request)
        {
            using var connection = _dataSource.OpenConnection();
            // ModifiedDate comes from the database clock through now(), while ModifiedBy comes
            // from the request.
            int rows = connection.Execute(
                @"UPDATE Companies SET CompanyName = @CompanyName, IndustryID = @IndustryID, NoOfEmployeeID = @NoOfEmployeeID,
                  PhoneNumber = @PhoneNumber, ModifiedBy = @ModifiedBy, ModifiedDate = now() WHERE CompanyID = @CompanyID", request);
            return new StatusEntity(rows > 0, rows > 0 ? "Company details updated" : "Company not found");
        }
    }
}
