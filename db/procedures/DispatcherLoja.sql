-- IXTEREN.Consig DispatcherLoja (BoLoja); tables LOJA and LOJA_PRODUTO in db/schema.sql. A store's promoter is its
-- operator's manager's (LOJA -> OPERADOR -> GERENTE.GECODPROM). A login sees the stores of its promoters (origins of
-- type 'P', product Consignado 1, in bpoaceconsig.ORIGEM_USUARIO).
DELIMITER //

-- ConsultarLoja_Codigo
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_CODIGO_V1(IN pCodigo INT)
BEGIN
    SELECT * FROM LOJA WHERE LOCODLOJA = pCodigo;
END //

-- ConsultarDescricaoLoja: the name in the output slot (NULL when the code does not exist).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_DESCRICAO_V1(IN pCodigo INT, OUT pDescricao VARCHAR(200))
BEGIN
    SELECT LONOMELOJA INTO pDescricao FROM LOJA WHERE LOCODLOJA = pCodigo;
END //

-- ConsultarLoja_CNPJ
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_CNPJ_V1(IN pCNPJ VARCHAR(20))
BEGIN
    SELECT * FROM LOJA WHERE LOCNPJ = pCNPJ ORDER BY LOCODLOJA;
END //

-- ConsultarLojasRetencaoPropria: the promoter's stores with the retention type given ('P').
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_RETENCAO_PROPRIA_V1(IN pCodigoPromotora INT, IN pTipoRetencao CHAR(1))
BEGIN
    SELECT l.*
      FROM LOJA l
      JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE g.GECODPROM = pCodigoPromotora
       AND l.LOTPRET = pTipoRetencao
     ORDER BY l.LONOMELOJA;
END //

-- ConsultarLoja_Usuario: stores of the operator (0 = every operator) the login sees, in the situation ('T' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_USUARIO_V1(
    IN pCodigoOperador INT,
    IN pLogin VARCHAR(100),
    IN pSituacao CHAR(1))
BEGIN
    SELECT l.*
      FROM LOJA l
      JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE (pCodigoOperador = 0 OR l.LOCODOPE = pCodigoOperador)
       AND (pSituacao = 'T' OR l.LOATIVO = pSituacao)
       AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY l.LONOMELOJA;
END //

-- ConsultarLojaProdutos_Operador: the operator's stores that have products (LOJA_PRODUTO), as the login sees them.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_PRODUTOS_OPERADOR_V1(IN pCodigoOperador INT, IN pLogin VARCHAR(100))
BEGIN
    SELECT l.*
      FROM LOJA l
      JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE l.LOCODOPE = pCodigoOperador
       AND EXISTS (SELECT 1 FROM LOJA_PRODUTO lp WHERE lp.LPCODLOJA = l.LOCODLOJA)
       AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY l.LONOMELOJA;
END //

-- ConsultarLojaProdutos_Usuario: stores that have products (LOJA_PRODUTO) the login sees, of the promoter
-- (0 = every promoter).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_PRODUTOS_USUARIO_V1(IN pLogin VARCHAR(100), IN pCodigoPromotora INT)
BEGIN
    SELECT l.*
      FROM LOJA l
      JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE (pCodigoPromotora = 0 OR g.GECODPROM = pCodigoPromotora)
       AND EXISTS (SELECT 1 FROM LOJA_PRODUTO lp WHERE lp.LPCODLOJA = l.LOCODLOJA)
       AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY l.LONOMELOJA;
END //

-- IncluirLoja: the new code in the output slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJAINCLUIR_V1(
    IN pCodigoOperador INT,
    IN pNome VARCHAR(200),
    IN pTipoPessoa CHAR(1),
    IN pCNPJ VARCHAR(20),
    IN pPorte VARCHAR(50),
    IN pSituacaoCadastral VARCHAR(50),
    IN pObservacao VARCHAR(1000),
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
    IN pNomeBeneficiario VARCHAR(200),
    IN pCGCBeneficiario VARCHAR(20),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pAgenciaDV VARCHAR(2),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pScore CHAR(1),
    IN pCodigoPlano INT,
    IN pBalcao CHAR(1),
    IN pBloqueiaNaoPerturbe CHAR(1),
    IN pTipoRetencao CHAR(1),
    IN pCodigoLojaRetencao INT,
    IN pCRECI INT,
    IN pUsuario VARCHAR(100),
    OUT pCodigo INT)
BEGIN
    INSERT INTO LOJA (LOCODOPE, LONOMELOJA, LOTPPESSOA, LOCNPJ, LOPORTE, LOSITCAD, LOOBS, LOCEPCOM, LOENDCOM,
                      LONRENDCOM, LOCMPLTOCOM, LOBAICOM, LOCIDCOM, LOUFCOM, LODDDCOM, LOFONECOM, LODDDCEL, LOFONECEL,
                      LOEMAIL, LOATIVO, LONOMEBENEF, LOCGCBENEF, LONRBCO, LONRAGE, LOAGEDV, LONRCONTA, LOCONTADV,
                      LOSCORE, LOCODPLANO, LOBALCAO, LOBLOQNP, LOTPRET, LOCODLOJARET, LOCRECI,
                      LOUSUCAD, LODTCAD, LODTALT)
    VALUES (pCodigoOperador, pNome, pTipoPessoa, pCNPJ, pPorte, pSituacaoCadastral, pObservacao, pCEP, pLogradouro,
            pNumero, pComplemento, pBairro, pCidade, pUF, pDDDCom, pFoneCom, pDDDCel, pFoneCel,
            pEmail, pAtivo, pNomeBeneficiario, pCGCBeneficiario, pBanco, pAgencia, pAgenciaDV, pConta, pContaDV,
            pScore, pCodigoPlano, pBalcao, pBloqueiaNaoPerturbe, pTipoRetencao, pCodigoLojaRetencao, pCRECI,
            pUsuario, NOW(), NOW());
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarLoja (person type, CNPJ and situation are not changed).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJAALTERAR_V1(
    IN pCodigo INT,
    IN pCodigoOperador INT,
    IN pNome VARCHAR(200),
    IN pPorte VARCHAR(50),
    IN pSituacaoCadastral VARCHAR(50),
    IN pObservacao VARCHAR(1000),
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
    IN pNomeBeneficiario VARCHAR(200),
    IN pCGCBeneficiario VARCHAR(20),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pAgenciaDV VARCHAR(2),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pScore CHAR(1),
    IN pCodigoPlano INT,
    IN pBalcao CHAR(1),
    IN pBloqueiaNaoPerturbe CHAR(1),
    IN pTipoRetencao CHAR(1),
    IN pCodigoLojaRetencao INT,
    IN pCRECI INT,
    IN pUsuario VARCHAR(100))
BEGIN
    UPDATE LOJA
       SET LOCODOPE = pCodigoOperador, LONOMELOJA = pNome, LOPORTE = pPorte, LOSITCAD = pSituacaoCadastral,
           LOOBS = pObservacao, LOCEPCOM = pCEP, LOENDCOM = pLogradouro, LONRENDCOM = pNumero,
           LOCMPLTOCOM = pComplemento, LOBAICOM = pBairro, LOCIDCOM = pCidade, LOUFCOM = pUF, LODDDCOM = pDDDCom,
           LOFONECOM = pFoneCom, LODDDCEL = pDDDCel, LOFONECEL = pFoneCel, LOEMAIL = pEmail,
           LONOMEBENEF = pNomeBeneficiario, LOCGCBENEF = pCGCBeneficiario, LONRBCO = pBanco, LONRAGE = pAgencia,
           LOAGEDV = pAgenciaDV, LONRCONTA = pConta, LOCONTADV = pContaDV, LOSCORE = pScore,
           LOCODPLANO = pCodigoPlano, LOBALCAO = pBalcao, LOBLOQNP = pBloqueiaNaoPerturbe, LOTPRET = pTipoRetencao,
           LOCODLOJARET = pCodigoLojaRetencao, LOCRECI = pCRECI, LOUSUALT = pUsuario, LODTALT = NOW()
     WHERE LOCODLOJA = pCodigo;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJA_ALTERARSTATUS_V1(IN pCodigo INT, IN pAtivo CHAR(1))
BEGIN
    UPDATE LOJA SET LOATIVO = pAtivo, LODTALT = NOW() WHERE LOCODLOJA = pCodigo;
END //

-- ConsultarLoja_ListaPaginada (pContar 'N': the page, pStartRow counted from 0) and ConsultarLoja_QtdListaPaginada
-- (pContar 'S': the total in the output slot). Filters: code 0 = any; CPF/CNPJ equal ('' = any); name and city
-- contain the text ('' = any); matrix / promoter / manager / operator code ('' or '0' = any); situation '' or
-- 'T' = any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJACONSULTA_PAG_USUARIO_V1(
    IN pLogin VARCHAR(100),
    IN pCodigo INT,
    IN pCpfCnpj VARCHAR(20),
    IN pNome VARCHAR(200),
    IN pCidade VARCHAR(100),
    IN pCodigoMatriz VARCHAR(20),
    IN pCodigoPromotora VARCHAR(20),
    IN pCodigoGerente VARCHAR(20),
    IN pCodigoOperador VARCHAR(20),
    IN pStatus VARCHAR(1),
    IN pContar CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    OUT pTotal INT)
BEGIN
    IF pContar = 'S' THEN
        SELECT COUNT(*) INTO pTotal
          FROM LOJA l
          JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
          JOIN GERENTE g ON g.GECODGER = o.OPCODGER
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR l.LOCODLOJA = pCodigo)
           AND (IFNULL(pCpfCnpj, '') = '' OR l.LOCNPJ = pCpfCnpj)
           AND (IFNULL(pNome, '') = '' OR l.LONOMELOJA LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR l.LOCIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR p.PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pCodigoPromotora, '') IN ('', '0') OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pCodigoGerente, '') IN ('', '0') OR o.OPCODGER = pCodigoGerente)
           AND (IFNULL(pCodigoOperador, '') IN ('', '0') OR l.LOCODOPE = pCodigoOperador)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR l.LOATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P');
    ELSE
        SELECT l.*
          FROM LOJA l
          JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
          JOIN GERENTE g ON g.GECODGER = o.OPCODGER
          LEFT JOIN PROMOTORA p ON p.PRCODPROM = g.GECODPROM
         WHERE (pCodigo = 0 OR l.LOCODLOJA = pCodigo)
           AND (IFNULL(pCpfCnpj, '') = '' OR l.LOCNPJ = pCpfCnpj)
           AND (IFNULL(pNome, '') = '' OR l.LONOMELOJA LIKE CONCAT('%', pNome, '%'))
           AND (IFNULL(pCidade, '') = '' OR l.LOCIDCOM LIKE CONCAT('%', pCidade, '%'))
           AND (IFNULL(pCodigoMatriz, '') IN ('', '0') OR p.PRCODMAT = pCodigoMatriz)
           AND (IFNULL(pCodigoPromotora, '') IN ('', '0') OR g.GECODPROM = pCodigoPromotora)
           AND (IFNULL(pCodigoGerente, '') IN ('', '0') OR o.OPCODGER = pCodigoGerente)
           AND (IFNULL(pCodigoOperador, '') IN ('', '0') OR l.LOCODOPE = pCodigoOperador)
           AND (IFNULL(pStatus, '') IN ('', 'T') OR l.LOATIVO = pStatus)
           AND g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                                WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
         ORDER BY l.LONOMELOJA, l.LOCODLOJA
         LIMIT pStartRow, pMaxRows;
    END IF;
END //

-- GetDataSetToCSV: the stores the login sees.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOJA_DATASET_CSV_V1(IN pLogin VARCHAR(100))
BEGIN
    SELECT l.*
      FROM LOJA l
      JOIN OPERADOR o ON o.OPCODOPE = l.LOCODOPE
      JOIN GERENTE g ON g.GECODGER = o.OPCODGER
     WHERE g.GECODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
     ORDER BY l.LOCODLOJA;
END //

DELIMITER ;
