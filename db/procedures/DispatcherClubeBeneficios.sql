-- IXTEREN.Consig.DAL.DispatcherClubeBeneficios (database bpoconsig); tables CLUBE_BENEFICIOS, BENEFICIARIOS_CLUBE and
-- BACK_CLUBE_BENEFICIOS_PROPOSTA in db/schema.sql. Club type / calculation type / calculation base arrive as their
-- TiposConsig numbers; the status as ConverterTipoSituacao's code ('S', 'N', 'P', 'T' = any).
DELIMITER //

-- BoClubeBeneficios.IncluirClubeBeneficios: a new club is active.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_INCLUIR_V11(
    IN pNome VARCHAR(100), IN pCodigoProduto INT, IN pVigencia INT, IN pRenovacao VARCHAR(10),
    IN pTempoCarenciaCancelamento INT, IN pCodigoUsuario INT, IN pDataCadastro DATETIME, IN pValor DOUBLE,
    IN pTempoCarenciaAlteracao INT, IN pCodigoHistoricoFinanceiro INT, IN pCodigoTabelaFinanciamento VARCHAR(30),
    IN pApolice VARCHAR(50), IN pTipoClube INT, IN pTipoCalculo INT, IN pTipoBaseCalculo INT,
    IN pExibirParaUsuarioExterno CHAR(1))
BEGIN
    INSERT INTO CLUBE_BENEFICIOS (CBNOME, CBCODPRODUTO, CBVIGENCIA, CBRENOVACAO, CBTEMPOCARENCIACANCELAMENTO, CBUSUCAD,
                                  CBDTCAD, CBVALOR, CBTEMPOCARENCIAALTERACAO, CBCODHISTORICOFINANCEIRO,
                                  CBCODTABELAFINANCIAMENTO, CBAPOLICE, CBTPCLUBE, CBATIVO, CBTPCALCULO, CBTPBASECALCULO,
                                  CBEXIBIRUSUARIOEXTERNO)
    VALUES (pNome, pCodigoProduto, pVigencia, pRenovacao, pTempoCarenciaCancelamento, pCodigoUsuario,
            pDataCadastro, pValor, pTempoCarenciaAlteracao, pCodigoHistoricoFinanceiro,
            pCodigoTabelaFinanciamento, pApolice, pTipoClube, 'S', pTipoCalculo, pTipoBaseCalculo,
            COALESCE(pExibirParaUsuarioExterno, 'N'));
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_ALTERAR_V12(
    IN pCodigo INT, IN pNome VARCHAR(100), IN pCodigoProduto INT, IN pVigencia INT, IN pRenovacao VARCHAR(10),
    IN pTempoCarenciaCancelamento INT, IN pValor DOUBLE, IN pTempoCarenciaAlteracao INT,
    IN pCodigoHistoricoFinanceiro INT, IN pCodigoTabelaFinanciamento VARCHAR(30), IN pApolice VARCHAR(50),
    IN pTipoClube INT, IN pTipoCalculo INT, IN pAtivo CHAR(1), IN pTipoBaseCalculo INT, IN pExibirParaUsuarioExterno CHAR(1))
BEGIN
    UPDATE CLUBE_BENEFICIOS
       SET CBNOME = pNome, CBCODPRODUTO = pCodigoProduto, CBVIGENCIA = pVigencia, CBRENOVACAO = pRenovacao,
           CBTEMPOCARENCIACANCELAMENTO = pTempoCarenciaCancelamento, CBVALOR = pValor,
           CBTEMPOCARENCIAALTERACAO = pTempoCarenciaAlteracao, CBCODHISTORICOFINANCEIRO = pCodigoHistoricoFinanceiro,
           CBCODTABELAFINANCIAMENTO = pCodigoTabelaFinanciamento, CBAPOLICE = pApolice, CBTPCLUBE = pTipoClube,
           CBTPCALCULO = pTipoCalculo, CBATIVO = COALESCE(pAtivo, CBATIVO), CBTPBASECALCULO = pTipoBaseCalculo,
           CBEXIBIRUSUARIOEXTERNO = COALESCE(pExibirParaUsuarioExterno, CBEXIBIRUSUARIOEXTERNO)
     WHERE CBCOD = pCodigo;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_ALTERAR_STATUS_V1(IN pCodigo INT, IN pStatus CHAR(1))
BEGIN
    UPDATE CLUBE_BENEFICIOS SET CBATIVO = pStatus WHERE CBCOD = pCodigo;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_CONSULTAR_V13(IN pCodigo INT)
BEGIN
    SELECT *
      FROM CLUBE_BENEFICIOS
     WHERE CBCOD = pCodigo;
END //

-- Filters left out: code 0, blank name (else a part of it), product 0, status 'T', type 0.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_CONSULTAR_LISTA_V11(
    IN pCodigo INT, IN pNome VARCHAR(100), IN pCodigoProduto INT, IN pStatus CHAR(1), IN pTipoClube INT)
BEGIN
    SELECT *
      FROM CLUBE_BENEFICIOS
     WHERE (pCodigo = 0 OR CBCOD = pCodigo)
       AND (COALESCE(pNome, '') = '' OR CBNOME LIKE CONCAT('%', pNome, '%'))
       AND (pCodigoProduto = 0 OR CBCODPRODUTO = pCodigoProduto)
       AND (pStatus = 'T' OR CBATIVO = pStatus)
       AND (pTipoClube = 0 OR CBTPCLUBE = pTipoClube)
     ORDER BY CBNOME, CBCOD;
END //

-- BoClubeBeneficios.IntegrarBeneficiariosClubeNoBackOffice: the proposal's club beneficiaries go to the back office
-- (once each), at the club's value; returns the plans of the proposal with their values.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_CLUBE_BENEFICIOS_INTEGRACAO_BACKOFFICE_V3(IN pNumeroProposta INT, IN pCodigoUsuario INT, IN pDataHora DATETIME)
BEGIN
    INSERT IGNORE INTO BACK_CLUBE_BENEFICIOS_PROPOSTA (BPNRPROP, BPCODBENEF, BPCODCLUBE, BPNOME, BPCPF, BPDTNASC, BPVALOR,
                                                       BPUSUINT, BPDTINT)
    SELECT b.BCNRPROP, b.BCCOD, b.BCCODCLUBEBENEFICIOS, b.BCNOME, b.BCCPF, b.BCDTNASC, c.CBVALOR, pCodigoUsuario, pDataHora
      FROM BENEFICIARIOS_CLUBE b
      JOIN CLUBE_BENEFICIOS c ON c.CBCOD = b.BCCODCLUBEBENEFICIOS
     WHERE b.BCNRPROP = pNumeroProposta;

    SELECT bp.BPNRPROP, bp.BPCODBENEF, bp.BPCODCLUBE, c.CBNOME, bp.BPNOME, bp.BPCPF, bp.BPVALOR
      FROM BACK_CLUBE_BENEFICIOS_PROPOSTA bp
      JOIN CLUBE_BENEFICIOS c ON c.CBCOD = bp.BPCODCLUBE
     WHERE bp.BPNRPROP = pNumeroProposta
     ORDER BY bp.BPCODBENEF;
END //

DELIMITER ;
