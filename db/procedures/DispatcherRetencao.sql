-- IXTEREN.Consig.DAL.DispatcherRetencao (database bpoconsig): retention proposals, their operation, pipeline steps,
-- notes, documents and locks; tables PROPOSTA_RETENCAO* in db/schema.sql (customer: CLIENTE_RETENCAO,
-- DispatcherClienteRetencao.sql). Parameters in the order of the DAL's arrays. A login works for the promoters that
-- are its origins of type 'P' in product Consignado (1) of bpoaceconsig.ORIGEM_USUARIO. CPFs compare by digits only.

-- Retention proposals in the pipeline, one row each: proposal, operation, first customer, current step (highest
-- ERNRSEQ) with its activity in the original proposal's pipeline, and the names of promoter, store and employer.
CREATE OR REPLACE VIEW VW_PROPOSTA_RETENCAO_ESTEIRA AS
SELECT r.*, o.*,
       c.CRCPF, c.CRNOMECLI, c.CRNRMATR,
       e.ERNRSEQ, e.ERSITPROP, e.ERDTSIT, e.ERNRATIV, e.ERCODMOTI, e.ERUSUCAD,
       et.ETDESCRICAO, pm.PRNOMEPROM, lo.LONOMELOJA, em.EMNOMEEMP
  FROM PROPOSTA_RETENCAO r
  JOIN PROPOSTA_RETENCAO_OPERACAO o ON o.RONRPROPRT = r.RTNRPROPRT
  JOIN PROPOSTA_RETENCAO_ESTEIRA e ON e.ERNRPROPRT = r.RTNRPROPRT
       AND e.ERNRSEQ = (SELECT MAX(x.ERNRSEQ) FROM PROPOSTA_RETENCAO_ESTEIRA x WHERE x.ERNRPROPRT = r.RTNRPROPRT)
  LEFT JOIN CLIENTE_RETENCAO c ON c.CRNRPROPRT = r.RTNRPROPRT
       AND c.CRNRSEQ = (SELECT MIN(y.CRNRSEQ) FROM CLIENTE_RETENCAO y WHERE y.CRNRPROPRT = r.RTNRPROPRT)
  LEFT JOIN PROPOSTA po ON po.PRNRPROP = r.RTNRPROPORIG
  LEFT JOIN ESTEIRA et ON et.ETCODEST = po.PRCODEST AND et.ETNRATIV = e.ERNRATIV
  LEFT JOIN PROMOTORA pm ON pm.PRCODPROM = r.RTCODPROM
  LEFT JOIN LOJA lo ON lo.LOCODLOJA = r.RTCODLOJA
  LEFT JOIN EMPREGADOR em ON em.EMCODEMPR = o.ROCODEMPR;

DELIMITER //

-- IncluirPropostaRetencao: the new proposal number goes back in the last (OUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_INCLUIR_V1(
    IN pIdentificadorBPO VARCHAR(100), IN pNUCTC VARCHAR(50), IN pNumeroContrato VARCHAR(50), IN pCNPJIF VARCHAR(20),
    IN pCodigoIF VARCHAR(10), IN pNomeIF VARCHAR(200), IN pCodigoPromotora INT, IN pCodigoLoja INT,
    IN pCodigoPromotoraExterno VARCHAR(50), IN pCNPJPromotora VARCHAR(20), IN pTaxaNominal DOUBLE, IN pTaxaEfetiva DOUBLE,
    IN pTaxaCET DOUBLE, IN pQtdParcelas INT, IN pValorParcela DECIMAL(15,2), IN pValorOperacao DECIMAL(15,2),
    IN pDataSolicitacao DATETIME, IN pDataLimite DATETIME, IN pNumeroPropostaOriginal INT, IN pCodigoUsuario INT,
    IN pDataCadastro DATETIME, OUT pNumeroProposta INT)
BEGIN
    INSERT INTO PROPOSTA_RETENCAO (RTIDBPO, RTNUCTC, RTNROPER, RTCNPJIF, RTCODIF, RTNOMEIF, RTCODPROM, RTCODLOJA,
                                   RTCODPROMEXT, RTCNPJPROM, RTTXNOM, RTTXEFE, RTTXCET, RTQTDPARC, RTVLRPARC, RTVLROPER,
                                   RTDTSOLIC, RTDTLIMITE, RTNRPROPORIG, RTUSUCAD, RTDTCAD)
    VALUES (pIdentificadorBPO, pNUCTC, pNumeroContrato, pCNPJIF, pCodigoIF, pNomeIF, pCodigoPromotora, pCodigoLoja,
            pCodigoPromotoraExterno, pCNPJPromotora, pTaxaNominal, pTaxaEfetiva, pTaxaCET, pQtdParcelas, pValorParcela,
            pValorOperacao, pDataSolicitacao, pDataLimite, pNumeroPropostaOriginal, pCodigoUsuario, pDataCadastro);
    SET pNumeroProposta = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_OPERACAO_INCLUIR_V1(
    IN pNumeroProposta INT, IN pNumeroContrato VARCHAR(50), IN pSaldo DECIMAL(15,2), IN pDataSaldo DATETIME,
    IN pDataBase DATETIME, IN pData1VctoAberto DATETIME, IN pDataUltimoVencimento DATETIME, IN pValorParcela DECIMAL(15,2),
    IN pValorIOF DECIMAL(15,2), IN pTaxaEfetivaAM DOUBLE, IN pTaxaEfetivaAA DOUBLE, IN pTaxaCETAM DOUBLE,
    IN pTaxaCETAA DOUBLE, IN pQtdParcelas INT, IN pQtdParcelasAberto INT, IN pQtdParcelasVencidas INT,
    IN pQtdParcelasAVencer INT, IN pCodigoPromotora INT, IN pCodigoPromotoraExterno VARCHAR(50), IN pCodigoEmpregador INT,
    IN pCodigoEmpregadorExterno VARCHAR(50), IN pCodigoOrgao INT, IN pCodigoOrgaoExterno VARCHAR(50), IN pObservacao TEXT)
BEGIN
    INSERT INTO PROPOSTA_RETENCAO_OPERACAO (RONRPROPRT, RONROPER, ROSLDOPER, RODTSALDO, RODTBASE, RODT1VCTOAB,
                                            RODTULTVCTO, ROVLRPARC, ROVLRIOF, ROTXEFEAM, ROTXEFEAA, ROTXCETAM, ROTXCETAA,
                                            ROQTDPARC, ROQTDPARCAB, ROQTDPARCVCD, ROQTDPARCAVN, ROCODPROM, ROCODPROMEXT,
                                            ROCODEMPR, ROCODEMPREXT, ROCODORGAO, ROCODORGAOEXT, ROOBS)
    VALUES (pNumeroProposta, pNumeroContrato, pSaldo, pDataSaldo, pDataBase, pData1VctoAberto, pDataUltimoVencimento,
            pValorParcela, pValorIOF, pTaxaEfetivaAM, pTaxaEfetivaAA, pTaxaCETAM, pTaxaCETAA, pQtdParcelas,
            pQtdParcelasAberto, pQtdParcelasVencidas, pQtdParcelasAVencer, pCodigoPromotora, pCodigoPromotoraExterno,
            pCodigoEmpregador, pCodigoEmpregadorExterno, pCodigoOrgao, pCodigoOrgaoExterno, pObservacao);
END //

-- ConsultarPropostaRetencao: proposal and operation in one row.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_V1(IN pNumeroProposta INT)
BEGIN
    SELECT r.*, o.*
      FROM PROPOSTA_RETENCAO r
      JOIN PROPOSTA_RETENCAO_OPERACAO o ON o.RONRPROPRT = r.RTNRPROPRT
     WHERE r.RTNRPROPRT = pNumeroProposta;
END //

-- ConsultarPropostaRetencaoCliente: the proposals with a customer of that CPF and enrolment (blank = any enrolment).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_CLIENTE_V1(IN pCPF VARCHAR(20), IN pMatricula VARCHAR(30))
BEGIN
    SELECT r.*, o.*
      FROM PROPOSTA_RETENCAO r
      JOIN PROPOSTA_RETENCAO_OPERACAO o ON o.RONRPROPRT = r.RTNRPROPRT
     WHERE r.RTNRPROPRT IN (SELECT c.CRNRPROPRT FROM CLIENTE_RETENCAO c
                             WHERE REGEXP_REPLACE(c.CRCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', '')
                               AND (COALESCE(pMatricula, '') = '' OR c.CRNRMATR = pMatricula))
     ORDER BY r.RTNRPROPRT;
END //

-- ConsultarLojaRetencaoOperacao: the store of the promoter's proposal with that contract number (0 = none).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_LOJA_OPERACAO_V1(
    IN pCodigoPromotora INT, IN pNumeroContrato VARCHAR(50), OUT pCodigoLoja INT)
BEGIN
    SET pCodigoLoja = COALESCE((SELECT PRCODLOJA FROM PROPOSTA
                                 WHERE PRCODPROM = pCodigoPromotora AND PRNROPER = pNumeroContrato
                                 ORDER BY PRNRPROP DESC LIMIT 1), 0);
END //

-- ConsultarEsteiraRetencaoProposta ('N': the page from row pStartRow, 0-based, up to pMaxRows rows) and
-- ConsultarEsteiraRetencaoQtdProposta ('S': the count in the last slot). Registration date within the range; 0 and ''
-- filter nothing; the name matches any part; the situation is a list of codes ('PEN,ATD').
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROP_CONSULTAR_ESTEIRA_RETENCAO_PROPOSTAS_V1(
    IN pLogin VARCHAR(100), IN pDataInicio DATETIME, IN pDataFim DATETIME, IN pNumeroProposta INT, IN pCPF VARCHAR(20),
    IN pNomeCliente VARCHAR(200), IN pCodigoPromotora INT, IN pCodigoLoja INT, IN pCodigoEmpregador INT,
    IN pSituacao VARCHAR(200), IN pNumeroPropostaOriginal INT, IN pContar CHAR(1), IN pStartRow INT, IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pContar = 'S' THEN
        SELECT COUNT(*) INTO pQuantidade
          FROM VW_PROPOSTA_RETENCAO_ESTEIRA v
         WHERE v.RTCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND DATE(v.RTDTCAD) BETWEEN DATE(pDataInicio) AND DATE(pDataFim)
           AND (pNumeroProposta = 0 OR v.RTNRPROPRT = pNumeroProposta)
           AND (COALESCE(pCPF, '') = '' OR REGEXP_REPLACE(v.CRCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', ''))
           AND (COALESCE(pNomeCliente, '') = '' OR v.CRNOMECLI LIKE CONCAT('%', pNomeCliente, '%'))
           AND (pCodigoPromotora = 0 OR v.RTCODPROM = pCodigoPromotora)
           AND (pCodigoLoja = 0 OR v.RTCODLOJA = pCodigoLoja)
           AND (pCodigoEmpregador = 0 OR v.ROCODEMPR = pCodigoEmpregador)
           AND (COALESCE(pSituacao, '') = '' OR FIND_IN_SET(v.ERSITPROP, pSituacao) > 0)
           AND (pNumeroPropostaOriginal = 0 OR v.RTNRPROPORIG = pNumeroPropostaOriginal);
    ELSE
        SELECT v.*
          FROM VW_PROPOSTA_RETENCAO_ESTEIRA v
         WHERE v.RTCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND DATE(v.RTDTCAD) BETWEEN DATE(pDataInicio) AND DATE(pDataFim)
           AND (pNumeroProposta = 0 OR v.RTNRPROPRT = pNumeroProposta)
           AND (COALESCE(pCPF, '') = '' OR REGEXP_REPLACE(v.CRCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', ''))
           AND (COALESCE(pNomeCliente, '') = '' OR v.CRNOMECLI LIKE CONCAT('%', pNomeCliente, '%'))
           AND (pCodigoPromotora = 0 OR v.RTCODPROM = pCodigoPromotora)
           AND (pCodigoLoja = 0 OR v.RTCODLOJA = pCodigoLoja)
           AND (pCodigoEmpregador = 0 OR v.ROCODEMPR = pCodigoEmpregador)
           AND (COALESCE(pSituacao, '') = '' OR FIND_IN_SET(v.ERSITPROP, pSituacao) > 0)
           AND (pNumeroPropostaOriginal = 0 OR v.RTNRPROPORIG = pNumeroPropostaOriginal)
         ORDER BY v.RTNRPROPRT DESC
         LIMIT pMaxRows OFFSET pStartRow;
    END IF;
END //

-- IncluirEsteiraPropostaRetencao: the next step of the proposal.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_INCLUIR_V1(
    IN pNumeroProposta INT, IN pNumeroPropostaOriginal INT, IN pSituacao VARCHAR(3), IN pCodigoMotivo INT,
    IN pCodigoUsuario INT, IN pNumeroAtividade INT, IN pDataSolicitacao DATETIME, IN pDataLimite DATETIME,
    IN pDataHora DATETIME)
BEGIN
    INSERT INTO PROPOSTA_RETENCAO_ESTEIRA (ERNRPROPRT, ERNRSEQ, ERNRPROPORIG, ERSITPROP, ERCODMOTI, ERUSUCAD, ERNRATIV,
                                           ERDTSOLIC, ERDTLIMITE, ERDTSIT)
    SELECT pNumeroProposta, COALESCE(MAX(ERNRSEQ), 0) + 1, pNumeroPropostaOriginal, pSituacao, pCodigoMotivo,
           pCodigoUsuario, pNumeroAtividade, pDataSolicitacao, pDataLimite, pDataHora
      FROM PROPOSTA_RETENCAO_ESTEIRA
     WHERE ERNRPROPRT = pNumeroProposta;
END //

-- ConsultarSituacaoProposta: the proposal's steps, the current (latest) first.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_V1(IN pNumeroProposta INT)
BEGIN
    SELECT ERNRPROPRT, ERNRSEQ, ERNRPROPORIG, ERSITPROP, ERCODMOTI, ERUSUCAD, ERNRATIV, ERDTSOLIC, ERDTLIMITE, ERDTSIT
      FROM PROPOSTA_RETENCAO_ESTEIRA
     WHERE ERNRPROPRT = pNumeroProposta
     ORDER BY ERNRSEQ DESC;
END //

-- ConsultarSituacaoPropostaNumeroPropostaOriginal: the current step of the latest retention proposal of the original
-- proposal whose deadline (RTDTLIMITE) is not before pDataLimite.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_ORIGINAL_V1(
    IN pNumeroPropostaOriginal INT, IN pDataLimite DATETIME)
BEGIN
    SELECT e.ERNRPROPRT, e.ERNRSEQ, e.ERNRPROPORIG, e.ERSITPROP, e.ERCODMOTI, e.ERUSUCAD, e.ERNRATIV, e.ERDTSOLIC,
           e.ERDTLIMITE, e.ERDTSIT
      FROM PROPOSTA_RETENCAO r
      JOIN PROPOSTA_RETENCAO_ESTEIRA e ON e.ERNRPROPRT = r.RTNRPROPRT
     WHERE r.RTNRPROPORIG = pNumeroPropostaOriginal
       AND r.RTDTLIMITE >= pDataLimite
     ORDER BY r.RTNRPROPRT DESC, e.ERNRSEQ DESC
     LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_OBSERVACAO_INCLUIR_V1(
    IN pNumeroProposta INT, IN pObservacao TEXT, IN pCodigoUsuario INT, IN pInterna INT, IN pDataHora DATETIME)
BEGIN
    INSERT INTO PROPOSTA_RETENCAO_OBSERVACAO (RBNRPROPRT, RBNRSEQ, RBOBS, RBUSUCAD, RBVISUOBS, RBDTCAD)
    SELECT pNumeroProposta, COALESCE(MAX(RBNRSEQ), 0) + 1, pObservacao, pCodigoUsuario, pInterna, pDataHora
      FROM PROPOSTA_RETENCAO_OBSERVACAO
     WHERE RBNRPROPRT = pNumeroProposta;
END //

-- ConsultarObservacaoProposta: the notes with the login of who wrote them (pCodigoUsuario is the reader).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_OBSERVACAO_CONSULTAR_V1(IN pNumeroProposta INT, IN pCodigoUsuario INT)
BEGIN
    SELECT o.RBNRPROPRT, o.RBNRSEQ, o.RBOBS, o.RBDTCAD, o.RBUSUCAD, o.RBVISUOBS, u.USLOGIN
      FROM PROPOSTA_RETENCAO_OBSERVACAO o
      LEFT JOIN USUARIO u ON u.USCODUSU = o.RBUSUCAD
     WHERE o.RBNRPROPRT = pNumeroProposta
     ORDER BY o.RBNRSEQ;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_INCLUIR_V1(
    IN pNumeroProposta INT, IN pNomeArquivo VARCHAR(300), IN pTipoDocumento INT, IN pExtensao VARCHAR(10),
    IN pTamanho INT, IN pCodigoUsuario INT, IN pDataHora DATETIME)
BEGIN
    INSERT INTO PROPOSTA_RETENCAO_DOCUMENTOS (RDNRPROPRT, RDNOMEARQ, RDTIPODOC, RDEXTENSAO, RDTAMANHO, RDUSUCAD, RDDTCAD)
    VALUES (pNumeroProposta, pNomeArquivo, pTipoDocumento, pExtensao, pTamanho, pCodigoUsuario, pDataHora);
END //

-- ExcluirDocumento: marks the file removed, keeping who and when.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_EXCLUIR_V1(
    IN pIdArquivo INT, IN pCodigoUsuario INT, IN pDataHora DATETIME)
BEGIN
    UPDATE PROPOSTA_RETENCAO_DOCUMENTOS
       SET RDEXCLUIDO = 'S', RDUSUALT = pCodigoUsuario, RDDTALT = pDataHora
     WHERE RDIDARQ = pIdArquivo;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_CONSULTAR_V1(IN pNumeroProposta INT)
BEGIN
    SELECT RDIDARQ, RDNRPROPRT, RDNOMEARQ, RDTIPODOC, RDEXTENSAO, RDTAMANHO, RDUSUCAD, RDDTCAD
      FROM PROPOSTA_RETENCAO_DOCUMENTOS
     WHERE RDNRPROPRT = pNumeroProposta AND RDEXCLUIDO = 'N'
     ORDER BY RDIDARQ;
END //

-- ConsultarBloqueioPropostaCPF: the locks of that type on the CPF, with the activity in the pipeline of the retention
-- proposal's original proposal.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_BLOQUEIO_CONSULTAR_CPF_V1(IN pCPF VARCHAR(20), IN pTipoBloqueio VARCHAR(1))
BEGIN
    SELECT b.PBNRPROP, b.PBTPPROP, b.PBCPF, b.PBLOGIN, b.PBDTBLOQ, b.PBNRATIV, et.ETDESCRICAO
      FROM PROPOSTA_BLOQUEIO b
      LEFT JOIN PROPOSTA_RETENCAO r ON r.RTNRPROPRT = b.PBNRPROP
      LEFT JOIN PROPOSTA po ON po.PRNRPROP = r.RTNRPROPORIG
      LEFT JOIN ESTEIRA et ON et.ETCODEST = po.PRCODEST AND et.ETNRATIV = b.PBNRATIV
     WHERE REGEXP_REPLACE(b.PBCPF, '[^0-9]', '') = REGEXP_REPLACE(pCPF, '[^0-9]', '')
       AND b.PBTPPROP = pTipoBloqueio
     ORDER BY b.PBDTBLOQ;
END //

DELIMITER ;
