-- IXTEREN.Consig DispatcherOperador (BoOperador); table OPERADOR in db/schema.sql. Rows carry the manager's promoter
-- (GECODPROM). A login sees the operators of its promoters (origins of type 'P', product Consignado 1, in
-- bpoaceconsig.ORIGEM_USUARIO).
DELIMITER //

-- ConsultarOperador_Codigo
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORCONSULTA_CODIGO_V3(IN pCodigo INT)
BEGIN
    SELECT o.*, g.GECODPROM
      FROM OPERADOR o
      LEFT JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE o.OPCODOPE = pCodigo;
END //

-- ConsultarDescricaoOperador: the name in the output slot (NULL when the code does not exist).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORCONSULTA_DESCRICAO(IN pCodigo INT, OUT pDescricao VARCHAR(200))
BEGIN
    SELECT OPNOMEOPE INTO pDescricao FROM OPERADOR WHERE OPCODOPE = pCodigo;
END //

-- ConsultarOperador_CPF
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORCONSULTA_CPF_V3(IN pCPF VARCHAR(14))
BEGIN
    SELECT o.*, g.GECODPROM
      FROM OPERADOR o
      LEFT JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE o.OPCPF = pCPF
     ORDER BY o.OPCODOPE;
END //

-- ConsultarOperador_Usuario: operators of the manager (0 = every manager) the login sees, in the situation
-- ('T' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORCONSULTA_USUARIO_V3(
    IN pCodigoGerente INT,
    IN pLogin VARCHAR(100),
    IN pSituacao CHAR(1))
BEGIN
    SELECT o.*, g.GECODPROM
      FROM OPERADOR o
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE (pCodigoGerente = 0 OR o.OPCODGER = pCodigoGerente)
       AND (pSituacao = 'T' OR o.OPATIVO = pSituacao)
       AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY o.OPNOMEOPE;
END //

-- IncluirOperador: the new code in the output slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORINCLUIR_V2(
    IN pCodigoGerente INT,
    IN pNome VARCHAR(200),
    IN pCPF VARCHAR(14),
    IN pNumeroCertificacao VARCHAR(50),
    IN pDataVencimentoCertificado DATETIME,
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
    IN pAtivo CHAR(1),
    IN pCodigoBanco VARCHAR(20),
    IN pUsuario VARCHAR(100),
    OUT pCodigo INT)
BEGIN
    INSERT INTO OPERADOR (OPCODGER, OPNOMEOPE, OPCPF, OPNROCERT, OPDTEXPCERT, OPCEPCOM, OPENDCOM, OPNRENDCOM,
                          OPCMPLTOCOM, OPBAICOM, OPCIDCOM, OPUFCOM, OPDDDCOM, OPFONECOM, OPDDDCEL, OPFONECEL, OPEMAIL,
                          OPATIVO, OPCODEXT, OPUSUCAD, OPDTCAD, OPDTALT)
    VALUES (pCodigoGerente, pNome, pCPF, pNumeroCertificacao, pDataVencimentoCertificado, pCEP, pLogradouro, pNumero,
            pComplemento, pBairro, pCidade, pUF, pDDDCom, pFoneCom, pDDDCel, pFoneCel, pEmail,
            pAtivo, pCodigoBanco, pUsuario, NOW(), NOW());
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarOperador (the CPF is not changed).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORALTERAR_V2(
    IN pCodigo INT,
    IN pCodigoGerente INT,
    IN pNome VARCHAR(200),
    IN pNumeroCertificacao VARCHAR(50),
    IN pDataVencimentoCertificado DATETIME,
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
    IN pAtivo CHAR(1),
    IN pCodigoBanco VARCHAR(20),
    IN pUsuario VARCHAR(100))
BEGIN
    UPDATE OPERADOR
       SET OPCODGER = pCodigoGerente, OPNOMEOPE = pNome, OPNROCERT = pNumeroCertificacao,
           OPDTEXPCERT = pDataVencimentoCertificado, OPCEPCOM = pCEP, OPENDCOM = pLogradouro, OPNRENDCOM = pNumero,
           OPCMPLTOCOM = pComplemento, OPBAICOM = pBairro, OPCIDCOM = pCidade, OPUFCOM = pUF, OPDDDCOM = pDDDCom,
           OPFONECOM = pFoneCom, OPDDDCEL = pDDDCel, OPFONECEL = pFoneCel, OPEMAIL = pEmail, OPATIVO = pAtivo,
           OPCODEXT = pCodigoBanco, OPUSUALT = pUsuario, OPDTALT = NOW()
     WHERE OPCODOPE = pCodigo;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADOR_ALTERARSTATUS(IN pCodigo INT, IN pAtivo CHAR(1))
BEGIN
    UPDATE OPERADOR SET OPATIVO = pAtivo, OPDTALT = NOW() WHERE OPCODOPE = pCodigo;
END //

-- ConsultarOperador_ListaPaginada (pContar 'N': the page, pStartRow counted from 0) and
-- ConsultarOperador_QtdListaPaginada (pContar 'S': the total in the output slot). Filters: code 0 = any; CPF equal
-- ('' = any); name and city contain the text ('' = any); matrix / promoter / manager code ('' or '0' = any);
-- situation '' or 'T' = any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADORCONSULTA_PAG_USUARIO_V3(
    IN pLogin VARCHAR(100),
    IN pCodigo INT,
    IN pCPF VARCHAR(14),
    IN pNome VARCHAR(200),
    IN pCidade VARCHAR(100),
    IN pCodigoMatriz VARCHAR(20),
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoGerente VARCHAR(20),
    IN pStatus VARCHAR(1),
    IN pContar CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pTotal INT)
BEGIN
    IF pContar = 'S' THEN
        SELECT COUNT(*) INTO pTotal
          FROM OPERADOR o
          JOIN GERENTE g ON g.GECODGER = o.OPCODGER
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR o.OPCODOPE = pCodigo)
           AND (IFNULL(pCPF, '') = '' OR o.OPCPF = pCPF)
           AND (IFNULL(pNome, '') = '' OR o.OPNOMEOPE LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR o.OPCIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR p.PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pCodigoPromotora, '') IN ('', '0') OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pCodigoGerente, '') IN ('', '0') OR o.OPCODGER = pCodigoGerente)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR o.OPATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P');
    ELSE
        SELECT o.*, g.GECODPROM
          FROM OPERADOR o
          JOIN GERENTE g ON g.GECODGER = o.OPCODGER
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR o.OPCODOPE = pCodigo)
           AND (IFNULL(pCPF, '') = '' OR o.OPCPF = pCPF)
           AND (IFNULL(pNome, '') = '' OR o.OPNOMEOPE LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR o.OPCIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR p.PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pCodigoPromotora, '') IN ('', '0') OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pCodigoGerente, '') IN ('', '0') OR o.OPCODGER = pCodigoGerente)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR o.OPATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
         ORDER BY o.OPNOMEOPE, o.OPCODOPE
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- GetDataSetToCSV: the operators the login sees.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_OPERADOR_DATASET_CSV_V2(IN pLogin VARCHAR(100))
BEGIN
    SELECT o.*
      FROM OPERADOR o
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY o.OPCODOPE;
END //

DELIMITER ;
