-- IXTEREN.Consig.DAL.DispatcherFormalizacao (database bpoconsig): formalization templates (FORMALIZACAO) and
-- their TAG keys (FORMALIZACAO_TAGS).
DELIMITER //

-- IncluirFormalizacao: the new id comes back in the last (INOUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_INCLUIR(
    IN pNomeFormalizacao VARCHAR(100),
    IN pNomeDocumento VARCHAR(100),
    IN pTipoDocumento VARCHAR(30),
    IN pIDTemplate VARCHAR(100),
    IN pIDPasta VARCHAR(100),
    IN pSelfie CHAR(1),
    IN pDocumentoIdentificacao CHAR(1),
    IN pLiveness CHAR(1),
    IN pLoginUsuario VARCHAR(100),
    IN pDataHora DATETIME,
    INOUT pIDFormalizacao INT)
BEGIN
    INSERT INTO FORMALIZACAO (FRNOMEFORM, FRNOMEDOC, FRTIPODOC, FRIDTEMPLATE, FRIDPASTA, FRSELFIE, FRDOCIDENT,
                              FRLIVENESS, FRUSUCAD, FRDTCAD)
    VALUES (pNomeFormalizacao, pNomeDocumento, pTipoDocumento, pIDTemplate, pIDPasta, pSelfie,
            pDocumentoIdentificacao, pLiveness, pLoginUsuario, pDataHora);
    SET pIDFormalizacao = LAST_INSERT_ID();
END //

-- AlterarFormalizacao (the folder is kept).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_ALTERAR(
    IN pIDFormalizacao INT,
    IN pNomeFormalizacao VARCHAR(100),
    IN pNomeDocumento VARCHAR(100),
    IN pTipoDocumento VARCHAR(30),
    IN pIDTemplate VARCHAR(100),
    IN pSelfie CHAR(1),
    IN pDocumentoIdentificacao CHAR(1),
    IN pLiveness CHAR(1),
    IN pLoginUsuario VARCHAR(100),
    IN pDataHora DATETIME)
BEGIN
    UPDATE FORMALIZACAO
       SET FRNOMEFORM = pNomeFormalizacao, FRNOMEDOC = pNomeDocumento, FRTIPODOC = pTipoDocumento,
           FRIDTEMPLATE = pIDTemplate, FRSELFIE = pSelfie, FRDOCIDENT = pDocumentoIdentificacao,
           FRLIVENESS = pLiveness, FRUSUALT = pLoginUsuario, FRDTALT = pDataHora
     WHERE FRIDFORM = pIDFormalizacao;
END //

-- ConsultarListaFormalizacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_LISTA()
BEGIN
    SELECT FRIDFORM, FRNOMEFORM, FRNOMEDOC, FRTIPODOC, FRIDTEMPLATE, FRIDPASTA, FRSELFIE, FRDOCIDENT, FRLIVENESS,
           FRUSUCAD
      FROM FORMALIZACAO
     ORDER BY FRNOMEFORM, FRIDFORM;
END //

-- ConsultarFormalizacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_CONSULTAR(IN pIDFormalizacao INT)
BEGIN
    SELECT FRIDFORM, FRNOMEFORM, FRNOMEDOC, FRTIPODOC, FRIDTEMPLATE, FRIDPASTA, FRSELFIE, FRDOCIDENT, FRLIVENESS,
           FRUSUCAD
      FROM FORMALIZACAO
     WHERE FRIDFORM = pIDFormalizacao;
END //

-- IncluirFormalizacaoTAG
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_TAGS_INCLUIR(
    IN pIDFormalizacao INT,
    IN pChave VARCHAR(100))
BEGIN
    INSERT INTO FORMALIZACAO_TAGS (FTIDFORM, FTCHAVE) VALUES (pIDFormalizacao, pChave);
END //

-- ExcluirFormalizacaoTAG: an empty key removes every TAG of the template.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_TAGS_EXCLUIR(
    IN pIDFormalizacao INT,
    IN pChave VARCHAR(100))
BEGIN
    DELETE FROM FORMALIZACAO_TAGS
     WHERE FTIDFORM = pIDFormalizacao
       AND (IFNULL(pChave, '') = '' OR FTCHAVE = pChave);
END //

-- ConsultarTAGsFormalizacao
CREATE OR REPLACE PROCEDURE IXTEREN_SP_FORMALIZACAO_TAGS_CONSULTAR(IN pIDFormalizacao INT)
BEGIN
    SELECT FTCHAVE FROM FORMALIZACAO_TAGS WHERE FTIDFORM = pIDFormalizacao ORDER BY FTCHAVE;
END //

DELIMITER ;
