-- IXTEREN.Consig DispatcherUtil (BoUtil); table PROFISSAO in db/schema.sql. BoUtil.ObterRegistros runs the caller's SQL
-- text as it is (no procedure).
DELIMITER //

-- ObterListaDeProfissao: professions of the occupation nature (ConverterNaturezaOcupacao number).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROFISSOES_LISTA(IN pNaturezaOcupacao INT)
BEGIN
    SELECT PFCODPROF, PFDESCRICAO
      FROM PROFISSAO
     WHERE PFCODCLASSE = pNaturezaOcupacao
     ORDER BY PFDESCRICAO, PFCODPROF;
END //

DELIMITER ;
