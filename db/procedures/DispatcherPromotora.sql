-- IXTEREN.Consig.DAL.DispatcherPromotora (database bpoconsig): promoters, table PROMOTORA in db/schema.sql.
-- Status values are TiposConsig.ConverterTipoSituacao codes: 'S', 'N', 'P', and 'T' (any) in filters.
-- A login works for the promoters that are its origins of type 'P' in product Consignado (1) of
-- bpoaceconsig.ORIGEM_USUARIO.
DELIMITER //

-- ConsultarDescricaoPromotora: (code, OUT name).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_DESCRICAO(
    IN pCodigo INT,
    OUT pDescricao VARCHAR(200))
BEGIN
    SELECT PRNOMEPROM INTO pDescricao
      FROM PROMOTORA
     WHERE PRCODPROM = pCodigo;
END //

-- ConsultarPromotora_Codigo
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_CODIGO_V6(IN pCodigo INT)
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE PRCODPROM = pCodigo;
END //

-- ConsultarPromotora_CodigoExterno
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_CODEXT_V6(IN pCodigoExterno VARCHAR(50))
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE PRCODEXT = pCodigoExterno
     ORDER BY PRCODPROM;
END //

-- ConsultarPromotora_CodigoExternoRetencao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_CODEXTRET_V6(IN pCodigoExternoRetencao VARCHAR(50))
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE PRCODEXTRET = pCodigoExternoRetencao
     ORDER BY PRCODPROM;
END //

-- ConsultarPromotora_CNPJ
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_CNPJ_V7(IN pCNPJ VARCHAR(20))
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE PRCNPJ = pCNPJ
     ORDER BY PRCODPROM;
END //

-- ConsultarPromotora_Usuario: the login's promoters, of head office pCodigoMatriz (0 = any), in that status.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_USUARIO_V6(
    IN pCodigoMatriz INT,
    IN pLogin VARCHAR(100),
    IN pStatus CHAR(1))
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED)
                           FROM bpoaceconsig.ORIGEM_USUARIO
                          WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
       AND (pCodigoMatriz = 0 OR PRCODMAT = pCodigoMatriz)
       AND (pStatus = 'T' OR PRATIVO = pStatus)
     ORDER BY PRNOMEPROM, PRCODPROM;
END //

-- ConsultarPromotora_Loja: the promoter of the store (store -> operator -> manager -> promoter).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_LOJA_V7(IN pCodigoLoja INT)
BEGIN
    SELECT P.*
      FROM LOJA L
      JOIN OPERADOR O ON O.OPCODOPE = L.LOCODOPE
      JOIN GERENTE G ON G.GECODGER = O.OPCODGER
      JOIN PROMOTORA P ON P.PRCODPROM = G.GECODPROM
     WHERE L.LOCODLOJA = pCodigoLoja;
END //

-- IncluirPromotora: the new code comes back in the OUT slot. A new promoter is active.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORA_INCLUIR_V7(
    IN pCodigoMatriz INT,
    IN pNome VARCHAR(200),
    IN pCNPJ VARCHAR(20),
    IN pCEP VARCHAR(10),
    IN pLogradouro VARCHAR(200),
    IN pNumero VARCHAR(20),
    IN pComplemento VARCHAR(100),
    IN pBairro VARCHAR(100),
    IN pCidade VARCHAR(100),
    IN pUF CHAR(2),
    IN pDDDCom VARCHAR(3),
    IN pFoneCom VARCHAR(20),
    IN pDDDCel VARCHAR(3),
    IN pFoneCel VARCHAR(20),
    IN pEmail VARCHAR(1000),
    IN pCodigoPlano INT,
    IN pValorMeta DECIMAL(15,2),
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoBancoRetencao VARCHAR(50),
    IN pRetencao CHAR(1),
    IN pCodigoPVRetencao INT,
    IN pSubstabelecido CHAR(1),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pUsuario VARCHAR(100),
    IN pGerenteResponsavel VARCHAR(200),
    IN pUrlWebHook VARCHAR(500),
    IN pApiKey VARCHAR(500),
    IN pUrlWebHook2 VARCHAR(500),
    IN pApiKey2 VARCHAR(500),
    IN pCodigoPromotoraBaseVinculos INT,
    OUT pCodigo INT)
BEGIN
    INSERT INTO PROMOTORA (PRCODMAT, PRNOMEPROM, PRCNPJ, PRCEPCOM, PRENDCOM, PRNRENDCOM, PRCMPLTOCOM, PRBAICOM, PRCIDCOM,
                           PRUFCOM, PRDDDCOM, PRFONECOM, PRDDDCEL, PRFONECEL, PREMAIL, PRATIVO, PRCODPLANO, PRVLRMETA,
                           PRCODEXT, PRCODEXTRET, PRRETENCAO, PRCODPVRET, PRSUBSTABELECIDO, PRNRBCO, PRNRAGE, PRNRCONTA,
                           PRCONTADV, PRGERENTERESP, PRURLWEBHOOK, PRAPIKEY, PRURLWEBHOOK2, PRAPIKEY2, PRCODPROMVINC,
                           PRDTCAD, PRUSUCAD, PRDTALT, PRUSUALT)
    VALUES (IFNULL(pCodigoMatriz, 0), pNome, pCNPJ, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF,
            pDDDCom, pFoneCom, pDDDCel, pFoneCel, pEmail, 'S', pCodigoPlano, pValorMeta, pCodigoExterno,
            pCodigoBancoRetencao, pRetencao, pCodigoPVRetencao, pSubstabelecido, pBanco, pAgencia, pConta, pContaDV,
            pGerenteResponsavel, pUrlWebHook, pApiKey, pUrlWebHook2, pApiKey2, IFNULL(pCodigoPromotoraBaseVinculos, 0),
            NOW(), pUsuario, NOW(), pUsuario);
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarPromotora: code first; no CNPJ or plan.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORA_ALTERAR_V8(
    IN pCodigo INT,
    IN pCodigoMatriz INT,
    IN pNome VARCHAR(200),
    IN pCEP VARCHAR(10),
    IN pLogradouro VARCHAR(200),
    IN pNumero VARCHAR(20),
    IN pComplemento VARCHAR(100),
    IN pBairro VARCHAR(100),
    IN pCidade VARCHAR(100),
    IN pUF CHAR(2),
    IN pDDDCom VARCHAR(3),
    IN pFoneCom VARCHAR(20),
    IN pDDDCel VARCHAR(3),
    IN pFoneCel VARCHAR(20),
    IN pEmail VARCHAR(1000),
    IN pValorMeta DECIMAL(15,2),
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoBancoRetencao VARCHAR(50),
    IN pRetencao CHAR(1),
    IN pCodigoPVRetencao INT,
    IN pSubstabelecido CHAR(1),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pUsuario VARCHAR(100),
    IN pGerenteResponsavel VARCHAR(200),
    IN pUrlWebHook VARCHAR(500),
    IN pApiKey VARCHAR(500),
    IN pUrlWebHook2 VARCHAR(500),
    IN pApiKey2 VARCHAR(500),
    IN pCodigoPromotoraBaseVinculos INT)
BEGIN
    UPDATE PROMOTORA
       SET PRCODMAT = IFNULL(pCodigoMatriz, 0),
           PRNOMEPROM = pNome,
           PRCEPCOM = pCEP,
           PRENDCOM = pLogradouro,
           PRNRENDCOM = pNumero,
           PRCMPLTOCOM = pComplemento,
           PRBAICOM = pBairro,
           PRCIDCOM = pCidade,
           PRUFCOM = pUF,
           PRDDDCOM = pDDDCom,
           PRFONECOM = pFoneCom,
           PRDDDCEL = pDDDCel,
           PRFONECEL = pFoneCel,
           PREMAIL = pEmail,
           PRVLRMETA = pValorMeta,
           PRCODEXT = pCodigoExterno,
           PRCODEXTRET = pCodigoBancoRetencao,
           PRRETENCAO = pRetencao,
           PRCODPVRET = pCodigoPVRetencao,
           PRSUBSTABELECIDO = pSubstabelecido,
           PRNRBCO = pBanco,
           PRNRAGE = pAgencia,
           PRNRCONTA = pConta,
           PRCONTADV = pContaDV,
           PRGERENTERESP = pGerenteResponsavel,
           PRURLWEBHOOK = pUrlWebHook,
           PRAPIKEY = pApiKey,
           PRURLWEBHOOK2 = pUrlWebHook2,
           PRAPIKEY2 = pApiKey2,
           PRCODPROMVINC = IFNULL(pCodigoPromotoraBaseVinculos, 0),
           PRDTALT = NOW(),
           PRUSUALT = pUsuario
     WHERE PRCODPROM = pCodigo;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORA_ALTERARSTATUS(
    IN pCodigo INT,
    IN pStatus CHAR(1))
BEGIN
    UPDATE PROMOTORA
       SET PRATIVO = pStatus
     WHERE PRCODPROM = pCodigo;
END //

-- ConsultarPromotora_ListaPaginada ('N': the page of rows, pStartRow 0-based) and _QtdListaPaginada ('S': the
-- count in the OUT slot): the login's promoters, filtered by code (0 = any), part of the name, head office
-- ('' or 0 = any) and status ('' or 'T' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_PAG_USUARIO_V6(
    IN pLogin VARCHAR(100),
    IN pCodigo INT,
    IN pFiltroNome VARCHAR(200),
    IN pCodigoMatriz VARCHAR(20),
    IN pStatus VARCHAR(1),
    IN pSomenteQuantidade CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pQuantidade INT)
BEGIN
    IF pSomenteQuantidade = 'S' THEN
        SELECT COUNT(*) INTO pQuantidade
          FROM PROMOTORA
         WHERE PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED)
                               FROM bpoaceconsig.ORIGEM_USUARIO
                              WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND (IFNULL(pCodigo, 0) = 0 OR PRCODPROM = pCodigo)
           AND PRNOMEPROM LIKE CONCAT('%', IFNULL(pFiltroNome, ''), '%')
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR PRATIVO = pStatus);
    ELSE
        SELECT *
          FROM PROMOTORA
         WHERE PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED)
                               FROM bpoaceconsig.ORIGEM_USUARIO
                              WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
           AND (IFNULL(pCodigo, 0) = 0 OR PRCODPROM = pCodigo)
           AND PRNOMEPROM LIKE CONCAT('%', IFNULL(pFiltroNome, ''), '%')
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR PRATIVO = pStatus)
         ORDER BY PRNOMEPROM, PRCODPROM
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- ConsultarListaPromotoras: promoters in that status.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_LISTA_V5(IN pStatus CHAR(1))
BEGIN
    SELECT PRCODPROM, PRNOMEPROM, PRCNPJ
      FROM PROMOTORA
     WHERE pStatus = 'T' OR PRATIVO = pStatus
     ORDER BY PRNOMEPROM, PRCODPROM;
END //

-- GetDataSetToCSV: the login's promoters.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORA_DATASET_CSV_V3(IN pLogin VARCHAR(100))
BEGIN
    SELECT PRCODPROM, PRNOMEPROM, PRCNPJ, PRCODMAT, PRCIDCOM, PRUFCOM, PREMAIL, PRCODEXT, PRATIVO, PRDTCAD
      FROM PROMOTORA
     WHERE PRCODPROM IN (SELECT CAST(OUCODORIG AS UNSIGNED)
                           FROM bpoaceconsig.ORIGEM_USUARIO
                          WHERE OUPRODUTO = 1 AND OUTPORIG = 'P' AND OULOGIN = pLogin)
     ORDER BY PRNOMEPROM, PRCODPROM;
END //

-- ConsultarPromotora_ComboBox: promoters of head office pCodigoMatriz (0 = any) in that status.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROMOTORACONSULTA_COMBOBOX_V3(
    IN pCodigoMatriz INT,
    IN pStatus CHAR(1))
BEGIN
    SELECT *
      FROM PROMOTORA
     WHERE (pCodigoMatriz = 0 OR PRCODMAT = pCodigoMatriz)
       AND (pStatus = 'T' OR PRATIVO = pStatus)
     ORDER BY PRNOMEPROM, PRCODPROM;
END //

DELIMITER ;
