-- DispatcherProdutos (database bpoconsig); tables PRODUTO, PRODUTO_RISCO_IDADE in db/schema.sql.
DELIMITER //

-- BoProduto.ObterListaProdutos
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTO_LISTA_V2()
BEGIN
    SELECT PRCODPROD, PRNOMEPROD, PRTPPROD
      FROM PRODUTO
     ORDER BY PRNOMEPROD, PRCODPROD;
END //

-- BoProduto.ConsultarDescricaoProduto: the name comes back in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_CONSULTAR_DESCRICAO(
    IN pCodigoProduto INT,
    OUT pDescricao VARCHAR(100))
BEGIN
    SET pDescricao = (SELECT PRNOMEPROD FROM PRODUTO WHERE PRCODPROD = pCodigoProduto);
END //

-- BoProduto.ConsultarProdutoProposta: the product of a proposal (PROPOSTA.PRCODPRD).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_CONSULTAR_PROPOSTA_V9(IN pNumeroProposta INT)
BEGIN
    SELECT p.*, e.EMNOMEEST
      FROM PROPOSTA x
      JOIN PRODUTO p ON p.PRCODPROD = x.PRCODPRD
      LEFT JOIN ESTEIRA_MODELO e ON e.EMCODEST = p.PRCODEST
     WHERE x.PRNRPROP = pNumeroProposta;
END //

-- BoProduto.ConsultarProduto: result set 0 the product, result set 1 its age-band limits (ascending age).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_CONSULTAR_V15(IN pCodigoProduto INT)
BEGIN
    SELECT p.*, e.EMNOMEEST
      FROM PRODUTO p
      LEFT JOIN ESTEIRA_MODELO e ON e.EMCODEST = p.PRCODEST
     WHERE p.PRCODPROD = pCodigoProduto;

    SELECT PICODPRD, PIIDADEMAX, PIVLROPERMAX
      FROM PRODUTO_RISCO_IDADE
     WHERE PICODPRD = pCodigoProduto
     ORDER BY PIIDADEMAX;
END //

-- BoProduto.IncluirProduto: the new code comes back in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_INCLUIR_V12(
    IN pNome VARCHAR(100),
    IN pTipoProduto INT,
    IN pIdadeMinima INT,
    IN pIdadeMaxima INT,
    IN pValorMinimo DECIMAL(15,2),
    IN pValorMaximo DECIMAL(15,2),
    IN pCodigoEsteira INT,
    IN pTipoCalculoSimulacao VARCHAR(20),
    IN pTipoIOC INT,
    IN pFinanciaIOC CHAR(1),
    IN pPrefixoOperacao VARCHAR(20),
    IN pMascaraOperacao VARCHAR(50),
    IN pCalcularDVOperacao CHAR(1),
    IN pCodigoModalidade INT,
    IN pValidaBancoDigital CHAR(1),
    IN pAlertaNaoPerturbe CHAR(1),
    IN pBloqueiaNaoPerturbe CHAR(1),
    IN pCodigoFormalizacao INT,
    IN pIDCamposObrigatorios INT,
    IN pIDTemplateCCB VARCHAR(100),
    IN pTemplateCCB TEXT,
    IN pTipoValorTC CHAR(1),
    IN pValorTC DECIMAL(15,4),
    IN pTipoValorSeguro CHAR(1),
    IN pValorSeguro DECIMAL(15,4),
    IN pCodigoSeguradora INT,
    IN pIDDocumentosObrigatorios INT,
    IN pQtdeDiasPagto INT,
    OUT pCodigoProduto INT)
BEGIN
    INSERT INTO PRODUTO (PRNOMEPROD, PRTPPROD, PRIDADEMIN, PRIDADEMAX, PRVLROPERMIN, PRVLROPERMAX, PRCODEST,
                         PRTPCALCSIMU, PRTPIOC, PRFINIOC, PRPREFIXOPER, PRPICTOPER, PRCALCDVOPER, PRCODMD,
                         PRVALBCODIG, PRALERTNAOPERT, PRBLQNAOPERT, PRIDFORM, PRIDCMPOBRIG, PRIDCCB, PRTEMPLATECCB,
                         PRTPVLRTC, PRVLRTC, PRTPVLRSEG, PRVLRSEG, PRCODSEG, PRIDDOCOBRIG, PRDIASPAGTO)
    VALUES (pNome, pTipoProduto, pIdadeMinima, pIdadeMaxima, pValorMinimo, pValorMaximo, pCodigoEsteira,
            pTipoCalculoSimulacao, pTipoIOC, pFinanciaIOC, IFNULL(pPrefixoOperacao, ''), IFNULL(pMascaraOperacao, ''),
            pCalcularDVOperacao, pCodigoModalidade, pValidaBancoDigital, pAlertaNaoPerturbe, pBloqueiaNaoPerturbe,
            pCodigoFormalizacao, pIDCamposObrigatorios, IFNULL(pIDTemplateCCB, ''), pTemplateCCB, pTipoValorTC,
            pValorTC, pTipoValorSeguro, pValorSeguro, pCodigoSeguradora, pIDDocumentosObrigatorios, pQtdeDiasPagto);
    SET pCodigoProduto = LAST_INSERT_ID();
END //

-- BoProduto.AlterarProduto
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_ALTERAR_V14(
    IN pCodigoProduto INT,
    IN pNome VARCHAR(100),
    IN pTipoProduto INT,
    IN pIdadeMinima INT,
    IN pIdadeMaxima INT,
    IN pValorMinimo DECIMAL(15,2),
    IN pValorMaximo DECIMAL(15,2),
    IN pCodigoEsteira INT,
    IN pTipoCalculoSimulacao VARCHAR(20),
    IN pTipoIOC INT,
    IN pFinanciaIOC CHAR(1),
    IN pPrefixoOperacao VARCHAR(20),
    IN pMascaraOperacao VARCHAR(50),
    IN pCalcularDVOperacao CHAR(1),
    IN pCodigoModalidade INT,
    IN pValidaBancoDigital CHAR(1),
    IN pAlertaNaoPerturbe CHAR(1),
    IN pBloqueiaNaoPerturbe CHAR(1),
    IN pCodigoFormalizacao INT,
    IN pIDCamposObrigatorios INT,
    IN pIDTemplateCCB VARCHAR(100),
    IN pTemplateCCB TEXT,
    IN pTipoValorTC CHAR(1),
    IN pValorTC DECIMAL(15,4),
    IN pTipoValorSeguro CHAR(1),
    IN pValorSeguro DECIMAL(15,4),
    IN pCodigoSeguradora INT,
    IN pIDDocumentosObrigatorios INT,
    IN pQtdeDiasPagto INT)
BEGIN
    UPDATE PRODUTO
       SET PRNOMEPROD = pNome, PRTPPROD = pTipoProduto, PRIDADEMIN = pIdadeMinima, PRIDADEMAX = pIdadeMaxima,
           PRVLROPERMIN = pValorMinimo, PRVLROPERMAX = pValorMaximo, PRCODEST = pCodigoEsteira,
           PRTPCALCSIMU = pTipoCalculoSimulacao, PRTPIOC = pTipoIOC, PRFINIOC = pFinanciaIOC,
           PRPREFIXOPER = IFNULL(pPrefixoOperacao, ''), PRPICTOPER = IFNULL(pMascaraOperacao, ''),
           PRCALCDVOPER = pCalcularDVOperacao, PRCODMD = pCodigoModalidade, PRVALBCODIG = pValidaBancoDigital,
           PRALERTNAOPERT = pAlertaNaoPerturbe, PRBLQNAOPERT = pBloqueiaNaoPerturbe, PRIDFORM = pCodigoFormalizacao,
           PRIDCMPOBRIG = pIDCamposObrigatorios, PRIDCCB = IFNULL(pIDTemplateCCB, ''), PRTEMPLATECCB = pTemplateCCB,
           PRTPVLRTC = pTipoValorTC, PRVLRTC = pValorTC, PRTPVLRSEG = pTipoValorSeguro, PRVLRSEG = pValorSeguro,
           PRCODSEG = pCodigoSeguradora, PRIDDOCOBRIG = pIDDocumentosObrigatorios, PRDIASPAGTO = pQtdeDiasPagto
     WHERE PRCODPROD = pCodigoProduto;
END //

-- BoProduto.ExcluirProduto: the product and its age-band limits.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_EXCLUIR_V1(IN pCodigoProduto INT)
BEGIN
    DELETE FROM PRODUTO_RISCO_IDADE WHERE PICODPRD = pCodigoProduto;
    DELETE FROM PRODUTO WHERE PRCODPROD = pCodigoProduto;
END //

-- BoProduto.IncluirProduto / AlterarProduto: one age-band limit.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_RISCOIDADE_INCLUIR(
    IN pCodigoProduto INT,
    IN pIdadeMaxima INT,
    IN pValorMaximo DECIMAL(15,2))
BEGIN
    INSERT INTO PRODUTO_RISCO_IDADE (PICODPRD, PIIDADEMAX, PIVLROPERMAX)
    VALUES (pCodigoProduto, pIdadeMaxima, pValorMaximo);
END //

-- BoProduto.AlterarProduto: every age-band limit of the product.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_RISCOIDADE_EXCLUIR(IN pCodigoProduto INT)
BEGIN
    DELETE FROM PRODUTO_RISCO_IDADE WHERE PICODPRD = pCodigoProduto;
END //

-- BoProduto.ConsultarProduto_ListaPaginada ('N': one page of rows from offset pStartRow) and
-- ConsultarProduto_QtdListaPaginada ('S': the count in the OUT slot). Filters: code / type / pipeline 0 and a blank
-- name match everything; the name matches any part.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTO_LISTA_PAG_V12(
    IN pCodigoProduto INT,
    IN pNomeProduto VARCHAR(100),
    IN pTipoProduto INT,
    IN pCodigoEsteira INT,
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SET pQuantidade = (SELECT COUNT(*)
                             FROM PRODUTO p
                            WHERE (pCodigoProduto = 0 OR p.PRCODPROD = pCodigoProduto)
                              AND p.PRNOMEPROD LIKE CONCAT('%', IFNULL(pNomeProduto, ''), '%')
                              AND (pTipoProduto = 0 OR p.PRTPPROD = pTipoProduto)
                              AND (pCodigoEsteira = 0 OR p.PRCODEST = pCodigoEsteira));
    ELSE
        SELECT p.*, e.EMNOMEEST
          FROM PRODUTO p
          LEFT JOIN ESTEIRA_MODELO e ON e.EMCODEST = p.PRCODEST
         WHERE (pCodigoProduto = 0 OR p.PRCODPROD = pCodigoProduto)
           AND p.PRNOMEPROD LIKE CONCAT('%', IFNULL(pNomeProduto, ''), '%')
           AND (pTipoProduto = 0 OR p.PRTPPROD = pTipoProduto)
           AND (pCodigoEsteira = 0 OR p.PRCODEST = pCodigoEsteira)
         ORDER BY p.PRCODPROD
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- BoProduto.GetDataSetToCSV
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PRODUTOS_DATASET_CSV_V1(IN pLoginUsuario VARCHAR(100))
BEGIN
    SELECT p.PRCODPROD, p.PRNOMEPROD, p.PRTPPROD, p.PRIDADEMIN, p.PRIDADEMAX, p.PRVLROPERMIN, p.PRVLROPERMAX,
           p.PRCODEST, e.EMNOMEEST, p.PRTPCALCSIMU, p.PRCODMD
      FROM PRODUTO p
      LEFT JOIN ESTEIRA_MODELO e ON e.EMCODEST = p.PRCODEST
     ORDER BY p.PRCODPROD;
END //

DELIMITER ;
