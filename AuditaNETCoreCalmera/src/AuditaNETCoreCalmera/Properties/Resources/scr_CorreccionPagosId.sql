-- Corrige el Id de la factura (IdFactura) en los documentos relacionados de los pagos timbrados
-- entre @FHA_ALTA_INIPARAM y @FHA_ALTA_FINPARAM, buscandola por su UUID. Devuelve los registros corregidos.
UPDATE dbComplementosPagosDoctoRelacionadoSAT
SET IdFactura = (SELECT MAX(F.ID) FROM dbgMaestraSAT F WHERE F.UUID = dbComplementosPagosDoctoRelacionadoSAT.IdDocumento)
WHERE IdPago IN (SELECT P.ID
                 FROM dbComplementosPagosPagoSAT P
                 JOIN dbgMaestraSAT MP ON MP.ID = P.IdMaestra
                 WHERE MP.FechaTimbrado >= @FHA_ALTA_INIPARAM AND MP.FechaTimbrado < DATEADD(DAY, 1, @FHA_ALTA_FINPARAM))
SELECT @@ROWCOUNT AS REGISTROSCORREGIDOS
