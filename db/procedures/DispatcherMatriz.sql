-- IXTEREN.Consig DispatcherMatriz (BoMatriz); table MATRIZ in db/schema.sql. A login sees the head offices of its
-- promoters (PROMOTORA.PRCODMAT of its origins of type 'P', product Consignado 1, in bpoaceconsig.ORIGEM_USUARIO).
DELIMITER //

-- ConsultarMatriz_Codigo
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_CODIGO_V1(IN pCodigo INT)
BEGIN
    SELECT * FROM MATRIZ WHERE MACODMAT = pCodigo;
END //

-- ConsultarDescricaoMatriz: the name in the output slot (NULL when the code does not exist).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_DESCRICAO_V1(IN pCodigo INT, OUT pDescricao VARCHAR(200))
BEGIN
    SELECT MANOMEMAT INTO pDescricao FROM MATRIZ WHERE MACODMAT = pCodigo;
END //

-- ConsultarMatriz_Operador: operator -> manager -> promoter -> head office.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_OPERADOR_V1(IN pCodigoOperador INT)
BEGIN
    SELECT m.*
      FROM OPERADOR o
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
      JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
      JOIN MATRIZ m ON m.MACODMAT = p.PRCODMAT
     WHERE o.OPCODOPE = pCodigoOperador;
END //

-- ConsultarMatriz_Promotora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_PROMOTORA_V1(IN pCodigoPromotora INT)
BEGIN
    SELECT m.*
      FROM PROMOTORA p
      JOIN MATRIZ m ON m.MACODMAT = p.PRCODMAT
     WHERE p.PRCODPROM = pCodigoPromotora;
END //

-- ConsultarMatriz_CNPJ
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_CNPJ_V1(IN pCNPJ VARCHAR(20))
BEGIN
    SELECT * FROM MATRIZ WHERE MACNPJ = pCNPJ ORDER BY MACODMAT;
END //

-- ConsultarMatriz_Usuario: head offices the login sees, in the situation ('T' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_USUARIO_V1(IN pLogin VARCHAR(100), IN pSituacao CHAR(1))
BEGIN
    SELECT m.*
      FROM MATRIZ m
     WHERE (pSituacao = 'T' OR m.MAATIVO = pSituacao)
       AND m.MACODMAT IN (SELECT p.PRCODMAT
                            FROM PROMOTORA p
                            JOIN bpoaceconsig.ORIGEM_USUARIO u ON u.OUCODORIG = p.PRCODPROM
                           WHERE u.OUPRODUTO = 1 AND u.OULOGIN = pLogin AND u.OUTPORIG = 'P')
     ORDER BY m.MANOMEMAT;
END //

-- IncluirMatriz: the new code in the output slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZINCLUIR_V1(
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
    IN pEmail VARCHAR(200),
    IN pAtivo CHAR(1),
    IN pSeparaProdutosPorLoja CHAR(1),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pJ17Usuario VARCHAR(100),
    IN pJ17Senha VARCHAR(200),
    IN pJ17IdCompany VARCHAR(100),
    IN pUsuario VARCHAR(100),
    OUT pCodigo INT)
BEGIN
    INSERT INTO MATRIZ (MANOMEMAT, MACNPJ, MACEPCOM, MAENDCOM, MANRENDCOM, MACMPLTOCOM, MABAICOM, MACIDCOM, MAUFCOM,
                        MADDDCOM, MAFONECOM, MADDDCEL, MAFONECEL, MAEMAIL, MAATIVO, MASEPPRODLOJA, MANRBCO, MANRAGE,
                        MANRCONTA, MACONTADV, MAJ17USER, MAJ17SENHA, MAJ17IDCOMP, MAUSUCAD, MADTCAD, MADTALT)
    VALUES (pNome, pCNPJ, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF,
            pDDDCom, pFoneCom, pDDDCel, pFoneCel, pEmail, pAtivo, pSeparaProdutosPorLoja, pBanco, pAgencia,
            pConta, pContaDV, pJ17Usuario, pJ17Senha, pJ17IdCompany, pUsuario, NOW(), NOW());
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarMatriz (CNPJ and situation are not changed).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZALTERAR_V1(
    IN pCodigo INT,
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
    IN pEmail VARCHAR(200),
    IN pSeparaProdutosPorLoja CHAR(1),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pJ17Usuario VARCHAR(100),
    IN pJ17Senha VARCHAR(200),
    IN pJ17IdCompany VARCHAR(100),
    IN pUsuario VARCHAR(100))
BEGIN
    UPDATE MATRIZ
       SET MANOMEMAT = pNome, MACEPCOM = pCEP, MAENDCOM = pLogradouro, MANRENDCOM = pNumero,
           MACMPLTOCOM = pComplemento, MABAICOM = pBairro, MACIDCOM = pCidade, MAUFCOM = pUF, MADDDCOM = pDDDCom,
           MAFONECOM = pFoneCom, MADDDCEL = pDDDCel, MAFONECEL = pFoneCel, MAEMAIL = pEmail,
           MASEPPRODLOJA = pSeparaProdutosPorLoja, MANRBCO = pBanco, MANRAGE = pAgencia, MANRCONTA = pConta,
           MACONTADV = pContaDV, MAJ17USER = pJ17Usuario, MAJ17SENHA = pJ17Senha, MAJ17IDCOMP = pJ17IdCompany,
           MAUSUALT = pUsuario, MADTALT = NOW()
     WHERE MACODMAT = pCodigo;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZ_ALTERARSTATUS_V1(IN pCodigo INT, IN pAtivo CHAR(1))
BEGIN
    UPDATE MATRIZ SET MAATIVO = pAtivo, MADTALT = NOW() WHERE MACODMAT = pCodigo;
END //

-- ConsultarMatriz_ListaPaginada (pContar 'N': the page, pStartRow counted from 0) and
-- ConsultarMatriz_QtdListaPaginada (pContar 'S': the total in the output slot). Filters: code 0 = any, name and
-- city contain the text ('' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZCONSULTA_PAG_USUARIO_V1(
    IN pLogin VARCHAR(100),
    IN pCodigo INT,
    IN pNome VARCHAR(200),
    IN pCidade VARCHAR(100),
    IN pContar CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pTotal INT)
BEGIN
    IF pContar = 'S' THEN
        SELECT COUNT(*) INTO pTotal
          FROM MATRIZ m
         WHERE (pCodigo = 0 OR m.MACODMAT = pCodigo)
           AND (IFNULL(pNome, '') = '' OR m.MANOMEMAT LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR m.MACIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND m.MACODMAT IN (SELECT p.PRCODMAT
                                FROM PROMOTORA p
                                JOIN bpoaceconsig.ORIGEM_USUARIO u ON u.OUCODORIG = p.PRCODPROM
                               WHERE u.OUPRODUTO = 1 AND u.OULOGIN = pLogin AND u.OUTPORIG = 'P');
    ELSE
        SELECT m.*
          FROM MATRIZ m
         WHERE (pCodigo = 0 OR m.MACODMAT = pCodigo)
           AND (IFNULL(pNome, '') = '' OR m.MANOMEMAT LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR m.MACIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND m.MACODMAT IN (SELECT p.PRCODMAT
                                FROM PROMOTORA p
                                JOIN bpoaceconsig.ORIGEM_USUARIO u ON u.OUCODORIG = p.PRCODPROM
                               WHERE u.OUPRODUTO = 1 AND u.OULOGIN = pLogin AND u.OUTPORIG = 'P')
         ORDER BY m.MANOMEMAT, m.MACODMAT
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- GetDataSetToCSV: the head offices the login sees, with the J17 user and company id (BoMatriz drops them for every
-- customer but Quarelio) and never the J17 password.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_MATRIZ_DATASET_CSV_V1(IN pLogin VARCHAR(100))
BEGIN
    SELECT m.MACODMAT, m.MANOMEMAT, m.MACNPJ, m.MACEPCOM, m.MAENDCOM, m.MANRENDCOM, m.MACMPLTOCOM, m.MABAICOM,
           m.MACIDCOM, m.MAUFCOM, m.MADDDCOM, m.MAFONECOM, m.MADDDCEL, m.MAFONECEL, m.MAEMAIL, m.MAATIVO,
           m.MASEPPRODLOJA, m.MANRBCO, m.MANRAGE, m.MANRCONTA, m.MACONTADV, m.MAJ17USER, m.MAJ17IDCOMP,
           m.MAUSUCAD, m.MADTCAD, m.MAUSUALT, m.MADTALT
      FROM MATRIZ m
     WHERE m.MACODMAT IN (SELECT p.PRCODMAT
                            FROM PROMOTORA p
                            JOIN bpoaceconsig.ORIGEM_USUARIO u ON u.OUCODORIG = p.PRCODPROM
                           WHERE u.OUPRODUTO = 1 AND u.OULOGIN = pLogin AND u.OUTPORIG = 'P')
     ORDER BY m.MACODMAT;
END //

DELIMITER ;
