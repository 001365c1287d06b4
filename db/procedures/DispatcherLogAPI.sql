-- IXTEREN.Consig.DAL.DispatcherLogAPI (database bpoconsig): API call log of a proposal (LOGAPI).
DELIMITER //

-- BoLogAPI.IncluirLogAPI
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPI_INCLUIR(
    IN pNumeroProposta INT,
    IN pMetodoAPI INT,
    IN pLoginUsuario VARCHAR(100),
    IN pDataHora DATETIME,
    IN pXML LONGTEXT)
BEGIN
    INSERT INTO LOGAPI (LANRPROP, LAMETODO, LALOGIN, LADATA, LAXML)
    VALUES (pNumeroProposta, pMetodoAPI, pLoginUsuario, pDataHora, pXML);
END //

DELIMITER ;

-- External API requests / responses (LOGAPIEXT_REQUEST, LOGAPIEXT_RESPONSE), incoming webhooks (LOG_WEBHOOK) and the
-- legacy log-level rules of this database (PARAMETROS_LOG); tables in db/schema.sql.
DELIMITER //

-- GerarIDRequest: reserves an empty request row; its id is the command's result.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_GERAR_ID_V1()
BEGIN
    INSERT INTO LOGAPIEXT_REQUEST (LANRPROP) VALUES (0);
    SELECT LAST_INSERT_ID() AS LAIDREQ;
END //

-- The NLog DatabaseTarget of BoLogAPI.RetornaConfiguracoesDatabase: fills the request row reserved by GerarIDRequest.
-- Bound by name (the target's parameters IDREQ, NRPROP, ENDPOINT, METODO, DTREQUEST, USUMSGENVIADA, BODY); NLog sends
-- the rendered texts.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_REQUEST_ATUALIZAR_V2(
    IN IDREQ INT, IN NRPROP INT, IN ENDPOINT VARCHAR(500), IN METODO VARCHAR(10), IN DTREQUEST DATETIME,
    IN USUMSGENVIADA VARCHAR(100), IN BODY LONGTEXT)
BEGIN
    UPDATE LOGAPIEXT_REQUEST
       SET LANRPROP = NRPROP, LAENDPOINT = ENDPOINT, LAMETODO = METODO, LADTREQUEST = DTREQUEST,
           LAUSUMSGENVIADA = USUMSGENVIADA, LABODY = BODY
     WHERE LAIDREQ = IDREQ;
END //

-- IncluirLogRequest: the new request id goes back in the last (OUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_REQUEST_INCLUIR(
    IN pNumeroProposta INT, IN pEndPoint VARCHAR(500), IN pMetodo VARCHAR(10), IN pDataHora DATETIME,
    IN pLoginUsuario VARCHAR(100), IN pBody LONGTEXT, OUT pIdRequisicao INT)
BEGIN
    INSERT INTO LOGAPIEXT_REQUEST (LANRPROP, LAENDPOINT, LAMETODO, LADTREQUEST, LAUSUMSGENVIADA, LABODY)
    VALUES (pNumeroProposta, pEndPoint, pMetodo, pDataHora, pLoginUsuario, pBody);
    SET pIdRequisicao = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_RESPONSE_INCLUIR(
    IN pIdRequisicao INT, IN pDataHora DATETIME, IN pStatusCode INT, IN pBody LONGTEXT)
BEGIN
    INSERT INTO LOGAPIEXT_RESPONSE (LAIDREQ, LADTRET, LASTATUS, LABODY)
    VALUES (pIdRequisicao, pDataHora, pStatusCode, pBody);
END //

-- ConsultarLogApiExterna: the requests of the period (by day) with their latest response; '' endpoint and proposal 0
-- filter nothing, the endpoint matches any part. Bodies are read by id.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_CONSULTAR_V2(
    IN pDataInicio DATETIME, IN pDataFinal DATETIME, IN pEndPoint VARCHAR(500), IN pNumeroProposta INT)
BEGIN
    SELECT q.LAIDREQ, q.LANRPROP, q.LAENDPOINT, q.LAMETODO, q.LADTREQUEST, q.LAUSUMSGENVIADA, s.LADTRET, s.LASTATUS
      FROM LOGAPIEXT_REQUEST q
      LEFT JOIN LOGAPIEXT_RESPONSE s ON s.LAIDREQ = q.LAIDREQ
           AND s.LAIDRESP = (SELECT MAX(x.LAIDRESP) FROM LOGAPIEXT_RESPONSE x WHERE x.LAIDREQ = q.LAIDREQ)
     WHERE DATE(q.LADTREQUEST) BETWEEN DATE(pDataInicio) AND DATE(pDataFinal)
       AND (COALESCE(pEndPoint, '') = '' OR q.LAENDPOINT LIKE CONCAT('%', pEndPoint, '%'))
       AND (pNumeroProposta = 0 OR q.LANRPROP = pNumeroProposta)
     ORDER BY q.LADTREQUEST, q.LAIDREQ;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_CONSULTAR_REQUEST_ID_V1(IN pIdRequisicao INT)
BEGIN
    SELECT LABODY FROM LOGAPIEXT_REQUEST WHERE LAIDREQ = pIdRequisicao;
END //

-- ConsultarLogApiExternaResponse: the latest response of the request.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGAPIEXT_CONSULTAR_RESPONSE_ID_V1(IN pIdRequisicao INT)
BEGIN
    SELECT LABODY FROM LOGAPIEXT_RESPONSE WHERE LAIDREQ = pIdRequisicao ORDER BY LAIDRESP DESC LIMIT 1;
END //

-- IncluirLogWebHook: the new webhook id goes back in the last (OUT) slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOG_WEBHOOK_INCLUIR_V2(
    IN pNumeroProposta INT, IN pEndPoint VARCHAR(500), IN pDataHora DATETIME, IN pBody LONGTEXT, OUT pIdRequisicao INT)
BEGIN
    INSERT INTO LOG_WEBHOOK (LWNRPROP, LWENDPOINT, LWDTRET, LWBODY) VALUES (pNumeroProposta, pEndPoint, pDataHora, pBody);
    SET pIdRequisicao = LAST_INSERT_ID();
END //

-- LogWebHookAlterarNroProposta: named call (@IDREQ, @NRPROP).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOG_WEBHOOK_ALTERAR_NRPROP(IN IDREQ INT, IN NRPROP INT)
BEGIN
    UPDATE LOG_WEBHOOK SET LWNRPROP = NRPROP WHERE LWIDREQ = IDREQ;
END //

-- ConsultarLogWebHookProposta: the proposal's webhooks; the type matches any part of the endpoint and the key any
-- part of the body ('' = any).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOG_WEBHOOK_CONSULTAR_NRPROP_V3(IN pNumeroProposta INT, IN pTipo VARCHAR(100), IN pKey VARCHAR(200))
BEGIN
    SELECT LWIDREQ, LWNRPROP, LWENDPOINT, LWDTRET, LWBODY
      FROM LOG_WEBHOOK
     WHERE LWNRPROP = pNumeroProposta
       AND (COALESCE(pTipo, '') = '' OR LWENDPOINT LIKE CONCAT('%', pTipo, '%'))
       AND (COALESCE(pKey, '') = '' OR LWBODY LIKE CONCAT('%', pKey, '%'))
     ORDER BY LWDTRET, LWIDREQ;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOG_WEBHOOK_CONSULTAR_IDREQ(IN pIdRequisicao INT)
BEGIN
    SELECT LWIDREQ, LWNRPROP, LWENDPOINT, LWDTRET, LWBODY FROM LOG_WEBHOOK WHERE LWIDREQ = pIdRequisicao;
END //

-- BoLogAPI.AtualizarRegras: the legacy rules of this database, the old levels SincronizadorRegrasLogLegadas keeps
-- ('' = every rule).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PARAMETROS_LOG_CONSULTAR_V5(IN pApi VARCHAR(100))
BEGIN
    SELECT API, NIVEL
      FROM PARAMETROS_LOG
     WHERE pApi = '' OR API = pApi
     ORDER BY API;
END //

DELIMITER ;
