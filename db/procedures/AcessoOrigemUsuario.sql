-- IXTEREN.Acesso.BLL.BoOrigemUsuario (database bpoaceconsig).
DELIMITER //

-- ConsultarOrigens_Usuario: values (product, origin type code, login, situation code); '' type or situation = any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_ORIGEM_USUARIO_CONSULTAR(
    IN pProduto INT,
    IN pTipoOrigem CHAR(1),
    IN pLogin VARCHAR(100),
    IN pSituacao CHAR(1))
BEGIN
    SELECT OUCODORIG, OUDESCRICAO, OUTPORIG, OUSITUACAO
      FROM ORIGEM_USUARIO
     WHERE OUPRODUTO = pProduto
       AND OULOGIN = pLogin
       AND (pTipoOrigem = '' OR OUTPORIG = pTipoOrigem)
       AND (pSituacao = '' OR OUSITUACAO = pSituacao)
     ORDER BY OUID;
END //

DELIMITER ;
