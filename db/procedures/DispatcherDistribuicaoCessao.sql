-- DispatcherDistribuicaoCessao (database bpoconsig); tables DISTRIBUICAO_CESSAO, DISTRIBUICAO_CESSAO_DETALHES in
-- db/schema.sql. Deleted details keep their row, stamped with the user and date (DDUSUEXC, DDDTEXC).
DELIMITER //

-- BoDistribuicaoCessao.ConsultarDistribuicaoCessao: one row per current detail, header columns repeated.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_CONSULTAR(IN pIDDistribuicaoCessao INT)
BEGIN
    SELECT d.DCIDDISTCESS, d.DCNOMEDIST, d.DCSTATUS, x.DDNRSEQ, x.DDQTDEDIAS, x.DDNRCESS, x.DDIDREB
      FROM DISTRIBUICAO_CESSAO d
      JOIN DISTRIBUICAO_CESSAO_DETALHES x ON x.DDIDDISTCESS = d.DCIDDISTCESS AND x.DDDTEXC IS NULL
     WHERE d.DCIDDISTCESS = pIDDistribuicaoCessao
     ORDER BY x.DDNRSEQ;
END //

-- BoDistribuicaoCessao.ConsultarDistribuicaoCessao_Lista: ID 0, a blank name and status 'N' (Nenhum) match
-- everything; the name matches any part.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_LISTA(
    IN pIDDistribuicaoCessao INT,
    IN pNomeDistribuicaoCessao VARCHAR(100),
    IN pStatus CHAR(1))
BEGIN
    SELECT DCIDDISTCESS, DCNOMEDIST, DCSTATUS
      FROM DISTRIBUICAO_CESSAO
     WHERE (pIDDistribuicaoCessao = 0 OR DCIDDISTCESS = pIDDistribuicaoCessao)
       AND DCNOMEDIST LIKE CONCAT('%', IFNULL(pNomeDistribuicaoCessao, ''), '%')
       AND (pStatus = 'N' OR DCSTATUS = pStatus)
     ORDER BY DCIDDISTCESS;
END //

-- BoDistribuicaoCessao.AtualizarDistribuicaoCessao: a new distribution (active); its ID in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_INCLUIR(
    IN pNomeDistribuicaoCessao VARCHAR(100),
    OUT pIDDistribuicaoCessao INT)
BEGIN
    INSERT INTO DISTRIBUICAO_CESSAO (DCNOMEDIST, DCSTATUS) VALUES (pNomeDistribuicaoCessao, 'A');
    SET pIDDistribuicaoCessao = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_ATUALIZAR_NOME(
    IN pIDDistribuicaoCessao INT,
    IN pNomeDistribuicaoCessao VARCHAR(100))
BEGIN
    UPDATE DISTRIBUICAO_CESSAO SET DCNOMEDIST = pNomeDistribuicaoCessao WHERE DCIDDISTCESS = pIDDistribuicaoCessao;
END //

-- BoDistribuicaoCessao.AtualizarStatusDistribuicaoCessao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_ATUALIZAR_STATUS(
    IN pIDDistribuicaoCessao INT,
    IN pStatus CHAR(1))
BEGIN
    UPDATE DISTRIBUICAO_CESSAO SET DCSTATUS = pStatus WHERE DCIDDISTCESS = pIDDistribuicaoCessao;
END //

-- BoDistribuicaoCessao.AtualizarDistribuicaoCessao: the current details are stamped as deleted.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_DETALHES_EXCLUIR(
    IN pIDDistribuicaoCessao INT,
    IN pUsuario VARCHAR(100),
    IN pData DATETIME)
BEGIN
    UPDATE DISTRIBUICAO_CESSAO_DETALHES
       SET DDUSUEXC = pUsuario, DDDTEXC = pData
     WHERE DDIDDISTCESS = pIDDistribuicaoCessao AND DDDTEXC IS NULL;
END //

-- BoDistribuicaoCessao.AtualizarDistribuicaoCessao: one detail, numbered after the distribution's last one.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_DETALHES_INCLUIR_V2(
    IN pIDDistribuicaoCessao INT,
    IN pDiasRecorrencia INT,
    IN pNumeroCessao VARCHAR(50),
    IN pIDRebate INT)
BEGIN
    INSERT INTO DISTRIBUICAO_CESSAO_DETALHES (DDIDDISTCESS, DDNRSEQ, DDQTDEDIAS, DDNRCESS, DDIDREB)
    SELECT pIDDistribuicaoCessao, IFNULL(MAX(DDNRSEQ), 0) + 1, pDiasRecorrencia, IFNULL(pNumeroCessao, ''), pIDRebate
      FROM DISTRIBUICAO_CESSAO_DETALHES
     WHERE DDIDDISTCESS = pIDDistribuicaoCessao;
END //

-- BoDistribuicaoCessao.RetornarRebateECessaoPorDiasRecorrencia: days since the CPF's last proposal at the employer
-- (PROPOSTA.PRDTCAD, customer by CLIENTE.CLCPF); the current detail of the active distribution with the smallest
-- window (DDQTDEDIAS) that covers them gives the cession number and rebate. No earlier proposal, no covering
-- window or an inactive distribution: '' and 0.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DISTRIB_CESSAO_RETORNA_REB_CESS_POR_DIAS_RECORR_V2(
    IN pCPF VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pIDDistribuicaoCessao INT,
    OUT pNumeroCessao VARCHAR(50),
    OUT pIDRebate INT)
BEGIN
    DECLARE vDias INT;
    SET vDias = (SELECT DATEDIFF(NOW(), MAX(p.PRDTCAD))
                   FROM PROPOSTA p
                   JOIN CLIENTE c ON c.CLCODCLI = p.PRCODCLI
                  WHERE c.CLCPF = pCPF AND p.PRCODEMPR = pCodigoEmpregador);
    SET pNumeroCessao = '';
    SET pIDRebate = 0;
    SELECT x.DDNRCESS, x.DDIDREB INTO pNumeroCessao, pIDRebate
      FROM DISTRIBUICAO_CESSAO d
      JOIN DISTRIBUICAO_CESSAO_DETALHES x ON x.DDIDDISTCESS = d.DCIDDISTCESS AND x.DDDTEXC IS NULL
     WHERE d.DCIDDISTCESS = pIDDistribuicaoCessao AND d.DCSTATUS = 'A' AND x.DDQTDEDIAS >= vDias
     ORDER BY x.DDQTDEDIAS
     LIMIT 1;
END //

DELIMITER ;
