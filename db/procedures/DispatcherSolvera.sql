-- IXTEREN.Consig.DAL.DispatcherSolvera (database bpoconsig): Solvera credit-condition answers kept per CPF +
-- matrícula, table SOLVERA_CONSULTA_DECIDE in db/schema.sql. BoSolvera decides whether a kept answer is still valid
-- (SCDTEXP).
DELIMITER //

-- ConsultaCacheConsultaAutocontratacao: the latest answer kept for the CPF and matrícula.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_CONSULTAR_V5(
    IN pCpf VARCHAR(14),
    IN pMatricula VARCHAR(50))
BEGIN
    SELECT SCID, SCDTREQ, SCDTEXP, SCCPF, SCMATRICULA, SCRESPONSE, SCCODPROM
      FROM SOLVERA_CONSULTA_DECIDE
     WHERE SCCPF = pCpf AND SCMATRICULA = pMatricula
     ORDER BY SCID DESC
     LIMIT 1;
END //

-- IncluirCacheAutocontratacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_INCLUIR_V5(
    IN pDataRequisicao DATETIME,
    IN pCpf VARCHAR(14),
    IN pMatricula VARCHAR(50),
    IN pDataExpiracao DATETIME,
    IN pCodPromotora INT,
    IN pJsonResponse LONGTEXT)
BEGIN
    INSERT INTO SOLVERA_CONSULTA_DECIDE (SCDTREQ, SCCPF, SCMATRICULA, SCDTEXP, SCCODPROM, SCRESPONSE)
    VALUES (pDataRequisicao, pCpf, pMatricula, pDataExpiracao, pCodPromotora, pJsonResponse);
END //

-- GerarRelatorioSolveraDecide: the answers obtained between the two dates (both days included), oldest first, with
-- the promoter's name. The DAL sends four more values, always NULL; they are not used.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_LISTAR_V2(
    IN pDataConsultaIni DATETIME,
    IN pDataConsultaFim DATETIME,
    IN pNaoUsado1 VARCHAR(50),
    IN pNaoUsado2 VARCHAR(50),
    IN pNaoUsado3 VARCHAR(50),
    IN pNaoUsado4 VARCHAR(50))
BEGIN
    SELECT S.SCID, S.SCDTREQ, S.SCCPF, S.SCMATRICULA, S.SCCODPROM, P.PRNOMEPROM, S.SCDTEXP, S.SCRESPONSE
      FROM SOLVERA_CONSULTA_DECIDE S
      LEFT JOIN PROMOTORA P ON P.PRCODPROM = S.SCCODPROM
     WHERE S.SCDTREQ >= DATE(pDataConsultaIni)
       AND S.SCDTREQ < DATE(pDataConsultaFim) + INTERVAL 1 DAY
     ORDER BY S.SCDTREQ, S.SCID;
END //

DELIMITER ;
