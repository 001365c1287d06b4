-- IXTEREN.Consig.DAL.DispatcherQiTech (database bpoconsig): partner margin / FGTS balance queries, table
-- QI_CONSULTA_MARGEM in db/schema.sql. The bridge records a query under the partner's key, the partner's webhook
-- (or J17 callback) answer is stored under the same key, and the bridge polls it by key.
DELIMITER //

-- IncluirConsultaMargem: a query waiting for its answer (status 'A'); the new id comes back in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_INCLUIR_V5(
    IN pLogin VARCHAR(100),
    IN pDataHora DATETIME,
    IN pCPF VARCHAR(14),
    IN pOrigem VARCHAR(30),
    IN pBalanceKey VARCHAR(100),
    IN pCodigoPromotora INT,
    IN pIDMapaErro INT,
    OUT pID INT)
BEGIN
    INSERT INTO QI_CONSULTA_MARGEM (QILOGIN, QIDTREQ, QICPF, QIORIGEM, QIBLCKEY, QICODPROM, QIIDERRO, QISTATUS)
    VALUES (pLogin, pDataHora, pCPF, pOrigem, pBalanceKey, pCodigoPromotora, pIDMapaErro, 'A');
    SET pID = LAST_INSERT_ID();
END //

-- IncluirConsultaMargemComResposta: a query answered at once (CelCoin), stored with its answer and status.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_INCLUIR_RESPOSTA_V2(
    IN pLogin VARCHAR(100),
    IN pDataHora DATETIME,
    IN pCPF VARCHAR(14),
    IN pOrigem VARCHAR(30),
    IN pBalanceKey VARCHAR(100),
    IN pCodigoPromotora INT,
    IN pIDMapaErro INT,
    IN pStatus CHAR(1),
    IN pJSON LONGTEXT,
    OUT pID INT)
BEGIN
    INSERT INTO QI_CONSULTA_MARGEM (QILOGIN, QIDTREQ, QICPF, QIORIGEM, QIBLCKEY, QICODPROM, QIIDERRO, QISTATUS,
                                    QIRESPONSE, QIDTRESPONSE)
    VALUES (pLogin, pDataHora, pCPF, pOrigem, pBalanceKey, pCodigoPromotora, pIDMapaErro, pStatus, pJSON, pDataHora);
    SET pID = LAST_INSERT_ID();
END //

-- QiTechConsultarMargem: the latest query of that key, with its promoter's name.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_KEY_V9(
    IN pBalanceKey VARCHAR(100))
BEGIN
    SELECT Q.QIID, Q.QILOGIN, Q.QIDTREQ, Q.QICPF, Q.QIORIGEM, Q.QIBLCKEY, Q.QIDTRESPONSE, Q.QIRESPONSE, Q.QICODPROM,
           P.PRNOMEPROM AS QIPROMOTORA, Q.QIIDERRO, Q.QISTATUS, Q.QINRPROP
      FROM QI_CONSULTA_MARGEM Q
      LEFT JOIN PROMOTORA P ON P.PRCODPROM = Q.QICODPROM
     WHERE Q.QIBLCKEY = pBalanceKey
     ORDER BY Q.QIID DESC
     LIMIT 1;
END //

-- AtualizarConsultaMargem (bound by name): stores the partner's answer and status under the query key.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_V3(
    IN DATAEHORA DATETIME,
    IN BLCKEY VARCHAR(100),
    IN STATUS CHAR(1),
    IN RESPONSE LONGTEXT)
BEGIN
    UPDATE QI_CONSULTA_MARGEM
       SET QIRESPONSE = RESPONSE,
           QISTATUS = STATUS,
           QIDTRESPONSE = DATAEHORA
     WHERE QIBLCKEY = BLCKEY;
END //

DELIMITER ;

-- The margin-query store, error map, rebates and credit analyses; tables QI_CONSULTA_MARGEM,
-- QI_MAPA_ERROS, QI_REBATES, QI_REBATES_DETALHES, ANALISE_CREDITO_QITECH in db/schema.sql.
DELIMITER //

-- ExpurgarConsultaMargem (bound by name): the queries made before the cut-off date are removed.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_EXPURGAR_V1(
    IN DATALIMITE DATETIME)
BEGIN
    DELETE FROM QI_CONSULTA_MARGEM WHERE QIDTREQ < DATALIMITE;
END //

-- AtualizarStatusConsultaMargem (bound by name)
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_STATUS_V2(
    IN ID INT,
    IN STATUS CHAR(1))
BEGIN
    UPDATE QI_CONSULTA_MARGEM SET QISTATUS = STATUS WHERE QIID = ID;
END //

-- AtualizarConsultaMargemProposta (bound by name): the proposal made from the query.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_PROPOSTA_V3(
    IN ID INT,
    IN NRPROP INT)
BEGIN
    UPDATE QI_CONSULTA_MARGEM SET QINRPROP = NRPROP WHERE QIID = ID;
END //

-- AtualizarConsultaMargemID (bound by name): the answer of a query found by its id; the status is left as it is.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_ID_V4(
    IN DATAEHORA DATETIME,
    IN ID INT,
    IN RESPONSE LONGTEXT)
BEGIN
    UPDATE QI_CONSULTA_MARGEM SET QIRESPONSE = RESPONSE, QIDTRESPONSE = DATAEHORA WHERE QIID = ID;
END //

-- AtualizarConsultaMargemIDMapaErro: the error-map entry the query ended with.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_ID_MAPA_ERRO_V2(
    IN pID INT,
    IN pIDMapaErro INT)
BEGIN
    UPDATE QI_CONSULTA_MARGEM SET QIIDERRO = pIDMapaErro WHERE QIID = pID;
END //

-- QiTechConsultarMargemCPF: the answered queries of a CPF from one origin, newest first (BoSolvera reads the
-- stored answers in this order). The bridge stores the CPF's digits and some callers pass it formatted
-- (000.000.000-00): compared by its digits.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_CPF_V12(
    IN pCPF VARCHAR(14),
    IN pOrigem VARCHAR(30))
BEGIN
    SELECT Q.QIID, Q.QILOGIN, Q.QIDTREQ, Q.QICPF, Q.QIORIGEM, Q.QIBLCKEY, Q.QIDTRESPONSE, Q.QIRESPONSE, Q.QICODPROM,
           P.PRNOMEPROM AS QIPROMOTORA, Q.QIIDERRO, Q.QISTATUS, Q.QINRPROP
      FROM QI_CONSULTA_MARGEM Q
      LEFT JOIN PROMOTORA P ON P.PRCODPROM = Q.QICODPROM
     WHERE Q.QICPF = REGEXP_REPLACE(pCPF, '[^0-9]', '')
       AND Q.QIORIGEM = pOrigem
       AND Q.QIRESPONSE IS NOT NULL
     ORDER BY Q.QIID DESC;
END //

-- ConsultarMargemUsuario_ListaPaginada ('N': the page, pStartRow 0-based) and _QtdeListaPaginada ('S': the count in
-- the OUT slot): a login's queries made on the given day; status 'T' (Todos), a blank CPF and a blank origin match
-- everything.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MARGEM_USUARIO_LISTA_PAG_V12(
    IN pUsuario VARCHAR(100),
    IN pDataConsulta DATETIME,
    IN pStatus CHAR(1),
    IN pCPF VARCHAR(14),
    IN pOrigem VARCHAR(30),
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SELECT COUNT(*) INTO pQuantidade
          FROM QI_CONSULTA_MARGEM Q
         WHERE Q.QILOGIN = pUsuario
           AND Q.QIDTREQ >= DATE(pDataConsulta) AND Q.QIDTREQ < DATE(pDataConsulta) + INTERVAL 1 DAY
           AND (pStatus = 'T' OR Q.QISTATUS = pStatus)
           AND (IFNULL(pCPF, '') = '' OR Q.QICPF = pCPF)
           AND (IFNULL(pOrigem, '') = '' OR Q.QIORIGEM = pOrigem);
    ELSE
        SELECT Q.QIID, Q.QILOGIN, Q.QIDTREQ, Q.QICPF, Q.QIORIGEM, Q.QIBLCKEY, Q.QIDTRESPONSE, Q.QIRESPONSE, Q.QICODPROM,
               P.PRNOMEPROM AS QIPROMOTORA, Q.QIIDERRO, Q.QISTATUS, Q.QINRPROP
          FROM QI_CONSULTA_MARGEM Q
          LEFT JOIN PROMOTORA P ON P.PRCODPROM = Q.QICODPROM
         WHERE Q.QILOGIN = pUsuario
           AND Q.QIDTREQ >= DATE(pDataConsulta) AND Q.QIDTREQ < DATE(pDataConsulta) + INTERVAL 1 DAY
           AND (pStatus = 'T' OR Q.QISTATUS = pStatus)
           AND (IFNULL(pCPF, '') = '' OR Q.QICPF = pCPF)
           AND (IFNULL(pOrigem, '') = '' OR Q.QIORIGEM = pOrigem)
         ORDER BY Q.QIID DESC
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- QiTechConsultarMapaErros
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_CONSULTA_MAPA_ERROS_V2()
BEGIN
    SELECT EFID, EFERRO, EFDESCRICAO, EFHABILITACACHE, EFCACHE, EFMINUTOS
      FROM QI_MAPA_ERROS
     ORDER BY EFID;
END //

-- QiTechAtualizarMapaErros: the entry of that id is rewritten; id 0 adds a new entry.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_ATUALIZA_MAPA_ERROS_V3(
    IN pID INT,
    IN pErro VARCHAR(100),
    IN pDescricao VARCHAR(500),
    IN pHabilitaCache TINYINT,
    IN pCacheDias VARCHAR(50),
    IN pCacheMinutos DOUBLE)
BEGIN
    IF pID > 0 THEN
        UPDATE QI_MAPA_ERROS
           SET EFERRO = pErro, EFDESCRICAO = IFNULL(pDescricao, ''), EFHABILITACACHE = pHabilitaCache,
               EFCACHE = IFNULL(pCacheDias, ''), EFMINUTOS = pCacheMinutos
         WHERE EFID = pID;
    ELSE
        INSERT INTO QI_MAPA_ERROS (EFERRO, EFDESCRICAO, EFHABILITACACHE, EFCACHE, EFMINUTOS)
        VALUES (pErro, IFNULL(pDescricao, ''), pHabilitaCache, IFNULL(pCacheDias, ''), pCacheMinutos);
    END IF;
END //

-- QiTechListaRebates: id 0, a blank name and status 'N' (Nenhum) match everything; the name matches any part.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_LISTA_V2(
    IN pIDRebate INT,
    IN pNomeRebate VARCHAR(100),
    IN pStatus CHAR(1))
BEGIN
    SELECT QRIDREB, QRNOMEREB, QRSTATUS
      FROM QI_REBATES
     WHERE (pIDRebate = 0 OR QRIDREB = pIDRebate)
       AND QRNOMEREB LIKE CONCAT('%', IFNULL(pNomeRebate, ''), '%')
       AND (pStatus = 'N' OR QRSTATUS = pStatus)
     ORDER BY QRIDREB;
END //

-- QiTechConsultarRebate: the rebate with its current details, one row per detail (one row with null details when
-- it has none).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_CONSULTAR_V4(IN pIDRebate INT)
BEGIN
    SELECT r.QRIDREB, r.QRNOMEREB, r.QRSTATUS, d.QDNRSEQ, d.QDFEETYPE, d.QDAMOUNTTYPE, d.QDAMOUNT, d.QDACCOUNT,
           d.QDVLRPROPMIN, d.QDVLRPROPMAX, d.QDDESTNOME, d.QDDESTCNPJ, d.QDDESTBANCO, d.QDDESTAGENCIA, d.QDDESTCONTA,
           d.QDDESTDVCONTA
      FROM QI_REBATES r
      LEFT JOIN QI_REBATES_DETALHES d ON d.QDIDREB = r.QRIDREB AND d.QDDTEXC IS NULL
     WHERE r.QRIDREB = pIDRebate
     ORDER BY d.QDNRSEQ;
END //

-- AtualizarRebate: a new rebate (active); its id in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_INCLUIR(
    IN pNomeRebate VARCHAR(100),
    OUT pIDRebate INT)
BEGIN
    INSERT INTO QI_REBATES (QRNOMEREB, QRSTATUS) VALUES (pNomeRebate, 'A');
    SET pIDRebate = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_ATUALIZAR_NOME(
    IN pIDRebate INT,
    IN pNomeRebate VARCHAR(100))
BEGIN
    UPDATE QI_REBATES SET QRNOMEREB = pNomeRebate WHERE QRIDREB = pIDRebate;
END //

-- AtualizarStatusRebate
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_ATUALIZAR_STATUS(
    IN pIDRebate INT,
    IN pStatus CHAR(1))
BEGIN
    UPDATE QI_REBATES SET QRSTATUS = pStatus WHERE QRIDREB = pIDRebate;
END //

-- AtualizarRebate: the current details are stamped as deleted.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_DETALHES_EXCLUIR_V2(
    IN pIDRebate INT,
    IN pUsuario VARCHAR(100),
    IN pData DATETIME)
BEGIN
    UPDATE QI_REBATES_DETALHES
       SET QDUSUEXC = pUsuario, QDDTEXC = pData
     WHERE QDIDREB = pIDRebate AND QDDTEXC IS NULL;
END //

-- AtualizarRebate: one detail, numbered after the rebate's last one (fee type before amount type, the DAL's order).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_DETALHES_INCLUIR_V2(
    IN pIDRebate INT,
    IN pFeeType CHAR(1),
    IN pAmountType CHAR(1),
    IN pAmount DOUBLE,
    IN pDestinatario CHAR(1),
    IN pValorMinimoProposta DECIMAL(15,2),
    IN pValorMaximoProposta DECIMAL(15,2),
    IN pDestinatarioNome VARCHAR(200),
    IN pDestinatarioCNPJ VARCHAR(20),
    IN pDestinatarioBanco VARCHAR(10),
    IN pDestinatarioAgencia VARCHAR(10),
    IN pDestinatarioConta VARCHAR(20),
    IN pDestinatarioContaDV VARCHAR(5))
BEGIN
    INSERT INTO QI_REBATES_DETALHES (QDIDREB, QDNRSEQ, QDFEETYPE, QDAMOUNTTYPE, QDAMOUNT, QDACCOUNT, QDVLRPROPMIN,
                                     QDVLRPROPMAX, QDDESTNOME, QDDESTCNPJ, QDDESTBANCO, QDDESTAGENCIA, QDDESTCONTA,
                                     QDDESTDVCONTA)
    SELECT pIDRebate, IFNULL(MAX(QDNRSEQ), 0) + 1, pFeeType, pAmountType, pAmount, pDestinatario, pValorMinimoProposta,
           pValorMaximoProposta, pDestinatarioNome, pDestinatarioCNPJ, pDestinatarioBanco, pDestinatarioAgencia,
           pDestinatarioConta, pDestinatarioContaDV
      FROM QI_REBATES_DETALHES
     WHERE QDIDREB = pIDRebate;
END //

-- ExisteRebateVinculadoATabFin: a row per financing table (TabFin) that uses the rebate.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_EXISTETABFINVINCULADA(IN pIDRebate INT)
BEGIN
    SELECT TFIDTAB FROM TABFIN WHERE TFIDREB = pIDRebate;
END //

-- ExisteRebateVinculadoARegraDistribuicaoCessao: a row per current distribution detail that uses the rebate.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_QI_REBATES_EXISTEREGRADISTRIBCESSAOVINCULADA(IN pIDRebate INT)
BEGIN
    SELECT DDIDDISTCESS, DDNRSEQ FROM DISTRIBUICAO_CESSAO_DETALHES WHERE DDIDREB = pIDRebate AND DDDTEXC IS NULL;
END //

-- IncluirAnaliseDeCredito
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_ANLCREQI_INCLUIR_V1(
    IN pTipoPessoa CHAR(1),
    IN pCpfCnpj VARCHAR(20),
    IN pDataConsulta DATETIME,
    IN pIdConsulta VARCHAR(100),
    IN pDecisao VARCHAR(50),
    IN pMotivo VARCHAR(500),
    IN pDataValidadeConsulta DATETIME,
    IN pDataMovimentacao DATETIME)
BEGIN
    INSERT INTO ANALISE_CREDITO_QITECH (ACTPFJ, ACNRCPFCNPJ, ACDTCONSULTA, ACIDCONSULTA, ACDECISAO, ACMOTIVO, ACDTVALIDCNS,
                                        ACDTMOV)
    VALUES (IFNULL(pTipoPessoa, ''), pCpfCnpj, pDataConsulta, pIdConsulta, pDecisao, pMotivo, pDataValidadeConsulta,
            pDataMovimentacao);
END //

-- IncluirAnaliseDeCredito: the document's analyses still counting after the date end on it.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_ANLCREQI_FINALIZAR_V1(
    IN pCpfCnpj VARCHAR(20),
    IN pDataReferencia DATETIME)
BEGIN
    UPDATE ANALISE_CREDITO_QITECH
       SET ACDTVALIDCNS = pDataReferencia
     WHERE ACNRCPFCNPJ = pCpfCnpj
       AND ACDTVALIDCNS > pDataReferencia;
END //

-- ConsultarAnaliseDeCredito: the latest analysis of the document that still counts at the date.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_ANLCREQI_CONSULTAR_V1(
    IN pCpfCnpj VARCHAR(20),
    IN pDataReferencia DATETIME)
BEGIN
    SELECT ACTPFJ, ACNRCPFCNPJ, ACDTCONSULTA, ACIDCONSULTA, ACDECISAO, ACMOTIVO, ACDTVALIDCNS, ACDTMOV
      FROM ANALISE_CREDITO_QITECH
     WHERE ACNRCPFCNPJ = pCpfCnpj
       AND ACDTVALIDCNS > pDataReferencia
     ORDER BY ACDTCONSULTA DESC, ACID DESC
     LIMIT 1;
END //

-- ConsultarAnaliseDeCreditoLista: every analysis of the document, newest first.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_ANLCREQI_CONSULTAR_LISTA_V1(IN pCpfCnpj VARCHAR(20))
BEGIN
    SELECT ACTPFJ, ACNRCPFCNPJ, ACDTCONSULTA, ACIDCONSULTA, ACDECISAO, ACMOTIVO, ACDTVALIDCNS, ACDTMOV
      FROM ANALISE_CREDITO_QITECH
     WHERE ACNRCPFCNPJ = pCpfCnpj
     ORDER BY ACDTCONSULTA DESC, ACID DESC;
END //

DELIMITER ;
