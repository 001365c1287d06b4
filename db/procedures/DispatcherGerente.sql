-- IXTEREN.Consig DispatcherGerente (BoGerente); table GERENTE in db/schema.sql. A login sees the managers of its
-- promoters (origins of type 'P', product Consignado 1, in bpoaceconsig.ORIGEM_USUARIO).
DELIMITER //

-- ConsultarGerente_Codigo
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTECONSULTA_CODIGO(IN pCodigo INT)
BEGIN
    SELECT * FROM GERENTE WHERE GECODGER = pCodigo;
END //

-- ConsultarDescricaoGerente: the name in the output slot (NULL when the code does not exist).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTECONSULTA_DESCRICAO(IN pCodigo INT, OUT pDescricao VARCHAR(200))
BEGIN
    SELECT GENOMEGER INTO pDescricao FROM GERENTE WHERE GECODGER = pCodigo;
END //

-- ConsultarGerente_CPF
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTECONSULTA_CPF_V2(IN pCPF VARCHAR(14))
BEGIN
    SELECT * FROM GERENTE WHERE GECPF = pCPF ORDER BY GECODGER;
END //

-- ConsultarGerente_Usuario: managers of the promoter (0 = every promoter) the login sees, in the situation
-- ('T' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTECONSULTA_USUARIO(
    IN pCodigoPromotora INT,
    IN pLogin VARCHAR(100),
    IN pSituacao CHAR(1))
BEGIN
    SELECT g.*
      FROM GERENTE g
     WHERE (pCodigoPromotora = 0 OR g.GECODPROM = pCodigoPromotora)
       AND (pSituacao = 'T' OR g.GEATIVO = pSituacao)
       AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY g.GENOMEGER;
END //

-- IncluirGerente: the new code in the output slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTEINCLUIR_V2(
    IN pCodigoPromotora INT,
    IN pNome VARCHAR(200),
    IN pCPF VARCHAR(14),
    IN pAtivo CHAR(1),
    IN pNumeroCertificacao VARCHAR(50),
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
    IN pEmail VARCHAR(200),
    IN pUsuario VARCHAR(100),
    OUT pCodigo INT)
BEGIN
    INSERT INTO GERENTE (GECODPROM, GENOMEGER, GECPF, GEATIVO, GENROCERT, GECEPCOM, GEENDCOM, GENRENDCOM, GECMPLTOCOM,
                         GEBAICOM, GECIDCOM, GEUFCOM, GEDDDCOM, GEFONECOM, GEDDDCEL, GEFONECEL, GEEMAIL,
                         GEUSUCAD, GEDTCAD, GEDTALT)
    VALUES (pCodigoPromotora, pNome, pCPF, pAtivo, pNumeroCertificacao, pCEP, pLogradouro, pNumero, pComplemento,
            pBairro, pCidade, pUF, pDDDCom, pFoneCom, pDDDCel, pFoneCel, pEmail,
            pUsuario, NOW(), NOW());
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarGerente (the CPF is not changed).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTEALTERAR(
    IN pCodigo INT,
    IN pCodigoPromotora INT,
    IN pNome VARCHAR(200),
    IN pAtivo CHAR(1),
    IN pNumeroCertificacao VARCHAR(50),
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
    IN pEmail VARCHAR(200),
    IN pUsuario VARCHAR(100))
BEGIN
    UPDATE GERENTE
       SET GECODPROM = pCodigoPromotora, GENOMEGER = pNome, GEATIVO = pAtivo, GENROCERT = pNumeroCertificacao,
           GECEPCOM = pCEP, GEENDCOM = pLogradouro, GENRENDCOM = pNumero, GECMPLTOCOM = pComplemento,
           GEBAICOM = pBairro, GECIDCOM = pCidade, GEUFCOM = pUF, GEDDDCOM = pDDDCom, GEFONECOM = pFoneCom,
           GEDDDCEL = pDDDCel, GEFONECEL = pFoneCel, GEEMAIL = pEmail, GEUSUALT = pUsuario, GEDTALT = NOW()
     WHERE GECODGER = pCodigo;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTE_ALTERARSTATUS(IN pCodigo INT, IN pAtivo CHAR(1))
BEGIN
    UPDATE GERENTE SET GEATIVO = pAtivo, GEDTALT = NOW() WHERE GECODGER = pCodigo;
END //

-- ConsultarGerente_ListaPaginada (pContar 'N': the page, pStartRow counted from 0) and
-- ConsultarGerente_QtdListaPaginada (pContar 'S': the total in the output slot). Filters: code / matrix / promoter
-- 0 = any, name and city contain the text ('' = any), situation '' or 'T' = any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTECONSULTA_PAG_USUARIO(
    IN pLogin VARCHAR(100),
    IN pCodigo INT,
    IN pNome VARCHAR(200),
    IN pCidade VARCHAR(100),
    IN pCodigoMatriz INT,
    IN pCodigoPromotora INT,
    IN pStatus VARCHAR(1),
    IN pContar CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pTotal INT)
BEGIN
    IF pContar = 'S' THEN
        SELECT COUNT(*) INTO pTotal
          FROM GERENTE g
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR g.GECODGER = pCodigo)
           AND (IFNULL(pNome, '') = '' OR g.GENOMEGER LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR g.GECIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (pCodigoMatriz = 0 OR p.PRCODMAT = pCodigoMatriz)
           AND (pCodigoPromotora = 0 OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR g.GEATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P');
    ELSE
        SELECT g.*
          FROM GERENTE g
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR g.GECODGER = pCodigo)
           AND (IFNULL(pNome, '') = '' OR g.GENOMEGER LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR g.GECIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (pCodigoMatriz = 0 OR p.PRCODMAT = pCodigoMatriz)
           AND (pCodigoPromotora = 0 OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR g.GEATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
         ORDER BY g.GENOMEGER, g.GECODGER
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- GetDataSetToCSV: the managers the login sees.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_GERENTE_DATASET_CSV_V1(IN pLogin VARCHAR(100))
BEGIN
    SELECT g.*
      FROM GERENTE g
     WHERE g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY g.GECODGER;
END //

DELIMITER ;
