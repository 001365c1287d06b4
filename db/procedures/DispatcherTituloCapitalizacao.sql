-- IXTEREN.Consig DispatcherTituloCapitalizacao (BoTituloCapitalizacao); table TITULO_CAPITALIZACAO in db/schema.sql.
DELIMITER //

-- ConsultarListaTituloCapitalizacao: the proposal's bonds.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TITULO_CAPITALIZACAO_CONSULTAR_LISTA_V1(IN pNumeroProposta INT)
BEGIN
    SELECT TCID, TCNRPROP, TCDATAEMISSAO, TCNUMEROTITULO, TCNUMEROSERIE, TCCHAVEUNICA, TCNUMEROSORTE,
           TCCODTIPONUMERO, TCCODEXTERNO
      FROM TITULO_CAPITALIZACAO
     WHERE TCNRPROP = pNumeroProposta
     ORDER BY TCID;
END //

-- IncluirTituloCapitalizacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TITULO_CAPITALIZACAO_INCLUIR_V1(
    IN pNumeroProposta INT,
    IN pDataEmissao DATETIME,
    IN pNumeroTitulo VARCHAR(50),
    IN pNumeroSerie VARCHAR(50),
    IN pChaveUnica VARCHAR(100),
    IN pNumeroSorte VARCHAR(50),
    IN pCodTipoNumero VARCHAR(20),
    IN pCodExterno VARCHAR(100))
BEGIN
    INSERT INTO TITULO_CAPITALIZACAO (TCNRPROP, TCDATAEMISSAO, TCNUMEROTITULO, TCNUMEROSERIE, TCCHAVEUNICA,
                                      TCNUMEROSORTE, TCCODTIPONUMERO, TCCODEXTERNO)
    VALUES (pNumeroProposta, pDataEmissao, pNumeroTitulo, pNumeroSerie, pChaveUnica,
            pNumeroSorte, pCodTipoNumero, pCodExterno);
END //

DELIMITER ;
