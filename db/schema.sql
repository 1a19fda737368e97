CREATE TABLE IF NOT EXISTS Industries (
    IndustryID int PRIMARY KEY,
    IndustryName text NOT NULL
);

CREATE TABLE IF NOT EXISTS NoOfEmployees (
    NoOfEmployeeID int PRIMARY KEY,
    NoOfEmployee text NOT NULL
);

CREATE TABLE IF NOT EXISTS Companies (
    CompanyID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CompanyName text NOT NULL,
    IndustryID int REFERENCES Industries,
    NoOfEmployeeID int REFERENCES NoOfEmployees,
    PhoneNumber text,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now(),
    ModifiedBy uuid,
    ModifiedDate timestamp
);

CREATE TABLE IF NOT EXISTS Users (
    UserID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CompanyID uuid REFERENCES Companies,
    FirstName text NOT NULL,
    LastName text,
    EmailID text NOT NULL UNIQUE,
    PhoneNumber text,
    Password text,
    EmailTempKey uuid,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

INSERT INTO Industries VALUES
    (1, 'Information Technology'), (2, 'Healthcare'), (3, 'Retail'), (4, 'Finance'), (5, 'Manufacturing'), (6, 'Other')
ON CONFLICT DO NOTHING;

INSERT INTO NoOfEmployees VALUES
    (1, '1-10'), (2, '11-50'), (3, '51-200'), (4, '201-500'), (5, '501+')
ON CONFLICT DO NOTHING;

CREATE TABLE IF NOT EXISTS Categories (
    CategoryID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CategoryName text NOT NULL,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedBy uuid,
    ModifiedBy uuid
);

CREATE TABLE IF NOT EXISTS Products (
    ProductID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CategoryID uuid NOT NULL REFERENCES Categories,
    ProductName text NOT NULL,
    ProductLogoName_Small text,
    ProductLogoName_Big text,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedBy uuid,
    ModifiedBy uuid
);

CREATE TABLE IF NOT EXISTS SubProducts (
    SubProductID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    ProductID uuid NOT NULL REFERENCES Products,
    SubProductName text NOT NULL,
    Amount numeric(12, 2) NOT NULL DEFAULT 0,
    IsActive boolean NOT NULL DEFAULT true,
    CreatedBy uuid,
    ModifiedBy uuid
);

CREATE TABLE IF NOT EXISTS Stores (
    StoreID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    StoreName text NOT NULL,
    Address text,
    Latitude numeric(9, 6),
    Longitude numeric(9, 6),
    IsActive boolean NOT NULL DEFAULT true,
    CreatedBy uuid,
    ModifiedBy uuid,
    CreatedDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS Banners (
    BannerID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    StoreID uuid NOT NULL REFERENCES Stores,
    IsActive boolean NOT NULL DEFAULT true
);

CREATE TABLE IF NOT EXISTS QRScans (
    QRScanID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    UserID uuid NOT NULL REFERENCES Users,
    StoreID uuid NOT NULL REFERENCES Stores,
    ScanDate timestamp NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS Orders (
    OrderID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CompanyID uuid NOT NULL REFERENCES Companies,
    UserID uuid NOT NULL REFERENCES Users,
    OrderDate timestamp NOT NULL DEFAULT now(),
    TotalAmount numeric(12, 2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS OrderProducts (
    OrderID uuid NOT NULL REFERENCES Orders,
    ProductID uuid NOT NULL REFERENCES Products,
    Quantity int NOT NULL DEFAULT 1,
    Amount numeric(12, 2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Invoices (
    InvoiceID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CompanyID uuid NOT NULL REFERENCES Companies,
    UserID uuid NOT NULL REFERENCES Users,
    InvoiceNumber text NOT NULL,
    InvoiceDate timestamp NOT NULL DEFAULT now(),
    Amount numeric(12, 2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Transactions (
    TransactionID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    UserID uuid NOT NULL REFERENCES Users,
    ProductID uuid NOT NULL REFERENCES Products,
    SubProductID uuid NOT NULL REFERENCES SubProducts,
    Amount numeric(12, 2) NOT NULL,
    TransactionDate timestamp NOT NULL DEFAULT now()
);
