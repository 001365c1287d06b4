-- IXTEREN.Acesso.BLL.BoParametrosJson (database bpoaceconsig).
DELIMITER //

-- ConsultarParametroJson: the row of that name (none when not registered).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PARAMETROSJSON_CONSULTAR(IN pNome VARCHAR(100))
BEGIN
    SELECT PJNOME, PJVALOR
      FROM PARAMETROSJSON
     WHERE PJNOME = pNome;
END //

DELIMITER ;
