CREATE PROCEDURE [dbo].[usp_AUDITANET_GET_COMPANY_INFO]
AS
BEGIN
    SET NOCOUNT ON
    -- The company is the issuer of its own documents (sales and payroll receipts).
    SELECT TOP 1 RFCEmisor AS RFC, RazonSocialEmisor AS RAZONSOCIAL
    FROM dbgMaestraSAT
    WHERE Origen <> 'Proveedores'
    ORDER BY ID DESC
END
