-- IXTEREN.Consig DispatcherProfissoes (BoProfissao through IProfissaoService / IDispatcherProfissoes); table PROFISSAO
-- in db/schema.sql. DispatcherUtil's list (BoUtil.ObterListaDeProfissao) is in DispatcherUtil.sql.
DELIMITER //

-- ObterListaDeProfissao: professions of the occupation nature (ConverterNaturezaOcupacao number).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROFISSOES_LISTA_V1(IN pNaturezaOcupacao INT)
BEGIN
    SELECT PFCODPROF, PFCODCLASSE, PFCODIGO, PFDESCRICAO, PFIDEXT
      FROM PROFISSAO
     WHERE PFCODCLASSE = pNaturezaOcupacao
     ORDER BY PFDESCRICAO, PFCODPROF;
END //

-- IncluirProfissao: the new id in the output slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROFISSAO_INCLUIR_V1(
    IN pNaturezaOcupacao INT,
    IN pDescricao VARCHAR(200),
    IN pIdExterno VARCHAR(100),
    IN pCodigo VARCHAR(50),
    OUT pId INT)
BEGIN
    INSERT INTO PROFISSAO (PFCODCLASSE, PFDESCRICAO, PFIDEXT, PFCODIGO)
    VALUES (pNaturezaOcupacao, pDescricao, pIdExterno, pCodigo);
    SET pId = LAST_INSERT_ID();
END //

-- Consultar (id, NULL) / ConsultarPorIdExterno (0, external id).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROFISSAO_CONSULTAR_V1(IN pId INT, IN pIdExterno VARCHAR(100))
BEGIN
    SELECT PFCODPROF, PFCODCLASSE, PFCODIGO, PFDESCRICAO, PFIDEXT
      FROM PROFISSAO
     WHERE PFCODPROF = pId OR PFIDEXT = pIdExterno
     ORDER BY PFCODPROF;
END //

DELIMITER ;
