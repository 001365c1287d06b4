-- IXTEREN.Consig.DAL.Dispatchers.DispatcherGestoraMargem (database bpoconsig): margin-processor query history, table
-- GESTORA_MARGEM in db/schema.sql. Processor and service type arrive as their enum descriptions.
DELIMITER //

-- IncluirGestoraMargem: the new id goes back in the last (OUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GESTORA_MARGEM_INCLUIR_V2(
    IN pDataHora DATETIME, IN pLogin VARCHAR(100), IN pIP VARCHAR(50), IN pCPF VARCHAR(14), IN pMatricula VARCHAR(50),
    IN pGestora VARCHAR(30), IN pTipoServico VARCHAR(30), IN pMargem DOUBLE, IN pTipoMargem VARCHAR(30),
    IN pCodigoPromotora INT, IN pCodigoEmpregador INT, IN pIdErro INT, IN pStatusRequest TINYINT(1),
    IN pStatusMargem VARCHAR(1), OUT pId INT)
BEGIN
    INSERT INTO GESTORA_MARGEM (GMDTREQ, GMLOGIN, GMIP, GMSERVCPF, GMSERVMATRI, GMGESTORA, GMTIPOSERVICO, GMMARGEM,
                                GMTIPOMARGEM, GMCODPROM, GMCODEMPR, GMIDERRO, GMSTATUSREQ, GMSTATUSMARGEM)
    VALUES (pDataHora, pLogin, pIP, pCPF, pMatricula, pGestora, pTipoServico, pMargem, pTipoMargem, pCodigoPromotora,
            pCodigoEmpregador, pIdErro, pStatusRequest, pStatusMargem);
    SET pId = LAST_INSERT_ID();
END //

-- AlterarValorMargemStatus: the webhook's margin and status for a recorded query.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GESTORA_MARGEM_ALTERAR_WEBHOOK_V2(IN pId INT, IN pMargem DOUBLE, IN pStatusMargem VARCHAR(1))
BEGIN
    UPDATE GESTORA_MARGEM SET GMMARGEM = pMargem, GMSTATUSMARGEM = pStatusMargem WHERE GMID = pId;
END //

-- ConsultaGestoraMargem: the queries of the CPF (its digits, masked or not) at the processor for the employer, latest first; a NULL
-- enrolment or a blank margin type matches any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GESTORA_MARGEM_CONSULTAR_CPF_V2(
    IN pCPF VARCHAR(14), IN pMatricula VARCHAR(50), IN pGestora VARCHAR(30), IN pCodigoEmpregador INT, IN pTipoMargem VARCHAR(30))
BEGIN
    SELECT *
      FROM GESTORA_MARGEM
     WHERE REGEXP_REPLACE(GMSERVCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', '')
       AND (pMatricula IS NULL OR GMSERVMATRI = pMatricula)
       AND GMGESTORA = pGestora
       AND GMCODEMPR = pCodigoEmpregador
       AND (COALESCE(pTipoMargem, '') = '' OR GMTIPOMARGEM = pTipoMargem)
     ORDER BY GMDTREQ DESC, GMID DESC;
END //

-- ConsultaGestoraMargemWebhook: the queries of the CPF (its digits) and enrolment, latest first.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GESTORA_MARGEM_CONSULTAR_WEBHOOK_V2(IN pCPF VARCHAR(14), IN pMatricula VARCHAR(50))
BEGIN
    SELECT *
      FROM GESTORA_MARGEM
     WHERE REGEXP_REPLACE(GMSERVCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', '') AND GMSERVMATRI = pMatricula
     ORDER BY GMDTREQ DESC, GMID DESC;
END //

DELIMITER ;
