-- IXTEREN.Consig.DAL.DispatcherControleConsultaMargem (database bpoconsig): daily margin-query quota, rules in
-- COTA_MARGEM_REGRA and the day's queries in COTA_MARGEM_CONSUMO (db/schema.sql). A login is a user through
-- USUARIO (USLOGIN -> USCODUSU).
DELIMITER //

-- ConsultarRegras: the user's rules by layout.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_COTA_MARGEM_REGRAS_CONSULTAR_V1(IN pCodigoUsuario INT)
BEGIN
    SELECT LAYOUT, ATIVA, PERCENTUAL, FRANQUIA
      FROM COTA_MARGEM_REGRA
     WHERE CODUSU = pCodigoUsuario
     ORDER BY LAYOUT;
END //

-- GravarRegra: creates or replaces the user's rule for the layout.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_COTA_MARGEM_REGRA_GRAVAR_V1(
    IN pCodigoUsuario INT, IN pLayout VARCHAR(50), IN pAtiva TINYINT(1), IN pPercentual DECIMAL(5,2), IN pFranquia INT,
    IN pLoginResponsavel VARCHAR(100))
BEGIN
    INSERT INTO COTA_MARGEM_REGRA (CODUSU, LAYOUT, ATIVA, PERCENTUAL, FRANQUIA, LOGINRESP)
    VALUES (pCodigoUsuario, pLayout, pAtiva, pPercentual, pFranquia, pLoginResponsavel)
    ON DUPLICATE KEY UPDATE ATIVA = pAtiva, PERCENTUAL = pPercentual, FRANQUIA = pFranquia, LOGINRESP = pLoginResponsavel;
END //

-- Consumir: counts one query of the login today in the layout. With an active rule of the login's user for the layout
-- the count stops at the rule's daily allowance: then pConsumida comes back 0 and the count and the allowance come
-- back in the last two slots.
CREATE OR REPLACE PROCEDURE IXTEREN_CONSIG_COTA_MARGEM_CONSUMIR_V1(
    IN pLogin VARCHAR(100), IN pLayout VARCHAR(50), OUT pConsumida TINYINT(1), OUT pConsumidas BIGINT, OUT pLimite BIGINT)
BEGIN
    SET pLimite = (SELECT r.FRANQUIA
                     FROM COTA_MARGEM_REGRA r
                     JOIN USUARIO u ON u.USCODUSU = r.CODUSU
                    WHERE u.USLOGIN = pLogin AND r.LAYOUT = pLayout AND r.ATIVA = 1
                    LIMIT 1);
    INSERT INTO COTA_MARGEM_CONSUMO (LOGIN, LAYOUT, DATA, QUANTIDADE) VALUES (pLogin, pLayout, CURDATE(), 0)
    ON DUPLICATE KEY UPDATE QUANTIDADE = QUANTIDADE;
    UPDATE COTA_MARGEM_CONSUMO
       SET QUANTIDADE = QUANTIDADE + 1
     WHERE LOGIN = pLogin AND LAYOUT = pLayout AND DATA = CURDATE()
       AND (pLimite IS NULL OR QUANTIDADE < pLimite);
    SET pConsumida = ROW_COUNT() > 0;
    SET pConsumidas = (SELECT QUANTIDADE FROM COTA_MARGEM_CONSUMO WHERE LOGIN = pLogin AND LAYOUT = pLayout AND DATA = CURDATE());
END //

DELIMITER ;
