CREATE TYPE [dbo].[TablaBusquedaAvanzada] AS TABLE (Valor NVARCHAR(100) NULL)
