CREATE TYPE [dbo].[TablaBusquedaAvanzadaGuardata] AS TABLE (Valor NVARCHAR(100) NULL)
