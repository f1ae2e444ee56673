CREATE PROCEDURE [dbo].[RPT_USP_GetQRCode]
    @IdLibro INT,
    @IdDocumento INT
AS
BEGIN
    SET NOCOUNT ON
    SELECT ID, IdLibro, IdDocumento, QRCode
    FROM dbQRCode
    WHERE IdLibro = @IdLibro AND IdDocumento = @IdDocumento
END
