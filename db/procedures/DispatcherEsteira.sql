-- IXTEREN.Consig.DAL.DispatcherEsteira (database bpoconsig): pipeline models (ESTEIRA_MODELO) and their
-- activities (ESTEIRA); tables under "-- Pipeline models" in db/schema.sql.
DELIMITER //

-- IncluirEsteira: the new model code comes back in the last (INOUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO_INCLUIR(
    IN pNome VARCHAR(40),
    INOUT pCodigo INT)
BEGIN
    INSERT INTO ESTEIRA_MODELO (EMNOMEEST) VALUES (pNome);
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarEsteira
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO_ALTERAR(
    IN pCodigo INT,
    IN pNome VARCHAR(40))
BEGIN
    UPDATE ESTEIRA_MODELO SET EMNOMEEST = pNome WHERE EMCODEST = pCodigo;
END //

-- ConsultarEsteira
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO_CONSULTAR(IN pCodigo INT)
BEGIN
    SELECT EMCODEST, EMNOMEEST FROM ESTEIRA_MODELO WHERE EMCODEST = pCodigo;
END //

-- ConsultarListaEsteiras()
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO_CONSULTAR_LISTA()
BEGIN
    SELECT EMCODEST, EMNOMEEST FROM ESTEIRA_MODELO ORDER BY EMNOMEEST, EMCODEST;
END //

-- ConsultarListaEsteiras(promoter): the pipelines the promoter's proposals run on.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO2_CONSULTAR_LISTA_V2(IN pCodigoPromotora INT)
BEGIN
    SELECT EMCODEST, EMNOMEEST
      FROM ESTEIRA_MODELO
     WHERE EMCODEST IN (SELECT PRCODEST FROM PROPOSTA WHERE PRCODPROM = pCodigoPromotora)
     ORDER BY EMNOMEEST, EMCODEST;
END //

-- ConsultarEsteira_ListaPaginada ('N': the page from row pStartRow, 0-based, up to pMaxRows rows) and
-- ConsultarEsteira_QtdListaPaginada ('S': the count in the last slot). Code 0 and an empty name filter nothing;
-- the name matches any part.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_MODELO_LISTA_PAG(
    IN pCodigo INT,
    IN pNome VARCHAR(40),
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    INOUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SELECT COUNT(*) INTO pQuantidade
          FROM ESTEIRA_MODELO
         WHERE (pCodigo = 0 OR EMCODEST = pCodigo)
           AND (IFNULL(pNome, '') = '' OR EMNOMEEST LIKE CONCAT('%', pNome, '%'));
    ELSE
        SELECT EMCODEST, EMNOMEEST
          FROM ESTEIRA_MODELO
         WHERE (pCodigo = 0 OR EMCODEST = pCodigo)
           AND (IFNULL(pNome, '') = '' OR EMNOMEEST LIKE CONCAT('%', pNome, '%'))
         ORDER BY EMCODEST
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- ExcluirAtividadesEsteira: removes every activity of the model.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_EXCLUIR_V4(
    IN pCodigo INT,
    IN pLoginUsuario VARCHAR(100),
    IN pDataHora DATETIME)
BEGIN
    DELETE FROM ESTEIRA WHERE ETCODEST = pCodigo;
END //

-- IncluirAtividadeEsteira
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_INCLUIR_V7(
    IN pCodigo INT,
    IN pNumeroAtividade INT,
    IN pDescricao VARCHAR(30),
    IN pFase INT,
    IN pAtividadeAPR INT,
    IN pAtividadeAPRF INT,
    IN pAtividadeREP INT,
    IN pAtividadePEN VARCHAR(40),
    IN pSituacaoAPR VARCHAR(3),
    IN pSituacaoREP VARCHAR(3),
    IN pSituacaoPEN VARCHAR(3),
    IN pProcesso VARCHAR(50),
    IN pAcao VARCHAR(1),
    IN pValidaFase CHAR(1),
    IN pValidaAlcada CHAR(1),
    IN pScriptAprovacao VARCHAR(500),
    IN pRetornoFluxo TINYINT(1),
    IN pAcaoREP VARCHAR(1),
    IN pAcaoPEN VARCHAR(1),
    IN pProcessaEmLote TINYINT(1),
    IN pAprovacaoConsecutiva CHAR(1),
    IN pHoraMaximaAprovacao VARCHAR(5),
    IN pDescricaoExterna VARCHAR(30),
    IN pOcultaExterno CHAR(1))
BEGIN
    INSERT INTO ESTEIRA (ETCODEST, ETNRATIV, ETDESCRICAO, ETFASE, ETNRAPR, ETNRAPRF, ETNRREP, ETNRPEN,
                         ETSITAPR, ETSITREP, ETSITPEN, ETPROCESSO, ETTPACAO, ETCNSFASE, ETCNSALC, ETSCRIPTAPR,
                         ETRETFLUXO, ETTPACAOREP, ETTPACAOPEN, ETPROCESSAEMLOTE, ETAPRCNS, ETMAXHORAAPROVACAO,
                         ETDESCRICAOEXT, ETOCULTAEXT)
    VALUES (pCodigo, pNumeroAtividade, pDescricao, pFase, pAtividadeAPR, pAtividadeAPRF, pAtividadeREP, pAtividadePEN,
            pSituacaoAPR, pSituacaoREP, pSituacaoPEN, pProcesso, pAcao, pValidaFase, pValidaAlcada, pScriptAprovacao,
            pRetornoFluxo, pAcaoREP, pAcaoPEN, pProcessaEmLote, pAprovacaoConsecutiva, pHoraMaximaAprovacao,
            pDescricaoExterna, pOcultaExterno);
END //

-- ConsultarAtividadesEsteira (activity 0 = every activity) / ConsultarAtividadeEsteira.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_CONSULTAR_V6(
    IN pCodigo INT,
    IN pNumeroAtividade INT)
BEGIN
    SELECT ETCODEST, ETNRATIV, ETDESCRICAO, ETDESCRICAOEXT, ETOCULTAEXT, ETFASE, ETPROCESSO, ETTPACAO,
           ETNRAPR, ETNRAPRF, ETSITAPR, ETTPACAOREP, ETNRREP, ETSITREP, ETTPACAOPEN, ETNRPEN, ETSITPEN,
           ETCNSFASE, ETCNSALC, ETAPRCNS, ETSCRIPTAPR, ETRETFLUXO, ETPROCESSAEMLOTE, ETMAXHORAAPROVACAO
      FROM ESTEIRA
     WHERE ETCODEST = pCodigo
       AND (pNumeroAtividade = 0 OR ETNRATIV = pNumeroAtividade)
     ORDER BY ETNRATIV;
END //

-- ConsultarAtividadeEsteiraProposta: the activity of the proposal's current step (its highest PENRSEQ) in the
-- proposal's pipeline, with the user who recorded that step (PSUSUCAD).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_PROPOSTA_CONSULTAR_V11(IN pNumeroProposta INT)
BEGIN
    SELECT E.ETCODEST, E.ETNRATIV, E.ETDESCRICAO, E.ETDESCRICAOEXT, E.ETOCULTAEXT, E.ETFASE, E.ETPROCESSO,
           E.ETTPACAO, E.ETNRAPR, E.ETNRAPRF, E.ETSITAPR, E.ETTPACAOREP, E.ETNRREP, E.ETSITREP, E.ETTPACAOPEN,
           E.ETNRPEN, E.ETSITPEN, E.ETCNSFASE, E.ETCNSALC, E.ETAPRCNS, E.ETSCRIPTAPR, E.ETRETFLUXO,
           E.ETPROCESSAEMLOTE, E.ETMAXHORAAPROVACAO, PE.PEUSUCAD AS PSUSUCAD
      FROM PROPOSTA P
      JOIN PROPOSTA_ESTEIRA PE ON PE.PENRPROP = P.PRNRPROP
      JOIN ESTEIRA E ON E.ETCODEST = P.PRCODEST AND E.ETNRATIV = PE.PENRATIV
     WHERE P.PRNRPROP = pNumeroProposta
       AND PE.PENRSEQ = (SELECT MAX(PENRSEQ) FROM PROPOSTA_ESTEIRA WHERE PENRPROP = pNumeroProposta);
END //

-- GetDataSetToCSV: every model with its activities.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ESTEIRA_DATASET_CSV_V2(IN pLoginUsuario VARCHAR(100))
BEGIN
    SELECT M.EMCODEST, M.EMNOMEEST, E.ETNRATIV, E.ETDESCRICAO, E.ETFASE, E.ETPROCESSO, E.ETNRAPR, E.ETSITAPR,
           E.ETNRAPRF, E.ETNRREP, E.ETSITREP, E.ETNRPEN, E.ETSITPEN
      FROM ESTEIRA_MODELO M
      LEFT JOIN ESTEIRA E ON E.ETCODEST = M.EMCODEST
     ORDER BY M.EMCODEST, E.ETNRATIV;
END //

DELIMITER ;
