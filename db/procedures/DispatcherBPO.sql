-- IXTEREN.Consig.DAL.DispatcherBPO (database bpoconsig): BPO endorsement status history (PROPOSTA_BPO).
DELIMITER //

-- IncluirSituacaoPropostaBPO: one more history row.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_BPO_INCLUIR(
    IN pNumeroProposta INT,
    IN pLogin VARCHAR(100),
    IN pSituacao INT,
    IN pValorAverbado DECIMAL(15,2),
    IN pMensagem VARCHAR(1000),
    IN pCodigoEmprestimo VARCHAR(50),
    IN pADE VARCHAR(50),
    IN pDataHora DATETIME)
BEGIN
    INSERT INTO PROPOSTA_BPO (PBNRPROP, PBLOGIN, PBSITAVB, PBVLRAVB, PBMENSAGEM, PBCODEMPREST, PBADE, PBDTCAD)
    VALUES (pNumeroProposta, pLogin, pSituacao, pValorAverbado, pMensagem, pCodigoEmprestimo, pADE, pDataHora);
END //

-- ConsultarPropostaBPO: the rows of that loan code, latest first.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_BPO_CONSULTAR_CODEMPREST(IN pCodigoEmprestimo VARCHAR(50))
BEGIN
    SELECT PBNRPROP, PBNRSEQ, PBLOGIN, PBSITAVB, PBVLRAVB, PBMENSAGEM, PBADE, PBCODEMPREST, PBDTCAD
      FROM PROPOSTA_BPO
     WHERE PBCODEMPREST = pCodigoEmprestimo
     ORDER BY PBNRSEQ DESC;
END //

DELIMITER ;
