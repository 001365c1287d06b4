-- IXTEREN.Consig.DAL.DispatcherOrgao (database bpoconsig): an employer's agencies, table ORGAO in db/schema.sql.
-- Status values are TiposConsig.ConverterTipoSituacao codes: 'S', 'N', 'P', and 'T' (any) in filters.
DELIMITER //

-- ConsultarDescricaoOrgao: (code, OUT name).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_DESCRICAO(
    IN pCodigo INT,
    OUT pDescricao VARCHAR(200))
BEGIN
    SELECT ORNOMEORG INTO pDescricao
      FROM ORGAO
     WHERE ORCODORG = pCodigo;
END //

-- IncluirOrgao: the new code comes back in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_INCLUIR(
    IN pCodigoEmpregador INT,
    IN pNome VARCHAR(200),
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoAverbacao VARCHAR(50),
    IN pCodigoExternoRetencao VARCHAR(50),
    IN pCNPJ VARCHAR(20),
    OUT pCodigo INT)
BEGIN
    INSERT INTO ORGAO (ORCODEMPR, ORNOMEORG, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ, ORATIVO, ORDTCAD)
    VALUES (pCodigoEmpregador, pNome, pCodigoExterno, pCodigoAverbacao, pCodigoExternoRetencao, pCNPJ, 'S', NOW());
    SET pCodigo = LAST_INSERT_ID();
END //

-- AlterarOrgao: the employer is not sent, so it does not change.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_ALTERAR_V2(
    IN pCodigo INT,
    IN pNome VARCHAR(200),
    IN pCodigoExterno VARCHAR(50),
    IN pCodigoAverbacao VARCHAR(50),
    IN pCodigoExternoRetencao VARCHAR(50),
    IN pCNPJ VARCHAR(20))
BEGIN
    UPDATE ORGAO
       SET ORNOMEORG = pNome,
           ORCODEXT = pCodigoExterno,
           ORCODAVERB = pCodigoAverbacao,
           ORCODEXTRET = pCodigoExternoRetencao,
           ORCNPJ = pCNPJ
     WHERE ORCODORG = pCodigo;
END //

-- AlterarCNPJ
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CNPJ_ALTERAR_V1(
    IN pCodigo INT,
    IN pCNPJ VARCHAR(20))
BEGIN
    UPDATE ORGAO
       SET ORCNPJ = pCNPJ
     WHERE ORCODORG = pCodigo;
END //

-- ConsultarOrgao_ListaEmpregador: the employer's agencies in that status ('T' = all).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_EMPREGADOR_V3(
    IN pCodigoEmpregador INT,
    IN pStatus CHAR(1))
BEGIN
    SELECT ORCODORG, ORCODEMPR, ORNOMEORG, ORATIVO, ORDTCAD, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ
      FROM ORGAO
     WHERE ORCODEMPR = pCodigoEmpregador
       AND (pStatus = 'T' OR ORATIVO = pStatus)
     ORDER BY ORNOMEORG, ORCODORG;
END //

-- ConsultarOrgao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_V2(IN pCodigo INT)
BEGIN
    SELECT ORCODORG, ORCODEMPR, ORNOMEORG, ORATIVO, ORDTCAD, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ
      FROM ORGAO
     WHERE ORCODORG = pCodigo;
END //

-- ConsultarOrgao_CodigoExterno: the employer's agencies with that external code.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_CODEXT_V4(
    IN pCodigoEmpregador INT,
    IN pCodigoExterno VARCHAR(50))
BEGIN
    SELECT ORCODORG, ORCODEMPR, ORNOMEORG, ORATIVO, ORDTCAD, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ
      FROM ORGAO
     WHERE ORCODEMPR = pCodigoEmpregador
       AND ORCODEXT = pCodigoExterno
     ORDER BY ORCODORG;
END //

-- ConsultarOrgao_CodigoExternoRetencao: any employer.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_CODEXT_RET_V2(IN pCodigoExternoRetencao VARCHAR(50))
BEGIN
    SELECT ORCODORG, ORCODEMPR, ORNOMEORG, ORATIVO, ORDTCAD, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ
      FROM ORGAO
     WHERE ORCODEXTRET = pCodigoExternoRetencao
     ORDER BY ORCODORG;
END //

-- ConsultarOrgaoCodAverb: the employer's agencies with that averbação code.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_CONSULTA_CODAVERB_V3(
    IN pCodigoEmpregador INT,
    IN pCodigoAverbacao VARCHAR(50))
BEGIN
    SELECT ORCODORG, ORCODEMPR, ORNOMEORG, ORATIVO, ORDTCAD, ORCODEXT, ORCODAVERB, ORCODEXTRET, ORCNPJ
      FROM ORGAO
     WHERE ORCODEMPR = pCodigoEmpregador
       AND ORCODAVERB = pCodigoAverbacao
     ORDER BY ORCODORG;
END //

-- AlterarStatus
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORGAO_ALTERAR_V2STATUS(
    IN pCodigo INT,
    IN pStatus CHAR(1))
BEGIN
    UPDATE ORGAO
       SET ORATIVO = pStatus
     WHERE ORCODORG = pCodigo;
END //

DELIMITER ;
