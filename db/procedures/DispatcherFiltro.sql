-- IXTEREN.Consig DispatcherFiltro (BoFiltro); table FILTRO in db/schema.sql.
DELIMITER //

-- ConsultarFiltro: the user's filters of the type (ConverterTipoFiltro number).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FILTRO_CONSULTAR(IN pCodigoUsuario INT, IN pTipoFiltro INT)
BEGIN
    SELECT FICOD, FITITULO, FITPFILTRO, FIFILTRO, FIUSUCAD, FIDTCAD
      FROM FILTRO
     WHERE FIUSUCAD = pCodigoUsuario AND FITPFILTRO = pTipoFiltro
     ORDER BY FICOD;
END //

-- IncluirFiltro
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FILTRO_INCLUIR(
    IN pTitulo VARCHAR(200),
    IN pTipoFiltro INT,
    IN pFiltro TEXT,
    IN pCodigoUsuario INT,
    IN pDataCadastro DATETIME)
BEGIN
    INSERT INTO FILTRO (FITITULO, FITPFILTRO, FIFILTRO, FIUSUCAD, FIDTCAD)
    VALUES (pTitulo, pTipoFiltro, pFiltro, pCodigoUsuario, pDataCadastro);
END //

-- AlterarFiltro: title and filter text.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FILTRO_ALTERAR(IN pCodigo INT, IN pTitulo VARCHAR(200), IN pFiltro TEXT)
BEGIN
    UPDATE FILTRO SET FITITULO = pTitulo, FIFILTRO = pFiltro WHERE FICOD = pCodigo;
END //

-- ExcluirFiltro
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FILTRO_EXCLUIR(IN pCodigo INT)
BEGIN
    DELETE FROM FILTRO WHERE FICOD = pCodigo;
END //

DELIMITER ;
