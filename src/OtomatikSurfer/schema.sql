CREATE TABLE dbo.kullanici (
    ID int IDENTITY(1,1) PRIMARY KEY,
    kullaniciadi nvarchar(50),
    sifre nvarchar(50)
);

CREATE TABLE dbo.versiyon (
    ID int PRIMARY KEY,
    ver int,
    aktiflik bit,
    url nvarchar(max)
);
