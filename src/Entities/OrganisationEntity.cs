/*
 * Request and response shapes for company listings, company details, corporate sign-up, the
 * verification email, sign-up dropdowns and company edits. Property names match the SQL column and
 * parameter names, which Dapper uses to bind them.
 */
using System;

namespace Jalrono.Entities
{
    public class ViewAllCompany
    {
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string IndustryName { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>
    /// Holds the raw industry and employee-count IDs, whereas ViewAllCompany carries the industry
    /// name.
    /// </summary>
    public class CompanyDetails
    {
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }
        public int IndustryID { get; set; }
        public int NoOfEmployeeID { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class AllEmployeesResponse
    {
        public Guid UserID { get; set; }
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailID { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Holds the fields for both the new company and its first user, and CorporateSignUp splits
    /// them across two inserts.
    /// </summary>
    public class SignUpRequest
    {
        public string CompanyName { get; set; }
        public int IndustryID { get; set; }
        public int NoOfEmployeeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailID { get; set; }
        public string PhoneNumber { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Inherits the Success and Message fields from StatusEntity. The ID fields stay empty when
    /// sign-up fails because the email already exists.
    /// </summary>
    public class SignUpResponse : StatusEntity
    {
        public Guid CompanyID { get; set; }
        public Guid UserID { get; set; }
        public string EmailID { get; set; }
        /// <summary>
        /// Generated during sign-up and stored on the new user row.
        /// </summary>
        public Guid EmailTempKey { get; set; }
    }

    /// <summary>
    /// Input for SendEmail.SendMailBySendGrid, which reads the template at MailTempPath and puts
    /// VerifyMailLink in place of "{VerifyMailLink}". UserID is not read by that method.
    /// </summary>
    public class SendVerificationMailReq
    {
        public string ApiKey { get; set; }
        public Guid UserID { get; set; }
        public string ToEmailID { get; set; }
        public string FromMail { get; set; }
        public string Subject { get; set; }
        public string MailTempPath { get; set; }
        public string VerifyMailLink { get; set; }
    }

    public class IndustryResponse
    {
        public int IndustryID { get; set; }
        public string IndustryName { get; set; }
    }

    public class NoOfCompanyEmployeeDropDownResponse
    {
        /// <summary>
        /// Used as the NoOfEmployeeID in sign-up and edit requests. NoOfEmployee is the label shown
        /// for it.
        /// </summary>
        public int NoOfEmployeeID { get; set; }
        public string NoOfEmployee { get; set; }
    }

    public class EnableDisableCompanyRequest
    {
        public Guid CompanyID { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Every column is overwritten on update, so any field left unset is written as null or zero.
    /// </summary>
    public class EditOrganisationEntity
    {
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }
        public int IndustryID { get; set; }
        public int NoOfEmployeeID { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Written to Companies.ModifiedBy, while ModifiedDate is set by the database.
        /// </summary>
        public Guid ModifiedBy { get; set; }
    }
}
