CREATE PROCEDURE [dbo].[RPT_USP_GetPercepcionesAuditaNET]
    @IdMaestra INT
AS
BEGIN
    SET NOCOUNT ON
    -- Percepciones (P) and otros pagos (O) of the receipt.
    SELECT D.Tipo, D.Clave, D.Concepto, D.ImporteGravado, D.ImporteExento,
           ISNULL(D.ImporteGravado, 0) + ISNULL(D.ImporteExento, 0) AS Importe
    FROM dbgRecibosSATDET D
    JOIN dbgRecibosSAT R ON R.ID = D.IdRecibo
    WHERE R.IdMaestra = @IdMaestra AND D.Tipo IN ('P', 'O')
    ORDER BY D.Tipo DESC, D.Clave
END
