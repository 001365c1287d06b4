-- Log-level rules per endpoint (database bpoaceconsig): IXTEREN.Acesso.BLL.BoLogAPI and
-- IXTEREN.Consig.BLL.SincronizadorRegrasLogLegadas.
DELIMITER //

-- ConsultarRegras ('' = every rule) / ConsultarRegra(name).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PARAMETROS_LOG_CONSULTAR_V5(IN pApi VARCHAR(100))
BEGIN
    SELECT API, NIVEL
      FROM PARAMETROS_LOG
     WHERE pApi = '' OR API = pApi
     ORDER BY API;
END //

-- SincronizadorRegrasLogLegadas: inserts a rule (values: Nivel, Endpoint).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PARAMETROS_LOG_INCLUIR_V2(IN pNivel INT, IN pApi VARCHAR(100))
BEGIN
    INSERT INTO PARAMETROS_LOG (API, NIVEL) VALUES (pApi, pNivel);
END //

-- AlterarNivelRegra: returns the number of rules changed (0 = not registered).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PARAMETROS_LOG_ALTERAR(IN pNivel INT, IN pApi VARCHAR(100))
BEGIN
    UPDATE PARAMETROS_LOG SET NIVEL = pNivel WHERE API = pApi;
    SELECT COUNT(*) AS ALTERADAS FROM PARAMETROS_LOG WHERE API = pApi;
END //

DELIMITER ;
