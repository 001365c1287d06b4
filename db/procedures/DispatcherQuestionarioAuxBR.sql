-- IXTEREN.Consig DispatcherQuestionarioAuxBR (BoQuestionarioAuxBR); table PROPOSTA_QUESTIONARIO in db/schema.sql.
DELIMITER //

-- IncluirQuestionario: answers 'S'/'N', the login and the moment sent by the DAL.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_QUESTIONARIO_INCLUIR(
    IN pNumeroProposta INT,
    IN pResp1 CHAR(1), IN pResp2 CHAR(1), IN pResp3 CHAR(1), IN pResp4 CHAR(1),
    IN pResp5 CHAR(1), IN pResp6 CHAR(1), IN pResp7 CHAR(1),
    IN pLogin VARCHAR(100),
    IN pData DATETIME)
BEGIN
    INSERT INTO PROPOSTA_QUESTIONARIO (PQNRPROP, PQRESP1, PQRESP2, PQRESP3, PQRESP4, PQRESP5, PQRESP6, PQRESP7,
                                       PQUSUCAD, PQDTCAD)
    VALUES (pNumeroProposta, pResp1, pResp2, pResp3, pResp4, pResp5, pResp6, pResp7, pLogin, pData);
END //

-- AlterarQuestionario
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_QUESTIONARIO_ALTERAR(
    IN pNumeroProposta INT,
    IN pResp1 CHAR(1), IN pResp2 CHAR(1), IN pResp3 CHAR(1), IN pResp4 CHAR(1),
    IN pResp5 CHAR(1), IN pResp6 CHAR(1), IN pResp7 CHAR(1),
    IN pLogin VARCHAR(100),
    IN pData DATETIME)
BEGIN
    UPDATE PROPOSTA_QUESTIONARIO
       SET PQRESP1 = pResp1, PQRESP2 = pResp2, PQRESP3 = pResp3, PQRESP4 = pResp4, PQRESP5 = pResp5,
           PQRESP6 = pResp6, PQRESP7 = pResp7, PQUSUALT = pLogin, PQDTALT = pData
     WHERE PQNRPROP = pNumeroProposta;
END //

-- ConsultarQuestionario
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_QUESTIONARIO_CONSULTAR(IN pNumeroProposta INT)
BEGIN
    SELECT PQNRPROP, PQRESP1, PQRESP2, PQRESP3, PQRESP4, PQRESP5, PQRESP6, PQRESP7
      FROM PROPOSTA_QUESTIONARIO
     WHERE PQNRPROP = pNumeroProposta;
END //

DELIMITER ;
