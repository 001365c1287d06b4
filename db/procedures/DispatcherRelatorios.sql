-- IXTEREN.Consig.DAL.DispatcherRelatorios (database bpoconsig): report datasets. Parameters in the order of the DAL's
-- arrays. A login sees the proposals (and queries) of the promoters that are its origins of type 'P' in product
-- Consignado (1) of bpoaceconsig.ORIGEM_USUARIO. Date ranges are whole days, both ends included. Filters: code 0 and ''
-- select everything; situations and activities are comma-separated lists ('APR,PEN', '1,2'). Origins: type 'P'
-- promoter, 'E' employer, 'L' store, 'M' head office; origin status TiposConsig.TipoSituacao number (0 active 'S',
-- 1 inactive 'N', 2 pending 'P', 3 any). Date type (pTpData): 2 = date of the current situation, any other value =
-- registration date. The customer theme (Sigla) is received but no report here varies by customer.
DELIMITER //

-- ObterDemonstrativoProposta: the proposal with everything VW_PROPOSTA shows.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RDL_DEMONSTRATIVOPROPOSTA_V10(IN pNumeroProposta INT, IN pLogin VARCHAR(100))
BEGIN
    SELECT v.*
      FROM VW_PROPOSTA v
     WHERE v.PRNRPROP = pNumeroProposta
       AND v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin);
END //

-- ObterPropostasCadastradas: proposals registered in the period.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RDL_PROPOSTASCADASTRADAS_V4(IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME)
BEGIN
    SELECT v.*
      FROM VW_PROPOSTA v
     WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND DATE(v.PRDTCAD) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
     ORDER BY v.PRNRPROP;
END //

-- ObterOrigensCadastradas: the login's origins of that type (code 0 = all), with their names.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_ORIGENSCADASTRADAS(IN pLogin VARCHAR(100), IN pTipoOrigem CHAR(1), IN pCodigoOrigem INT)
BEGIN
    SELECT o.OUTPORIG, CAST(o.OUCODORIG AS UNSIGNED) AS CODORIGEM, o.OUSITUACAO,
           CASE o.OUTPORIG WHEN 'P' THEN pm.PRNOMEPROM WHEN 'E' THEN em.EMNOMEEMP
                           WHEN 'L' THEN lo.LONOMELOJA WHEN 'M' THEN ma.MANOMEMAT END AS NOMEORIGEM
      FROM bpoaceconsig.ORIGEM_USUARIO o
      LEFT JOIN PROMOTORA pm ON o.OUTPORIG = 'P' AND pm.PRCODPROM = CAST(o.OUCODORIG AS UNSIGNED)
      LEFT JOIN EMPREGADOR em ON o.OUTPORIG = 'E' AND em.EMCODEMPR = CAST(o.OUCODORIG AS UNSIGNED)
      LEFT JOIN LOJA lo ON o.OUTPORIG = 'L' AND lo.LOCODLOJA = CAST(o.OUCODORIG AS UNSIGNED)
      LEFT JOIN MATRIZ ma ON o.OUTPORIG = 'M' AND ma.MACODMAT = CAST(o.OUCODORIG AS UNSIGNED)
     WHERE o.OUPRODUTO = 1 AND o.OULOGIN = pLogin AND o.OUTPORIG = pTipoOrigem
       AND (pCodigoOrigem = 0 OR CAST(o.OUCODORIG AS UNSIGNED) = pCodigoOrigem)
     ORDER BY o.OUID;
END //

-- ObterRelatorioDeProducao: per origin of the type, the number of proposals and their amounts in the period, of the
-- product type ('0' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_PRODUCAO_V10(
    IN pLogin VARCHAR(100), IN pTipoOrigem CHAR(1), IN pCodigoOrigem INT, IN pStatusOrigem INT, IN pDataIni DATETIME,
    IN pDataFim DATETIME, IN pTpData INT, IN pTipoProduto VARCHAR(10), IN pTema VARCHAR(50))
BEGIN
    SELECT x.CODORIGEM, x.NOMEORIGEM, COUNT(*) AS QTDPROPOSTAS, SUM(x.PRVLRSOL) AS VLRSOLICITADO,
           SUM(x.PRVLRFIN) AS VLRFINANCIADO, SUM(x.PRVLRLIQ) AS VLRLIQUIDO, SUM(x.PRVLRPARC) AS VLRPARCELAS
      FROM (SELECT v.*,
                   CASE pTipoOrigem WHEN 'P' THEN v.PRCODPROM WHEN 'E' THEN v.PRCODEMPR
                                    WHEN 'L' THEN v.PRCODLOJA WHEN 'M' THEN v.PRCODMAT END AS CODORIGEM,
                   CASE pTipoOrigem WHEN 'P' THEN v.PRNOMEPROM WHEN 'E' THEN v.EMNOMEEMP
                                    WHEN 'L' THEN v.LONOMELOJA WHEN 'M' THEN v.MANOMEMAT END AS NOMEORIGEM,
                   CASE pTipoOrigem WHEN 'P' THEN pm.PRATIVO WHEN 'E' THEN em.EMATIVO
                                    WHEN 'L' THEN lo.LOATIVO WHEN 'M' THEN ma.MAATIVO END AS ATIVOORIGEM
              FROM VW_PROPOSTA v
              LEFT JOIN PROMOTORA pm ON pm.PRCODPROM = v.PRCODPROM
              LEFT JOIN EMPREGADOR em ON em.EMCODEMPR = v.PRCODEMPR
              LEFT JOIN LOJA lo ON lo.LOCODLOJA = v.PRCODLOJA
              LEFT JOIN MATRIZ ma ON ma.MACODMAT = v.PRCODMAT
             WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                    WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
               AND DATE(IF(pTpData = 2, v.PEDTSIT, v.PRDTCAD)) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
               AND (COALESCE(pTipoProduto, '0') = '0' OR v.PRTPPROD = pTipoProduto)) x
     WHERE (pCodigoOrigem = 0 OR x.CODORIGEM = pCodigoOrigem)
       AND (pStatusOrigem = 3 OR x.ATIVOORIGEM = ELT(pStatusOrigem + 1, 'S', 'N', 'P'))
     GROUP BY x.CODORIGEM, x.NOMEORIGEM
     ORDER BY x.NOMEORIGEM, x.CODORIGEM;
END //

-- ObterRelatorioDeProducaoAnalitico: the proposals behind the production report, of the situations and activities.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_PRODUCAOANALITICO_V44(
    IN pLogin VARCHAR(100), IN pTipoOrigem CHAR(1), IN pCodigoOrigem INT, IN pStatusOrigem INT, IN pDataIni DATETIME,
    IN pDataFim DATETIME, IN pTpData INT, IN pTema VARCHAR(50), IN pSituacao VARCHAR(200), IN pAtividade VARCHAR(200))
BEGIN
    SELECT x.*
      FROM (SELECT v.*,
                   CASE pTipoOrigem WHEN 'P' THEN v.PRCODPROM WHEN 'E' THEN v.PRCODEMPR
                                    WHEN 'L' THEN v.PRCODLOJA WHEN 'M' THEN v.PRCODMAT END AS CODORIGEM,
                   CASE pTipoOrigem WHEN 'P' THEN pm.PRATIVO WHEN 'E' THEN em.EMATIVO
                                    WHEN 'L' THEN lo.LOATIVO WHEN 'M' THEN ma.MAATIVO END AS ATIVOORIGEM
              FROM VW_PROPOSTA v
              LEFT JOIN PROMOTORA pm ON pm.PRCODPROM = v.PRCODPROM
              LEFT JOIN EMPREGADOR em ON em.EMCODEMPR = v.PRCODEMPR
              LEFT JOIN LOJA lo ON lo.LOCODLOJA = v.PRCODLOJA
              LEFT JOIN MATRIZ ma ON ma.MACODMAT = v.PRCODMAT
             WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                    WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
               AND DATE(IF(pTpData = 2, v.PEDTSIT, v.PRDTCAD)) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
               AND (COALESCE(pSituacao, '') = '' OR FIND_IN_SET(v.PESITPROP, pSituacao) > 0)
               AND (COALESCE(pAtividade, '') = '' OR FIND_IN_SET(v.PENRATIV, pAtividade) > 0)) x
     WHERE (pCodigoOrigem = 0 OR x.CODORIGEM = pCodigoOrigem)
       AND (pStatusOrigem = 3 OR x.ATIVOORIGEM = ELT(pStatusOrigem + 1, 'S', 'N', 'P'))
     ORDER BY x.PRNRPROP;
END //

-- ObterRelatorioDeRetencaoAnalitico: retention proposals registered in the period with their current situation.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_RETENCAOANALITICO_V2(
    IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME, IN pCodigoPromotora INT, IN pCodigoEmpregador INT,
    IN pSituacao VARCHAR(200))
BEGIN
    SELECT v.*
      FROM VW_PROPOSTA_RETENCAO_ESTEIRA v
     WHERE v.RTCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND DATE(v.RTDTCAD) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
       AND (pCodigoPromotora = 0 OR v.RTCODPROM = pCodigoPromotora)
       AND (pCodigoEmpregador = 0 OR v.ROCODEMPR = pCodigoEmpregador)
       AND (COALESCE(pSituacao, '') = '' OR FIND_IN_SET(v.ERSITPROP, pSituacao) > 0)
     ORDER BY v.RTNRPROPRT;
END //

-- ObterRelatorioDeComissoes: 'RD' one row per proposal with its commission; otherwise ('RL') per promoter, the number of
-- proposals, amount financed and commission. Typist = the registering user (PRUSUCAD).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_COMISSOES_V19(
    IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME, IN pTpData INT, IN pCodigoMatriz INT,
    IN pCodigoPromotora INT, IN pCodigoUsuarioDigitador INT, IN pTema VARCHAR(50), IN pTipoRelatorio VARCHAR(2),
    IN pTipoProposta INT, IN pCodigoEmpregador INT)
BEGIN
    IF pTipoRelatorio = 'RD' THEN
        SELECT v.PRNRPROP, v.PRDTCAD, v.PRTPPROP, v.PRCODMAT, v.MANOMEMAT, v.PRCODPROM, v.PRNOMEPROM, v.PRCODEMPR,
               v.EMNOMEEMP, v.CLCPF, v.CLNOMECLI, v.PRUSUCAD, v.USLOGIN, v.PESITPROP, v.PRVLRFIN, v.PRVLRLIQ, v.PRVLRCMSS
          FROM VW_PROPOSTA v
         WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND DATE(IF(pTpData = 2, v.PEDTSIT, v.PRDTCAD)) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
           AND (pCodigoMatriz = 0 OR v.PRCODMAT = pCodigoMatriz)
           AND (pCodigoPromotora = 0 OR v.PRCODPROM = pCodigoPromotora)
           AND (pCodigoUsuarioDigitador = 0 OR v.PRUSUCAD = pCodigoUsuarioDigitador)
           AND (pTipoProposta = 0 OR v.PRTPPROP = pTipoProposta)
           AND (pCodigoEmpregador = 0 OR v.PRCODEMPR = pCodigoEmpregador)
         ORDER BY v.PRNRPROP;
    ELSE
        SELECT v.PRCODPROM, v.PRNOMEPROM, COUNT(*) AS QTDPROPOSTAS, SUM(v.PRVLRFIN) AS VLRFINANCIADO,
               SUM(v.PRVLRCMSS) AS VLRCOMISSAO
          FROM VW_PROPOSTA v
         WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND DATE(IF(pTpData = 2, v.PEDTSIT, v.PRDTCAD)) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
           AND (pCodigoMatriz = 0 OR v.PRCODMAT = pCodigoMatriz)
           AND (pCodigoPromotora = 0 OR v.PRCODPROM = pCodigoPromotora)
           AND (pCodigoUsuarioDigitador = 0 OR v.PRUSUCAD = pCodigoUsuarioDigitador)
           AND (pTipoProposta = 0 OR v.PRTPPROP = pTipoProposta)
           AND (pCodigoEmpregador = 0 OR v.PRCODEMPR = pCodigoEmpregador)
         GROUP BY v.PRCODPROM, v.PRNOMEPROM
         ORDER BY v.PRNOMEPROM, v.PRCODPROM;
    END IF;
END //

-- ObterRelatorioDeLiberacoes: proposals disbursed (PRDTDESEMBOLSO) in the period, of the employer, pipeline,
-- activities and situations.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_LIBERACOES_V9(
    IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME, IN pCodigoEmpregador INT, IN pCodigoEsteira INT,
    IN pAtividade VARCHAR(200), IN pSituacao VARCHAR(200), IN pTema VARCHAR(50))
BEGIN
    SELECT v.*
      FROM VW_PROPOSTA v
     WHERE v.PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND DATE(v.PRDTDESEMBOLSO) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
       AND (pCodigoEmpregador = 0 OR v.PRCODEMPR = pCodigoEmpregador)
       AND (pCodigoEsteira = 0 OR v.PRCODEST = pCodigoEsteira)
       AND (COALESCE(pAtividade, '') = '' OR FIND_IN_SET(v.PENRATIV, pAtividade) > 0)
       AND (COALESCE(pSituacao, '') = '' OR FIND_IN_SET(v.PESITPROP, pSituacao) > 0)
     ORDER BY v.PRDTDESEMBOLSO, v.PRNRPROP;
END //

-- ObterRelatorioConsultaFGTS: the FGTS balance queries at QiTech (origin 'FGTS') of the period.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_CONSULTA_FGTS_QITECH_V10(IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME)
BEGIN
    SELECT q.QIID, q.QIDTREQ, q.QICPF, q.QIORIGEM, q.QICODPROM, p.PRNOMEPROM, q.QISTATUS, q.QIIDERRO, q.QIDTRESPONSE,
           q.QINRPROP, q.QIRESPONSE
      FROM QI_CONSULTA_MARGEM q
      LEFT JOIN PROMOTORA p ON p.PRCODPROM = q.QICODPROM
     WHERE q.QIORIGEM = 'FGTS'
       AND q.QICODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND DATE(q.QIDTREQ) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
     ORDER BY q.QIDTREQ, q.QIID;
END //

-- ObterRelatorioConsultaCLT: the private-payroll (CLT) margin queries at QiTech (origin 'PRIVADO_QITECH') of the period.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_CONSULTA_CLT_QITECH_V1(IN pLogin VARCHAR(100), IN pDataIni DATETIME, IN pDataFim DATETIME)
BEGIN
    SELECT q.QIID, q.QIDTREQ, q.QICPF, q.QIORIGEM, q.QICODPROM, p.PRNOMEPROM, q.QISTATUS, q.QIIDERRO, q.QIDTRESPONSE,
           q.QINRPROP, q.QIRESPONSE
      FROM QI_CONSULTA_MARGEM q
      LEFT JOIN PROMOTORA p ON p.PRCODPROM = q.QICODPROM
     WHERE q.QIORIGEM = 'PRIVADO_QITECH'
       AND q.QICODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED) FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND DATE(q.QIDTREQ) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
     ORDER BY q.QIDTREQ, q.QIID;
END //

-- ObterRelatorioTabelaFinanciamento: the active financing-table rows registered up to the reference date, of the
-- promoter and employer.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_RL_TABELA_FINANCIAMENTO_V4(IN pDataReferencia DATETIME, IN pCodigoPromotora INT, IN pCodigoEmpregador INT)
BEGIN
    SELECT t.TFID, t.TFCODPROM, p.PRNOMEPROM, t.TFCODEMPR, e.EMNOMEEMP, t.TFCODCAT, t.TFCODTAB, t.TFNOMETAB, t.TFPRAZO,
           t.TFTAXA, t.TFCOEFICIENTE, t.TFCODPROD, t.TFDTCAD
      FROM TABELA_FINANCIAMENTO t
      LEFT JOIN PROMOTORA p ON p.PRCODPROM = t.TFCODPROM
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
     WHERE t.TFATIVO = 'S'
       AND DATE(t.TFDTCAD) <= DATE(pDataReferencia)
       AND (pCodigoPromotora = 0 OR t.TFCODPROM = pCodigoPromotora)
       AND (pCodigoEmpregador = 0 OR t.TFCODEMPR = pCodigoEmpregador)
     ORDER BY t.TFCODPROM, t.TFCODEMPR, t.TFCODTAB, t.TFPRAZO;
END //

DELIMITER ;
