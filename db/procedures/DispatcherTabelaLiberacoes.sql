-- DispatcherTabelaLiberacoes (database bpoconsig); table TABELA_LIBERACOES in db/schema.sql.
DELIMITER //

-- BoTabelaLiberacoes.ConsultarTabelasLiberacoes
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_CONSULTA_V3(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT)
BEGIN
    SELECT TLTPPROP, TLCODPROM, TLCODEMPR, TLCODHIST, TLTPHIST, TLDESCR
      FROM TABELA_LIBERACOES
     WHERE TLTPPROP = pTipoProposta AND TLCODPROM = pCodigoPromotora AND TLCODEMPR = pCodigoEmpregador
     ORDER BY TLCODHIST;
END //

-- BoTabelaLiberacoes.ConsultarTabelasLiberacoesEsteira: code and description only.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_CONSULTA_ESTEIRA_V2(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT)
BEGIN
    SELECT TLCODHIST, TLDESCR
      FROM TABELA_LIBERACOES
     WHERE TLTPPROP = pTipoProposta AND TLCODPROM = pCodigoPromotora AND TLCODEMPR = pCodigoEmpregador
     ORDER BY TLCODHIST;
END //

-- BoTabelaLiberacoes.ConsultarHistoricoLiberacao: one history code of the key.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_CONSULTA_HISTORICO_V2(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pCodigoHistorico VARCHAR(20))
BEGIN
    SELECT TLTPPROP, TLCODPROM, TLCODEMPR, TLCODHIST, TLTPHIST, TLDESCR
      FROM TABELA_LIBERACOES
     WHERE TLTPPROP = pTipoProposta AND TLCODPROM = pCodigoPromotora AND TLCODEMPR = pCodigoEmpregador
       AND TLCODHIST = pCodigoHistorico;
END //

-- BoTabelaLiberacoes.ConsultarHistoricoLiberacaoPorTipoHistFin: the key's history of a type ('C', 'D', 'L').
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_CONSULTA_HISTORICO_TIPOHISTFIN_V1(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pTipoHistorico CHAR(1))
BEGIN
    SELECT TLTPPROP, TLCODPROM, TLCODEMPR, TLCODHIST, TLTPHIST, TLDESCR
      FROM TABELA_LIBERACOES
     WHERE TLTPPROP = pTipoProposta AND TLCODPROM = pCodigoPromotora AND TLCODEMPR = pCodigoEmpregador
       AND TLTPHIST = pTipoHistorico
     ORDER BY TLCODHIST;
END //

-- BoTabelaLiberacoes.IncluirHistoricosLiberacao: every history of the key, then one at a time.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_EXCLUIR(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT)
BEGIN
    DELETE FROM TABELA_LIBERACOES
     WHERE TLTPPROP = pTipoProposta AND TLCODPROM = pCodigoPromotora AND TLCODEMPR = pCodigoEmpregador;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_TABLIB_INCLUIR(
    IN pTipoProposta INT,
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pCodigoHistorico VARCHAR(20),
    IN pTipoHistorico CHAR(1),
    IN pDescricao VARCHAR(200))
BEGIN
    INSERT INTO TABELA_LIBERACOES (TLTPPROP, TLCODPROM, TLCODEMPR, TLCODHIST, TLTPHIST, TLDESCR)
    VALUES (pTipoProposta, pCodigoPromotora, pCodigoEmpregador, pCodigoHistorico, IFNULL(pTipoHistorico, ''),
            IFNULL(pDescricao, ''));
END //

DELIMITER ;
