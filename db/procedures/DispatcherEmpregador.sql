-- IXTEREN.Consig.DAL.DispatcherEmpregador (database bpoconsig): employers, their consignment data and their links to
-- promoters. Tables EMPREGADOR, EMPREGADOR_DADOS_CONSIGNACAO, PROMOTORA_EMPREGADOR (and PROMOTORA) in db/schema.sql.
-- Status values are TiposConsig.ConverterTipoSituacao codes: 'S', 'N', 'P', and 'T' (any) in filters.
DELIMITER //

-- ConsultarDescricaoEmpregador: (code, OUT name).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_CONSULTA_DESCRICAO(
    IN pCodigo INT,
    OUT pDescricao VARCHAR(200))
BEGIN
    SELECT EMNOMEEMP INTO pDescricao
      FROM EMPREGADOR
     WHERE EMCODEMPR = pCodigo;
END //

-- IncluirEmpregador: the new code comes back in the OUT slot and as the one-row result (the DAL uses both).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_INCLUIR_V11(
    IN pLayout VARCHAR(50),
    IN pNome VARCHAR(200),
    IN pCNPJ VARCHAR(20),
    IN pPercentualMargem DECIMAL(9,4),
    IN pValorMinimoParcela DECIMAL(15,2),
    IN pValorMaximoParcela DECIMAL(15,2),
    IN pDiaCorte INT,
    IN pDiaVencimento INT,
    IN pFaixaCarencia INT,
    IN pConsultaMargem CHAR(1),
    IN pReservaMargem CHAR(1),
    IN pTamanhoMatricula INT,
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoConvenioRefin VARCHAR(50),
    IN pCodigoBancoRetencao VARCHAR(50),
    IN pQuantidadeContratos INT,
    IN pQtdeParcPagasRefinCompra INT,
    IN pPercParcPagasRefin DECIMAL(9,4),
    IN pCompletarMatricula CHAR(1),
    IN pPrazoMaximo INT,
    IN pPermiteCalculoManual CHAR(1),
    IN pEmpregadorTemporario CHAR(1),
    IN pCodigoAutorizador VARCHAR(50),
    IN pTipoConsignataria TINYINT,
    OUT pCodigo INT)
BEGIN
    INSERT INTO EMPREGADOR (EMLAYOUT, EMNOMEEMP, EMCNPJ, EMPRCMARG, EMVLRMINPARC, EMVLRMAXPARC, EMDIACORTE, EMDIAVCTO,
                            EMFXCAR, EMCNSMARG, EMRSVMARG, EMTAMMATR, EMCODEXT, EMCODCONVEXT, EMCODEXTRET, EMQTDOPER,
                            EMQTDPARCPAGREFCOMP, EMPERCPARCPAGASREF, EMCOMPLETARMATR, EMPRAZOMAXIMO, EMPERMITECALCMANUAL,
                            EMEMPREGADORTEMP, EMCODCONV, EMTPCONSIGNATARIA, EMATIVO, EMDTCAD)
    VALUES (pLayout, pNome, IFNULL(pCNPJ, ''), pPercentualMargem, pValorMinimoParcela, pValorMaximoParcela, pDiaCorte,
            pDiaVencimento, pFaixaCarencia, pConsultaMargem, pReservaMargem, pTamanhoMatricula, IFNULL(pCodigoExterno, ''),
            IFNULL(pCodigoConvenioRefin, ''), IFNULL(pCodigoBancoRetencao, ''), pQuantidadeContratos,
            pQtdeParcPagasRefinCompra, pPercParcPagasRefin, pCompletarMatricula, IFNULL(pPrazoMaximo, 0),
            pPermiteCalculoManual, pEmpregadorTemporario, IFNULL(pCodigoAutorizador, ''), pTipoConsignataria, 'S', NOW());
    SET pCodigo = LAST_INSERT_ID();
    SELECT pCodigo;
END //

-- AlterarEmpregador: code first, CNPJ after the contract count, term last (the DAL's order).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_ALTERAR_V12(
    IN pCodigo INT,
    IN pLayout VARCHAR(50),
    IN pNome VARCHAR(200),
    IN pPercentualMargem DECIMAL(9,4),
    IN pValorMinimoParcela DECIMAL(15,2),
    IN pValorMaximoParcela DECIMAL(15,2),
    IN pDiaCorte INT,
    IN pDiaVencimento INT,
    IN pFaixaCarencia INT,
    IN pConsultaMargem CHAR(1),
    IN pReservaMargem CHAR(1),
    IN pTamanhoMatricula INT,
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoConvenioRefin VARCHAR(50),
    IN pCodigoBancoRetencao VARCHAR(50),
    IN pQuantidadeContratos INT,
    IN pCNPJ VARCHAR(20),
    IN pQtdeParcPagasRefinCompra INT,
    IN pPercParcPagasRefin DECIMAL(9,4),
    IN pCompletarMatricula CHAR(1),
    IN pPermiteCalculoManual CHAR(1),
    IN pEmpregadorTemporario CHAR(1),
    IN pCodigoAutorizador VARCHAR(50),
    IN pTipoConsignataria TINYINT,
    IN pPrazoMaximo INT)
BEGIN
    UPDATE EMPREGADOR
       SET EMLAYOUT = pLayout,
           EMNOMEEMP = pNome,
           EMPRCMARG = pPercentualMargem,
           EMVLRMINPARC = pValorMinimoParcela,
           EMVLRMAXPARC = pValorMaximoParcela,
           EMDIACORTE = pDiaCorte,
           EMDIAVCTO = pDiaVencimento,
           EMFXCAR = pFaixaCarencia,
           EMCNSMARG = pConsultaMargem,
           EMRSVMARG = pReservaMargem,
           EMTAMMATR = pTamanhoMatricula,
           EMCODEXT = IFNULL(pCodigoExterno, ''),
           EMCODCONVEXT = IFNULL(pCodigoConvenioRefin, ''),
           EMCODEXTRET = IFNULL(pCodigoBancoRetencao, ''),
           EMQTDOPER = pQuantidadeContratos,
           EMCNPJ = IFNULL(pCNPJ, ''),
           EMQTDPARCPAGREFCOMP = pQtdeParcPagasRefinCompra,
           EMPERCPARCPAGASREF = pPercParcPagasRefin,
           EMCOMPLETARMATR = pCompletarMatricula,
           EMPERMITECALCMANUAL = pPermiteCalculoManual,
           EMEMPREGADORTEMP = pEmpregadorTemporario,
           EMCODCONV = IFNULL(pCodigoAutorizador, ''),
           EMTPCONSIGNATARIA = pTipoConsignataria,
           EMPRAZOMAXIMO = IFNULL(pPrazoMaximo, 0)
     WHERE EMCODEMPR = pCodigo;
END //

-- ConsultarEmpregador_ListaPaginada ('N': the page of rows, pStartRow 0-based) and _QtdListaPaginada ('S': the
-- count of matches in the OUT slot). The name filter matches anywhere in the name; empty = all.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADORCONSULTA_PAG_V4(
    IN pFiltroNome VARCHAR(200),
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SELECT COUNT(*) INTO pQuantidade
          FROM EMPREGADOR
         WHERE EMNOMEEMP LIKE CONCAT('%', IFNULL(pFiltroNome, ''), '%');
    ELSE
        SELECT *
          FROM EMPREGADOR
         WHERE EMNOMEEMP LIKE CONCAT('%', IFNULL(pFiltroNome, ''), '%')
         ORDER BY EMNOMEEMP, EMCODEMPR
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- ConsultarEmpregador
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_CONSULTA_V10(IN pCodigo INT)
BEGIN
    SELECT *
      FROM EMPREGADOR
     WHERE EMCODEMPR = pCodigo;
END //

-- ConsultarEmpregador_CodigoExterno
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_CONSULTA_CODEXT_V4(IN pCodigoExterno VARCHAR(50))
BEGIN
    SELECT *
      FROM EMPREGADOR
     WHERE EMCODEXT = pCodigoExterno
     ORDER BY EMCODEMPR;
END //

-- ConsultarEmpregador_CodigoExternoRetencao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_CONSULTA_CODEXT_RET_V4(IN pCodigoExternoRetencao VARCHAR(50))
BEGIN
    SELECT *
      FROM EMPREGADOR
     WHERE EMCODEXTRET = pCodigoExternoRetencao
     ORDER BY EMCODEMPR;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_ALTERAR_STATUS_V2(
    IN pCodigo INT,
    IN pStatus CHAR(1))
BEGIN
    UPDATE EMPREGADOR
       SET EMATIVO = pStatus
     WHERE EMCODEMPR = pCodigo;
END //

-- ConsultarEmpregadorLista: employers in that status ('T' = all).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_LISTA_V3(IN pStatus CHAR(1))
BEGIN
    SELECT *
      FROM EMPREGADOR
     WHERE pStatus = 'T' OR EMATIVO = pStatus
     ORDER BY EMNOMEEMP, EMCODEMPR;
END //

-- GetDataSetToCSV: the employers linked to the login's promoters (promoter origins in bpoaceconsig.ORIGEM_USUARIO).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_DATASET_CSV_V3(IN pLogin VARCHAR(100))
BEGIN
    SELECT EMCODEMPR, EMNOMEEMP, EMCNPJ, EMLAYOUT, EMPRCMARG, EMVLRMINPARC, EMVLRMAXPARC, EMDIACORTE, EMDIAVCTO,
           EMCODEXT, EMATIVO, EMDTCAD
      FROM EMPREGADOR
     WHERE EMCODEMPR IN (SELECT EP.EPCODEMPR
                           FROM PROMOTORA_EMPREGADOR EP
                           JOIN bpoaceconsig.ORIGEM_USUARIO O ON CAST(O.OUCODORIG AS UNSIGNED) = EP.EPCODPROM
                          WHERE O.OUPRODUTO = 1 AND O.OUTPORIG = 'P' AND O.OULOGIN = pLogin)
     ORDER BY EMNOMEEMP, EMCODEMPR;
END //

-- IncluirPromotoraEmpregador: (promoter, employer, margin query flag, margin reserve flag).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_INCLUIR(
    IN pCodigoPromotora INT,
    IN pCodigoEmpregador INT,
    IN pConsultaMargem CHAR(1),
    IN pReservaMargem CHAR(1))
BEGIN
    INSERT INTO PROMOTORA_EMPREGADOR (EPCODEMPR, EPCODPROM, EPCNSMARG, EPRSVMARG)
    VALUES (pCodigoEmpregador, pCodigoPromotora, pConsultaMargem, pReservaMargem);
END //

-- ExcluirPromotorasDoEmpregador
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_EXCLUIR_EMPREGADOR(IN pCodigoEmpregador INT)
BEGIN
    DELETE FROM PROMOTORA_EMPREGADOR
     WHERE EPCODEMPR = pCodigoEmpregador;
END //

-- ExcluirEmpregadoresDaPromotora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_EXCLUIR_PROMOTORA(IN pCodigoPromotora INT)
BEGIN
    DELETE FROM PROMOTORA_EMPREGADOR
     WHERE EPCODPROM = pCodigoPromotora;
END //

-- ConsultarPromotoraEmpregador(employer, promoter): the links of the pair; 0 on either side = any
-- (BoPromotora reads every employer of a promoter with employer 0).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_VALIDAR_V2(
    IN pCodigoEmpregador INT,
    IN pCodigoPromotora INT)
BEGIN
    SELECT EP.EPCODEMPR, E.EMNOMEEMP, EP.EPCODPROM, P.PRNOMEPROM, EP.EPCNSMARG, EP.EPRSVMARG
      FROM PROMOTORA_EMPREGADOR EP
      JOIN EMPREGADOR E ON E.EMCODEMPR = EP.EPCODEMPR
      JOIN PROMOTORA P ON P.PRCODPROM = EP.EPCODPROM
     WHERE (pCodigoEmpregador = 0 OR EP.EPCODEMPR = pCodigoEmpregador)
       AND (pCodigoPromotora = 0 OR EP.EPCODPROM = pCodigoPromotora)
     ORDER BY EP.EPCODEMPR, EP.EPCODPROM;
END //

-- ConsultarPromotoraEmpregador(login, type, code): the links of employer pCodigo (type 1) or promoter pCodigo
-- (type 2) whose promoter the login works for (promoter origins in bpoaceconsig.ORIGEM_USUARIO).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_CONSULTA_USUARIO_V1(
    IN pLogin VARCHAR(100),
    IN pTipoConsulta INT,
    IN pCodigo INT)
BEGIN
    SELECT EP.EPCODEMPR, E.EMNOMEEMP, EP.EPCODPROM, P.PRNOMEPROM, EP.EPCNSMARG, EP.EPRSVMARG
      FROM PROMOTORA_EMPREGADOR EP
      JOIN EMPREGADOR E ON E.EMCODEMPR = EP.EPCODEMPR
      JOIN PROMOTORA P ON P.PRCODPROM = EP.EPCODPROM
     WHERE ((pTipoConsulta = 1 AND EP.EPCODEMPR = pCodigo) OR (pTipoConsulta = 2 AND EP.EPCODPROM = pCodigo))
       AND EP.EPCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED)
                              FROM bpoaceconsig.ORIGEM_USUARIO
                             WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
     ORDER BY EP.EPCODEMPR, EP.EPCODPROM;
END //

-- ConsultarPromotoraEmpregador_Lista(type, code, status): the links of employer pCodigo (type 1, listing its
-- promoters) or promoter pCodigo (type 2, listing its employers), the listed side in that status ('T' = any);
-- ATIVO is 1 when the listed side is active.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORAEMPREGADOR_LISTA_V2(
    IN pTipoConsulta INT,
    IN pCodigo INT,
    IN pStatus CHAR(1))
BEGIN
    SELECT IF(IF(pTipoConsulta = 1, P.PRATIVO, E.EMATIVO) = 'S', 1, 0) AS ATIVO,
           EP.EPCODEMPR AS CODIGOEMPREGADOR, E.EMNOMEEMP, EP.EPCODPROM AS CODIGOPROMOTORA, P.PRNOMEPROM,
           EP.EPCNSMARG, EP.EPRSVMARG, E.EMLAYOUT
      FROM PROMOTORA_EMPREGADOR EP
      JOIN EMPREGADOR E ON E.EMCODEMPR = EP.EPCODEMPR
      JOIN PROMOTORA P ON P.PRCODPROM = EP.EPCODPROM
     WHERE ((pTipoConsulta = 1 AND EP.EPCODEMPR = pCodigo) OR (pTipoConsulta = 2 AND EP.EPCODPROM = pCodigo))
       AND (pStatus = 'T' OR IF(pTipoConsulta = 1, P.PRATIVO, E.EMATIVO) = pStatus)
     ORDER BY IF(pTipoConsulta = 1, P.PRNOMEPROM, E.EMNOMEEMP);
END //

-- IncluirEmpregadorDadosConsignacao: one row per product.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_INCLUIR_V1(
    IN pCodigoEmpregador INT,
    IN pTipoProduto INT,
    IN pCodMargem INT,
    IN pCodVerba VARCHAR(50),
    IN pCodServico VARCHAR(50),
    IN pCodConvenio VARCHAR(50),
    IN pCodCliente VARCHAR(50),
    IN pUsuarioConvenio VARCHAR(100),
    IN pSenhaConvenio VARCHAR(100),
    IN pCodExtra VARCHAR(100),
    IN pParamExtra VARCHAR(500),
    IN pValorExtra VARCHAR(500))
BEGIN
    INSERT INTO EMPREGADOR_DADOS_CONSIGNACAO (ECCODEMPR, ECTPROP, ECCODMARGEM, ECCODVERBA, ECCODSERVICO, ECCODCONVENIO,
                                              ECCODCLIENTE, ECUSUCONVENIO, ECSENCONVENIO, ECCODEXTRA, ECPARAMEXTRA,
                                              ECVALOREXTRA)
    VALUES (pCodigoEmpregador, pTipoProduto, pCodMargem, pCodVerba, pCodServico, pCodConvenio, pCodCliente,
            pUsuarioConvenio, pSenhaConvenio, pCodExtra, pParamExtra, pValorExtra);
END //

-- ExcluirDadosConsignacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_EXCLUIR_V1(IN pCodigoEmpregador INT)
BEGIN
    DELETE FROM EMPREGADOR_DADOS_CONSIGNACAO
     WHERE ECCODEMPR = pCodigoEmpregador;
END //

-- ConsultarDadosConsignacao (read by ConsultarEmpregador)
CREATE OR REPLACE PROCEDURE IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_CONSULTAR_V1(IN pCodigoEmpregador INT)
BEGIN
    SELECT ECCODEMPR, ECTPROP, ECCODMARGEM, ECCODVERBA, ECCODSERVICO, ECCODCONVENIO, ECCODCLIENTE, ECUSUCONVENIO,
           ECSENCONVENIO, ECCODEXTRA, ECPARAMEXTRA, ECVALOREXTRA
      FROM EMPREGADOR_DADOS_CONSIGNACAO
     WHERE ECCODEMPR = pCodigoEmpregador
     ORDER BY ECID;
END //

DELIMITER ;
