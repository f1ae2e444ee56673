CREATE PROCEDURE [dbo].[usp_TruncateTable]
    @TableName NVARCHAR(128)
AS
BEGIN
    SET NOCOUNT ON
    -- Empties one of the import tables; any other name is refused.
    IF @TableName = 'dbMaestraSAP'
        TRUNCATE TABLE dbMaestraSAP
    ELSE IF @TableName = 'dbMaestraB2B'
        TRUNCATE TABLE dbMaestraB2B
    ELSE IF @TableName = 'dbTablaCalmera'
        TRUNCATE TABLE dbTablaCalmera
    ELSE
        RAISERROR('usp_TruncateTable: tabla no permitida %s', 16, 1, @TableName)
END
