-- IXTEREN.Consig DispatcherSeguradora (BoSeguradora); table SEGURADORA in db/schema.sql.
DELIMITER //

-- ConsultarSeguradora / ConsultarSeguradoraCod
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_CONSULTAR_V1(IN pCodigo INT)
BEGIN
    SELECT * FROM SEGURADORA WHERE SGCODSEG = pCodigo;
END //

-- ConsultarListaSeguradora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_LISTA_V1()
BEGIN
    SELECT * FROM SEGURADORA ORDER BY SGNOMESEG, SGCODSEG;
END //

-- ConsultarSeguradora_ListaPaginada: the DAL sends 'N' and a trailing 0 it never reads; the page, pStartRow counted
-- from 0.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_LISTA_PAGINADA_V1(
    IN pContar CHAR(1),
    IN pStartRow INT,
    IN pMaxRows INT,
    IN pTotal INT)
BEGIN
    SELECT SGCODSEG, SGNOMESEG, SGCNPJ, SGNRAPOLICE, SGPRODUTO
      FROM SEGURADORA
     ORDER BY SGNOMESEG, SGCODSEG
     LIMIT pStartRow, pMaxRows;
END //

-- ExcluirSeguradora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_EXCLUIR_V1(IN pCodigo INT)
BEGIN
    DELETE FROM SEGURADORA WHERE SGCODSEG = pCodigo;
END //

-- AlterarSeguradora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_ALTERAR_V2(
    IN pCodigo INT,
    IN pNome VARCHAR(200),
    IN pCNPJ VARCHAR(20),
    IN pApolice VARCHAR(50),
    IN pProduto VARCHAR(200),
    IN pEstipulante VARCHAR(200),
    IN pSecuritizador VARCHAR(200),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pCNPJConta VARCHAR(20),
    IN pNomeConta VARCHAR(200))
BEGIN
    UPDATE SEGURADORA
       SET SGNOMESEG = pNome, SGCNPJ = pCNPJ, SGNRAPOLICE = pApolice, SGPRODUTO = pProduto,
           SGESTIPULANTE = pEstipulante, SGSECURITIZADOR = pSecuritizador, SGNRBCO = pBanco, SGNRAGE = pAgencia,
           SGNRCC = pConta, SGNRCCDV = pContaDV, SGNRCNPJCC = pCNPJConta, SGNOMECC = pNomeConta
     WHERE SGCODSEG = pCodigo;
END //

-- IncluirSeguradora
CREATE OR REPLACE PROCEDURE IXTEREN_SP_SEGURADORA_INCLUIR_V2(
    IN pNome VARCHAR(200),
    IN pCNPJ VARCHAR(20),
    IN pApolice VARCHAR(50),
    IN pProduto VARCHAR(200),
    IN pEstipulante VARCHAR(200),
    IN pSecuritizador VARCHAR(200),
    IN pBanco VARCHAR(10),
    IN pAgencia VARCHAR(10),
    IN pConta VARCHAR(20),
    IN pContaDV VARCHAR(2),
    IN pCNPJConta VARCHAR(20),
    IN pNomeConta VARCHAR(200))
BEGIN
    INSERT INTO SEGURADORA (SGNOMESEG, SGCNPJ, SGNRAPOLICE, SGPRODUTO, SGESTIPULANTE, SGSECURITIZADOR, SGNRBCO,
                            SGNRAGE, SGNRCC, SGNRCCDV, SGNRCNPJCC, SGNOMECC)
    VALUES (pNome, pCNPJ, pApolice, pProduto, pEstipulante, pSecuritizador, pBanco,
            pAgencia, pConta, pContaDV, pCNPJConta, pNomeConta);
END //

DELIMITER ;
