-- DispatcherTabelaFinanciamento (database bpoconsig); flat rows in TABELA_FINANCIAMENTO (db/schema.sql). Promoter
-- codes arrive as text ('000123') and compare as numbers. The simulation lookups (SIMULACAO_*) offer active rows only
-- (TFATIVO 'S').
DELIMITER //

-- BoTabelaFinanciamento.ConsultarDescricaoTabela: the row's table name in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_CONSULTA_DESCRICAO(
    IN pID INT,
    OUT pDescricao VARCHAR(100))
BEGIN
    SET pDescricao = (SELECT TFNOMETAB FROM TABELA_FINANCIAMENTO WHERE TFID = pID);
END //

-- BoTabelaFinanciamento.ConsultarTabelasFinanciamento(categoria, promotora, empregador): every row of the key.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_CONSULTA_V8(
    IN pCategoria INT,
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT)
BEGIN
    SELECT tf.*, tf.TFAGIOMIN AS TTAGIOMIN, p.PRTPCALCSIMU, p.PRIDCCB
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tf.TFCODPROD
     WHERE tf.TFCODCAT = pCategoria
       AND tf.TFCODPROM = pCodigoPromotora
       AND tf.TFCODEMPR = pCodigoEmpregador
     ORDER BY tf.TFCODTAB, tf.TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarTabelasFinanciamento(promotora, empregador, UF, ano, prazo): active rows of the
-- promoter and employer for the term (0: every term).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSULTA_V9(
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pUF CHAR(2),
    IN pAno INT,
    IN pPrazo INT)
BEGIN
    SELECT tf.*, tf.TFAGIOMIN AS TTAGIOMIN, p.PRTPCALCSIMU, p.PRIDCCB
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tf.TFCODPROD
     WHERE tf.TFCODPROM = pCodigoPromotora
       AND tf.TFCODEMPR = pCodigoEmpregador
       AND (pPrazo = 0 OR tf.TFPRAZO = pPrazo)
       AND tf.TFATIVO = 'S'
     ORDER BY tf.TFCODTAB, tf.TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarListaTabelasFinanciamento: the distinct tables of the key.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_CONSULTA_LISTA(
    IN pTipoProposta INT,
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT)
BEGIN
    SELECT DISTINCT TFCODTAB, TFNOMETAB
      FROM TABELA_FINANCIAMENTO
     WHERE TFCODCAT = pTipoProposta
       AND TFCODPROM = pCodigoPromotora
       AND TFCODEMPR = pCodigoEmpregador
     ORDER BY TFCODTAB;
END //

-- BoTabelaFinanciamento.ConsultarPrazoTabelasConsignado: distinct terms of the active rows of the promoter for the
-- employer, or for any employer whose layout is in pLayoutsEmpregador (comma-separated). A table with special links
-- (TABFIN_VINCULOSESPECIAIS) counts only for the CPF (1), contract (2) or fund (3) it lists.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_PRAZO_CONSULTA_V11(
    IN pCategoria INT,
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pLayoutsEmpregador VARCHAR(500),
    IN pCpfVinculoEspecial VARCHAR(20),
    IN pContratoVinculoEspecial VARCHAR(100),
    IN pFundoVinculoEspecial VARCHAR(100))
BEGIN
    SELECT DISTINCT tf.TFPRAZO
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = tf.TFCODEMPR
     WHERE tf.TFCODCAT = pCategoria
       AND tf.TFCODPROM = pCodigoPromotora
       AND (tf.TFCODEMPR = pCodigoEmpregador
            OR FIND_IN_SET(e.EMLAYOUT, REPLACE(IFNULL(pLayoutsEmpregador, ''), ' ', '')) > 0)
       AND tf.TFATIVO = 'S'
       AND (NOT EXISTS (SELECT 1 FROM TABFIN_VINCULOSESPECIAIS v WHERE v.TVEIDTAB = tf.TFIDTAB)
            OR EXISTS (SELECT 1 FROM TABFIN_VINCULOSESPECIAIS v
                        WHERE v.TVEIDTAB = tf.TFIDTAB
                          AND ((v.TVETPVINCULO = 1 AND v.TVECONTEUDO = pCpfVinculoEspecial)
                            OR (v.TVETPVINCULO = 2 AND v.TVECONTEUDO = pContratoVinculoEspecial)
                            OR (v.TVETPVINCULO = 3 AND v.TVECONTEUDO = pFundoVinculoEspecial))))
     ORDER BY tf.TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarPrazoTabelasConsignadoPorTabela: distinct terms of one active table code.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_PRAZO_TABELA_V3(
    IN pCategoria INT,
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pCodigoTabela VARCHAR(30))
BEGIN
    SELECT DISTINCT TFPRAZO
      FROM TABELA_FINANCIAMENTO
     WHERE TFCODCAT = pCategoria
       AND TFCODPROM = pCodigoPromotora
       AND TFCODEMPR = pCodigoEmpregador
       AND TFCODTAB = pCodigoTabela
       AND TFATIVO = 'S'
     ORDER BY TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarTabelasFinanciamentoConsignado: active rows of the promoter and proposal type for
-- the employer, or for any employer whose layout is in pLayout (comma-separated), for the term (0: every term) and
-- benefit club (0: any; else a table linked to that club).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_V31(
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pTipoDeProposta INT,
    IN pPrazo INT,
    IN pLayout VARCHAR(500),
    IN pCodigoClubeBeneficios INT)
BEGIN
    SELECT tf.*, tf.TFAGIOMIN AS TTAGIOMIN, p.PRTPCALCSIMU, p.PRIDCCB, e.EMVLRMAXPARC
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tf.TFCODPROD
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = tf.TFCODEMPR
     WHERE tf.TFCODPROM = pCodigoPromotora
       AND tf.TFCODCAT = pTipoDeProposta
       AND (tf.TFCODEMPR = pCodigoEmpregador
            OR FIND_IN_SET(e.EMLAYOUT, REPLACE(IFNULL(pLayout, ''), ' ', '')) > 0)
       AND (pPrazo = 0 OR tf.TFPRAZO = pPrazo)
       AND (pCodigoClubeBeneficios = 0
            OR EXISTS (SELECT 1 FROM TABFIN_CLUBEBENEFICIOS c
                        WHERE c.TCIDTAB = tf.TFIDTAB AND c.TCCODCLUBEBENEFICIOS = pCodigoClubeBeneficios))
       AND tf.TFATIVO = 'S'
     ORDER BY tf.TFCODTAB, tf.TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarCodigoTabelaFinanciamentoConsignado: active rows of one table code.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_CODTAB_V11(
    IN pCodigoTabela VARCHAR(30),
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoEmpregador INT,
    IN pTipoDeProposta INT,
    IN pPrazo INT)
BEGIN
    SELECT tf.*, tf.TFAGIOMIN AS TTAGIOMIN, p.PRTPCALCSIMU, p.PRIDCCB, e.EMVLRMAXPARC
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tf.TFCODPROD
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = tf.TFCODEMPR
     WHERE tf.TFCODTAB = pCodigoTabela
       AND tf.TFCODPROM = pCodigoPromotora
       AND tf.TFCODEMPR = pCodigoEmpregador
       AND tf.TFCODCAT = pTipoDeProposta
       AND (pPrazo = 0 OR tf.TFPRAZO = pPrazo)
       AND tf.TFATIVO = 'S'
     ORDER BY tf.TFPRAZO;
END //

-- BoTabelaFinanciamento.ConsultarTabelaFinanciamentoTiposPropostaPorPromotora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_LISTA_TPPROP_PROMOTORA_V1(IN pCodigoPromotora INT)
BEGIN
    SELECT DISTINCT TFCODCAT
      FROM TABELA_FINANCIAMENTO
     WHERE TFCODPROM = pCodigoPromotora
     ORDER BY TFCODCAT;
END //

-- BoTabelaFinanciamento.ConsultarTabelaFinanciamento(ID)
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_ID_CONSULTA_V11(IN pID INT)
BEGIN
    SELECT tf.*, tf.TFAGIOMIN AS TTAGIOMIN, p.PRTPCALCSIMU, p.PRIDCCB
      FROM TABELA_FINANCIAMENTO tf
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tf.TFCODPROD
     WHERE tf.TFID = pID;
END //

-- BoTabelaFinanciamento.ExcluirTabelaFinanciamento: every row of the key.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_EXCLUIR(
    IN pCategoria INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pLoginUsuario VARCHAR(100))
BEGIN
    DELETE FROM TABELA_FINANCIAMENTO
     WHERE TFCODCAT = pCategoria
       AND TFCODPROM = pCodigoPromotora
       AND TFCODEMPR = pCodigoEmpregador;
END //

-- BoTabelaFinanciamento.ExcluirTabelaFinanciamentoPorID
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_ID_EXCLUIR(
    IN pID INT,
    IN pLoginUsuario VARCHAR(100))
BEGIN
    DELETE FROM TABELA_FINANCIAMENTO WHERE TFID = pID;
END //

-- BoTabelaFinanciamento.IncluirTabelaFinanciamento: one row (no TabFin: TFIDTAB 0).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_INCLUIR_V6(
    IN pCodigoProduto INT,
    IN pCodigoProdutoExterno VARCHAR(50),
    IN pCategoria INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pCodigoTabela VARCHAR(30),
    IN pNomeTabela VARCHAR(100),
    IN pPrazo INT,
    IN pCoeficiente DOUBLE,
    IN pTaxa DOUBLE,
    IN pValorTC DECIMAL(15,4),
    IN pValorDespesas DECIMAL(15,2),
    IN pCarencia INT,
    IN pPorcentagemComissao DOUBLE,
    IN pIntegracaoOnline CHAR(1),
    IN pTipoCalculo INT,
    IN pTipoFormalizacao VARCHAR(5),
    IN pNumeroCessao VARCHAR(50),
    IN pCodigoClubeBeneficios INT,
    IN pExibir CHAR(1),
    IN pLoginUsuario VARCHAR(100),
    IN pValorMinimoOperacao DECIMAL(15,2),
    IN pTipoValorTC CHAR(1))
BEGIN
    INSERT INTO TABELA_FINANCIAMENTO (TFCODPROD, TFCODPRDEXT, TFCODCAT, TFCODPROM, TFCODEMPR, TFCODTAB, TFNOMETAB,
                                      TFPRAZO, TFCOEFICIENTE, TFTAXA, TFVLRTC, TFVLRDESP, TFCARENCIA, TFPERCCMSS,
                                      TFONLINE, TFTPCALC, TFTPFORMALIZ, TFNRCESS, TFCODCLUBEBENEFICIOS, TFEXIBIR,
                                      TFUSUCAD, TFDTCAD, TFUSUALT, TFDTALT, TFVLROPERMIN, TFTPVLRTC)
    VALUES (pCodigoProduto, IFNULL(pCodigoProdutoExterno, ''), pCategoria, pCodigoPromotora, pCodigoEmpregador,
            pCodigoTabela, IFNULL(pNomeTabela, ''), pPrazo, pCoeficiente, pTaxa, pValorTC, pValorDespesas, pCarencia,
            pPorcentagemComissao, pIntegracaoOnline, pTipoCalculo, IFNULL(pTipoFormalizacao, ''),
            IFNULL(pNumeroCessao, ''), pCodigoClubeBeneficios, pExibir, IFNULL(pLoginUsuario, ''), NOW(),
            IFNULL(pLoginUsuario, ''), NOW(), pValorMinimoOperacao, pTipoValorTC);
END //

-- BoTabelaFinanciamento.AlterarTabelaFinanciamento
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABELAFINANC_ALTERAR_V6(
    IN pID INT,
    IN pCodigoTabela VARCHAR(30),
    IN pNomeTabela VARCHAR(100),
    IN pCodigoProduto INT,
    IN pCodigoProdutoExterno VARCHAR(50),
    IN pPrazo INT,
    IN pCoeficiente DOUBLE,
    IN pTaxa DOUBLE,
    IN pValorTC DECIMAL(15,4),
    IN pValorDespesas DECIMAL(15,2),
    IN pCarencia INT,
    IN pPorcentagemComissao DOUBLE,
    IN pIntegracaoOnline CHAR(1),
    IN pTipoCalculo INT,
    IN pTipoFormalizacao VARCHAR(5),
    IN pNumeroCessao VARCHAR(50),
    IN pCodigoClubeBeneficios INT,
    IN pExibir CHAR(1),
    IN pLoginUsuario VARCHAR(100),
    IN pValorMinimoOperacao DECIMAL(15,2),
    IN pTipoValorTC CHAR(1))
BEGIN
    UPDATE TABELA_FINANCIAMENTO
       SET TFCODTAB = pCodigoTabela, TFNOMETAB = IFNULL(pNomeTabela, ''), TFCODPROD = pCodigoProduto,
           TFCODPRDEXT = IFNULL(pCodigoProdutoExterno, ''), TFPRAZO = pPrazo, TFCOEFICIENTE = pCoeficiente,
           TFTAXA = pTaxa, TFVLRTC = pValorTC, TFVLRDESP = pValorDespesas, TFCARENCIA = pCarencia,
           TFPERCCMSS = pPorcentagemComissao, TFONLINE = pIntegracaoOnline, TFTPCALC = pTipoCalculo,
           TFTPFORMALIZ = IFNULL(pTipoFormalizacao, ''), TFNRCESS = IFNULL(pNumeroCessao, ''),
           TFCODCLUBEBENEFICIOS = pCodigoClubeBeneficios, TFEXIBIR = pExibir, TFUSUALT = IFNULL(pLoginUsuario, ''),
           TFDTALT = NOW(), TFVLROPERMIN = pValorMinimoOperacao, TFTPVLRTC = pTipoValorTC
     WHERE TFID = pID;
END //

DELIMITER ;
