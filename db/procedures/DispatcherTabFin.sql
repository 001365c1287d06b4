-- DispatcherTabFin (database bpoconsig); tables TABFIN, TABFIN_* and TABELA_FINANCIAMENTO in db/schema.sql.
DELIMITER //

-- BoTabFin.IncluirTabelaFinanciamento: a new header (pending, 'P'), or with pIDTabOriginal > 0 the header of that
-- table rewritten; its ID comes back in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_INCLUIR_V9(
    IN pIDTabOriginal INT,
    IN pCodigoTabela VARCHAR(30),
    IN pNomeTabela VARCHAR(100),
    IN pObservacao VARCHAR(1000),
    IN pCodigoEmpregador INT,
    IN pTipoCalculo INT,
    IN pNumeroCessao VARCHAR(50),
    IN pCodigoClubeBeneficios INT,
    IN pExibir CHAR(1),
    IN pIDRebates INT,
    IN pIDDistribuicaoCessao INT,
    IN pLoginUsuario VARCHAR(100),
    IN pData DATETIME,
    IN pValorTC DECIMAL(15,4),
    IN pTipoValorTC CHAR(1),
    IN pValorMinimoOperacao DECIMAL(15,2),
    IN pNumeroCessao2 VARCHAR(50),
    OUT pIDTabela INT)
BEGIN
    IF pIDTabOriginal > 0 THEN
        UPDATE TABFIN
           SET TFCODTAB = pCodigoTabela, TFNOMETAB = pNomeTabela, TFOBSERVACAO = IFNULL(pObservacao, ''),
               TFCODEMPR = pCodigoEmpregador, TFTPCALC = pTipoCalculo, TFNRCESS = IFNULL(pNumeroCessao, ''),
               TFCODCLUBEBENEFICIOS = pCodigoClubeBeneficios, TFEXIBIR = pExibir, TFIDREB = pIDRebates,
               TFIDDISTRIBCESS = pIDDistribuicaoCessao, TFVLRTC = pValorTC, TFTPVLRTC = IFNULL(pTipoValorTC, 'F'),
               TFVLROPERMIN = pValorMinimoOperacao, TFNRCESS2 = IFNULL(pNumeroCessao2, '')
         WHERE TFIDTAB = pIDTabOriginal;
        SET pIDTabela = pIDTabOriginal;
    ELSE
        INSERT INTO TABFIN (TFCODTAB, TFNOMETAB, TFOBSERVACAO, TFCODEMPR, TFTPCALC, TFNRCESS, TFCODCLUBEBENEFICIOS,
                            TFEXIBIR, TFIDREB, TFIDDISTRIBCESS, TFATIVO, TFUSUCAD, TFDTCAD, TFVLRTC, TFTPVLRTC,
                            TFVLROPERMIN, TFNRCESS2)
        VALUES (pCodigoTabela, pNomeTabela, IFNULL(pObservacao, ''), pCodigoEmpregador, pTipoCalculo,
                IFNULL(pNumeroCessao, ''), pCodigoClubeBeneficios, pExibir, pIDRebates, pIDDistribuicaoCessao, 'P',
                IFNULL(pLoginUsuario, ''), pData, pValorTC, IFNULL(pTipoValorTC, 'F'), pValorMinimoOperacao,
                IFNULL(pNumeroCessao2, ''));
        SET pIDTabela = LAST_INSERT_ID();
    END IF;
END //

-- BoTabFin.AlterarStatusTabelaFinanciamento: a NULL observation keeps the current one.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_ALTERAR_STATUS_V2(
    IN pIDTabela INT,
    IN pStatus CHAR(1),
    IN pLoginUsuario VARCHAR(100),
    IN pData DATETIME,
    IN pObservacao VARCHAR(1000))
BEGIN
    UPDATE TABFIN
       SET TFATIVO = pStatus, TFOBSERVACAO = IFNULL(pObservacao, TFOBSERVACAO)
     WHERE TFIDTAB = pIDTabela;
END //

-- BoTabFin.ConsultarTabelaFinanciamento_ID: header, rate bands, products, promoters, benefit clubs, special links,
-- eligibility rules (seven result sets).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_CONSULTAR_ID_V16(IN pIDTabela INT)
BEGIN
    SELECT t.*, e.EMNOMEEMP
      FROM TABFIN t
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
     WHERE t.TFIDTAB = pIDTabela;

    SELECT TTPRZINI, TTPRZFIM, TTTAXA, TTTXCUSTO, TTPERCCMSS, TTPERCCESS, TTAGIOMIN
      FROM TABFIN_TAXAS
     WHERE TTIDTAB = pIDTabela;

    SELECT tp.TPTPPROP, tp.TPCODPROD, p.PRNOMEPROD, tp.TPTPFORMALIZ
      FROM TABFIN_PRODUTOS tp
      LEFT JOIN PRODUTO p ON p.PRCODPROD = tp.TPCODPROD
     WHERE tp.TPIDTAB = pIDTabela;

    SELECT TPRIDTAB, TPRCODPROM
      FROM TABFIN_PROMOTORAS
     WHERE TPRIDTAB = pIDTabela;

    SELECT tc.TCCODCLUBEBENEFICIOS, c.CBNOME, c.CBTPCLUBE
      FROM TABFIN_CLUBEBENEFICIOS tc
      JOIN CLUBE_BENEFICIOS c ON c.CBCOD = tc.TCCODCLUBEBENEFICIOS
     WHERE tc.TCIDTAB = pIDTabela;

    SELECT TVEIDTAB, TVETPVINCULO, TVECONTEUDO
      FROM TABFIN_VINCULOSESPECIAIS
     WHERE TVEIDTAB = pIDTabela;

    SELECT tr.TRCODELI, r.RENOMEELI
      FROM TABFIN_REGRAS_ELEGIBILIDADE tr
      JOIN REGRAS_ELEGIBILIDADE r ON r.RECODELI = tr.TRCODELI
     WHERE tr.TRIDTAB = pIDTabela
     ORDER BY tr.TRCODELI;
END //

-- BoTabFin.ConsultarTabelaFinanciamento_Codigo: the latest table with the code.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_CONSULTAR_CODIGO_V10(IN pCodigoTabela VARCHAR(30))
BEGIN
    SELECT t.*, e.EMNOMEEMP
      FROM TABFIN t
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
     WHERE t.TFCODTAB = pCodigoTabela
     ORDER BY t.TFIDTAB DESC
     LIMIT 1;
END //

-- BoTabFin.ConsultarTabFin_ListaPaginada ('N': one page from offset pStartRow) and ConsultarTabFin_QtdListaPaginada
-- ('S': the count in the OUT slot). Blank code / name, employer 0 and status 'T' match everything; code and name
-- match any part.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_LISTA_PAG_V8(
    IN pCodigoTabela VARCHAR(30),
    IN pNomeTabela VARCHAR(100),
    IN pCodigoEmpregador INT,
    IN pStatus CHAR(1),
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SET pQuantidade = (SELECT COUNT(*)
                             FROM TABFIN t
                            WHERE t.TFCODTAB LIKE CONCAT('%', IFNULL(pCodigoTabela, ''), '%')
                              AND t.TFNOMETAB LIKE CONCAT('%', IFNULL(pNomeTabela, ''), '%')
                              AND (pCodigoEmpregador = 0 OR t.TFCODEMPR = pCodigoEmpregador)
                              AND (pStatus = 'T' OR t.TFATIVO = pStatus));
    ELSE
        SELECT t.*, e.EMNOMEEMP
          FROM TABFIN t
          LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
         WHERE t.TFCODTAB LIKE CONCAT('%', IFNULL(pCodigoTabela, ''), '%')
           AND t.TFNOMETAB LIKE CONCAT('%', IFNULL(pNomeTabela, ''), '%')
           AND (pCodigoEmpregador = 0 OR t.TFCODEMPR = pCodigoEmpregador)
           AND (pStatus = 'T' OR t.TFATIVO = pStatus)
         ORDER BY t.TFIDTAB
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- BoTabFin.ConsultarListaTabsFin
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_LISTA_SEMFILTRO_V7()
BEGIN
    SELECT t.*, e.EMNOMEEMP
      FROM TABFIN t
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
     ORDER BY t.TFCODTAB, t.TFIDTAB;
END //

-- BoTabFin.GetDataSetToCSV
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_DATASET_CSV_V4(IN pLoginUsuario VARCHAR(100))
BEGIN
    SELECT t.TFIDTAB, t.TFCODTAB, t.TFNOMETAB, t.TFCODEMPR, e.EMNOMEEMP, t.TFTPCALC, t.TFNRCESS, t.TFNRCESS2,
           t.TFATIVO, t.TFVLRTC, t.TFTPVLRTC, t.TFVLROPERMIN, t.TFUSUCAD, t.TFDTCAD
      FROM TABFIN t
      LEFT JOIN EMPREGADOR e ON e.EMCODEMPR = t.TFCODEMPR
     ORDER BY t.TFIDTAB;
END //

-- BoTabFin.IncluirTabelaFinanciamento: rate bands.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_TAXAS_EXCLUIR(IN pIDTabela INT)
BEGIN
    DELETE FROM TABFIN_TAXAS WHERE TTIDTAB = pIDTabela;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_TAXAS_INCLUIR_V4(
    IN pIDTabela INT,
    IN pPrazoINI INT,
    IN pPrazoFIM INT,
    IN pTaxa DOUBLE,
    IN pTaxaCusto DOUBLE,
    IN pPorcentagemComissao DOUBLE,
    IN pTaxaCessao DOUBLE,
    IN pAgioMinimo DOUBLE)
BEGIN
    INSERT INTO TABFIN_TAXAS (TTIDTAB, TTPRZINI, TTPRZFIM, TTTAXA, TTTXCUSTO, TTPERCCMSS, TTPERCCESS, TTAGIOMIN)
    VALUES (pIDTabela, pPrazoINI, pPrazoFIM, pTaxa, pTaxaCusto, pPorcentagemComissao, pTaxaCessao, pAgioMinimo);
END //

-- BoTabFin.IncluirTabelaFinanciamento: products per proposal type.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_PRODUTOS_EXCLUIR(IN pIDTabela INT)
BEGIN
    DELETE FROM TABFIN_PRODUTOS WHERE TPIDTAB = pIDTabela;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_PRODUTOS_INCLUIR(
    IN pIDTabela INT,
    IN pTipoProposta INT,
    IN pCodigoProduto INT,
    IN pTipoFormalizacao VARCHAR(5))
BEGIN
    INSERT INTO TABFIN_PRODUTOS (TPIDTAB, TPTPPROP, TPCODPROD, TPTPFORMALIZ)
    VALUES (pIDTabela, pTipoProposta, pCodigoProduto, IFNULL(pTipoFormalizacao, ''));
END //

-- BoTabFin eligibility rules of a table.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_EXCLUIR_TABELAS_V1(IN pIDTabela INT)
BEGIN
    DELETE FROM TABFIN_REGRAS_ELEGIBILIDADE WHERE TRIDTAB = pIDTabela;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_INCLUIR_V1(
    IN pIDTabela INT,
    IN pCodRegra INT)
BEGIN
    INSERT INTO TABFIN_REGRAS_ELEGIBILIDADE (TRIDTAB, TRCODELI) VALUES (pIDTabela, pCodRegra);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_CONSULTAR_V1(IN pIDTabela INT)
BEGIN
    SELECT TRIDTAB, TRCODELI
      FROM TABFIN_REGRAS_ELEGIBILIDADE
     WHERE TRIDTAB = pIDTabela
     ORDER BY TRCODELI;
END //

-- BoTabFin.AtualizarRegraElegibilidade: the table keeps only the given rule (NULL: none).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_REGRA_ELEGIBILIDADE_ATUALIZAR_V1(
    IN pIDTabela INT,
    IN pCodRegra INT)
BEGIN
    DELETE FROM TABFIN_REGRAS_ELEGIBILIDADE WHERE TRIDTAB = pIDTabela;
    IF pCodRegra IS NOT NULL THEN
        INSERT INTO TABFIN_REGRAS_ELEGIBILIDADE (TRIDTAB, TRCODELI) VALUES (pIDTabela, pCodRegra);
    END IF;
END //

-- BoTabFin promoters of a table. Lookup by promoter when pTipoConsulta = 'P', else by table.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_PROMOTORAS_CONSULTAR_V1(
    IN pTipoConsulta CHAR(1),
    IN pCodigo INT)
BEGIN
    SELECT tp.TPRIDTAB, tp.TPRCODPROM, t.TFNOMETAB, p.PRNOMEPROM, t.TFATIVO
      FROM TABFIN_PROMOTORAS tp
      JOIN TABFIN t ON t.TFIDTAB = tp.TPRIDTAB
      LEFT JOIN PROMOTORA p ON p.PRCODPROM = tp.TPRCODPROM
     WHERE (pTipoConsulta = 'P' AND tp.TPRCODPROM = pCodigo)
        OR (pTipoConsulta <> 'P' AND tp.TPRIDTAB = pCodigo)
     ORDER BY tp.TPRIDTAB, tp.TPRCODPROM;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_PROMOTORAS_INCLUIR(
    IN pIDTabela INT,
    IN pCodigoPromotora INT)
BEGIN
    INSERT INTO TABFIN_PROMOTORAS (TPRIDTAB, TPRCODPROM) VALUES (pIDTabela, pCodigoPromotora);
END //

-- Table 0 = every table of the promoter; promoter 0 = every promoter of the table.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_TABFIN_PROMOTORAS_EXCLUIR_PROMOTORAS_V1(
    IN pIDTabela INT,
    IN pCodigoPromotora INT)
BEGIN
    DELETE FROM TABFIN_PROMOTORAS
     WHERE (pIDTabela = 0 OR TPRIDTAB = pIDTabela)
       AND (pCodigoPromotora = 0 OR TPRCODPROM = pCodigoPromotora);
END //

-- BoTabFin.AtualizarListaClubeBeneficios
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_CLUBEBENEFICIOS_EXCLUIR(IN pIDTabela INT)
BEGIN
    DELETE FROM TABFIN_CLUBEBENEFICIOS WHERE TCIDTAB = pIDTabela;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_CLUBEBENEFICIOS_INCLUIR(
    IN pIDTabela INT,
    IN pCodigoClubeBeneficios INT)
BEGIN
    INSERT INTO TABFIN_CLUBEBENEFICIOS (TCIDTAB, TCCODCLUBEBENEFICIOS) VALUES (pIDTabela, pCodigoClubeBeneficios);
END //

-- BoTabFin.AtualizarListaVinculosEspeciais (add only).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_VINCULOSESPECIAIS_INC_V1(
    IN pIDTabela INT,
    IN pTipoVinculo INT,
    IN pConteudo VARCHAR(100))
BEGIN
    INSERT INTO TABFIN_VINCULOSESPECIAIS (TVEIDTAB, TVETPVINCULO, TVECONTEUDO) VALUES (pIDTabela, pTipoVinculo, pConteudo);
END //

-- BoTabFin.SincronizarTabelaFinanciamento: rebuilds the table's flat rows (TABELA_FINANCIAMENTO), one per promoter x
-- product (proposal type) x term of each rate band, with the header's status. Coefficient: price-table instalment
-- per unit financed, i / (1 - (1 + i)^-n) at i = rate / 100 (1 / n at rate 0).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABFIN_SINCRONIZAR_V18(
    IN pIDTabela INT,
    IN pLoginUsuario VARCHAR(100),
    IN pData DATETIME)
BEGIN
    DECLARE vPrazoMaximo INT;
    SET vPrazoMaximo = (SELECT IFNULL(MAX(TTPRZFIM), 0) FROM TABFIN_TAXAS WHERE TTIDTAB = pIDTabela);

    DELETE FROM TABELA_FINANCIAMENTO WHERE TFIDTAB = pIDTabela;

    INSERT INTO TABELA_FINANCIAMENTO (TFIDTAB, TFCODPROM, TFCODEMPR, TFCODCAT, TFCODTAB, TFNOMETAB, TFPRAZO,
                                      TFCOEFICIENTE, TFTAXA, TFTXCUSTO, TFPERCCMSS, TFPERCCESS, TFAGIOMIN, TFCODPROD,
                                      TFATIVO, TFTPCALC, TFTPFORMALIZ, TFNRCESS, TFNRCESS2, TFCODCLUBEBENEFICIOS,
                                      TFEXIBIR, TFIDREB, TFIDDISTRIBCESS, TFVLROPERMIN, TFTPVLRTC, TFVLRTC,
                                      TFUSUCAD, TFDTCAD, TFUSUALT, TFDTALT)
    WITH RECURSIVE prazos (n) AS (
        SELECT 1 UNION ALL SELECT n + 1 FROM prazos WHERE n < vPrazoMaximo
    )
    SELECT t.TFIDTAB, pr.TPRCODPROM, t.TFCODEMPR, pd.TPTPPROP, t.TFCODTAB, t.TFNOMETAB, prazos.n,
           CASE WHEN tx.TTTAXA = 0 THEN 1 / prazos.n
                ELSE (tx.TTTAXA / 100) / (1 - POW(1 + tx.TTTAXA / 100, -prazos.n)) END,
           tx.TTTAXA, tx.TTTXCUSTO, tx.TTPERCCMSS, tx.TTPERCCESS, tx.TTAGIOMIN, pd.TPCODPROD,
           t.TFATIVO, t.TFTPCALC, pd.TPTPFORMALIZ, t.TFNRCESS, t.TFNRCESS2, t.TFCODCLUBEBENEFICIOS,
           t.TFEXIBIR, t.TFIDREB, t.TFIDDISTRIBCESS, t.TFVLROPERMIN, t.TFTPVLRTC, t.TFVLRTC,
           IFNULL(pLoginUsuario, ''), pData, IFNULL(pLoginUsuario, ''), pData
      FROM TABFIN t
      JOIN TABFIN_PROMOTORAS pr ON pr.TPRIDTAB = t.TFIDTAB
      JOIN TABFIN_PRODUTOS pd ON pd.TPIDTAB = t.TFIDTAB
      JOIN TABFIN_TAXAS tx ON tx.TTIDTAB = t.TFIDTAB
      JOIN prazos ON prazos.n BETWEEN tx.TTPRZINI AND tx.TTPRZFIM
     WHERE t.TFIDTAB = pIDTabela;
END //

DELIMITER ;
