-- IXTEREN.Consig.DAL.Dispatchers.Desembolso.DispatcherDesembolso (database bpoconsig); table DESEMBOLSO.
DELIMITER //

-- IncluirDesembolso: (proposal, base date, release date, loan, TAC, IOF, released, instalment, CET a.m., CET a.a.,
-- club value, key, first due date, last due date).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_Desembolso_Incluir_V5(
    IN pNumeroProposta INT, IN pDataBase DATE, IN pDataLiberacao DATE, IN pValorEmprestimo DECIMAL(15,2), IN pValorTAC DECIMAL(15,2),
    IN pValorIOF DECIMAL(15,2), IN pValorLiberado DECIMAL(15,2), IN pValorParcela DECIMAL(15,2), IN pTaxaCETAM DOUBLE, IN pTaxaCETAA DOUBLE,
    IN pValorClube DECIMAL(15,2), IN pKey VARCHAR(200), IN pDataPrimeiroVencimento DATETIME, IN pDataUltimoVencimento DATETIME)
BEGIN
    INSERT INTO DESEMBOLSO (DDNRPROP, DDDTBASE, DDDTLIB, DDVLREMPRESTIMO, DDVLRTAC, DDVLRIOF, DDVLRLIB, DDVLRPARC, DDVLRCETAM, DDVLRCETAA,
                            DDVLRCLUBE, DDKEY, DDPRIMVCTO, DDULTVCTO)
    VALUES (pNumeroProposta, pDataBase, pDataLiberacao, pValorEmprestimo, pValorTAC, pValorIOF, pValorLiberado, pValorParcela, pTaxaCETAM,
            pTaxaCETAA, pValorClube, pKey, pDataPrimeiroVencimento, pDataUltimoVencimento);
END //

-- ExcluiDesembolso: a NULL release date removes every option of that base date.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_Desembolso_Excluir_V1(IN pNumeroProposta INT, IN pDataBase DATETIME, IN pDataLiberacao DATETIME)
BEGIN
    DELETE FROM DESEMBOLSO
     WHERE DDNRPROP = pNumeroProposta AND DDDTBASE = DATE(pDataBase)
       AND (pDataLiberacao IS NULL OR DDDTLIB = DATE(pDataLiberacao));
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_Desembolso_Consultar_V5(IN pNumeroProposta INT)
BEGIN
    SELECT DDNRPROP, DDDTBASE, DDDTLIB, DDVLREMPRESTIMO, DDVLRTAC, DDVLRIOF, DDVLRLIB, DDVLRPARC, DDVLRCETAM, DDVLRCETAA, DDVLRCLUBE,
           DDPRIMVCTO, DDULTVCTO
      FROM DESEMBOLSO
     WHERE DDNRPROP = pNumeroProposta
     ORDER BY DDDTBASE, DDDTLIB;
END //

DELIMITER ;
