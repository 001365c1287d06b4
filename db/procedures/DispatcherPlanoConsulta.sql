-- DispatcherPlanoConsulta (database bpoconsig); tables PLANOCONSULTA, PLANOCONSULTA_DETALHES, PLANOCONSULTA_CONSUMO
-- in db/schema.sql; a promoter's plan is PROMOTORA.PRCODPLANO. A plan's current version is its highest PCNRSEQ.
DELIMITER //

-- BoPlanoConsulta.IncluirPlanoConsulta: version 1 of a new plan; its code in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_INCLUIR(
    IN pNomePlano VARCHAR(100),
    IN pTipoPlano VARCHAR(10),
    OUT pCodigoPlano INT)
BEGIN
    INSERT INTO PLANOCONSULTA (PCNRSEQ, PCNOMEPLANO, PCTPPLANO, PCDTCAD) VALUES (1, pNomePlano, IFNULL(pTipoPlano, ''), NOW());
    SET pCodigoPlano = LAST_INSERT_ID();
END //

-- BoPlanoConsulta.AlterarPlanoConsulta: with version control (pControleVersao <> 0) a new version of the plan,
-- otherwise its current version rewritten; the version in the OUT slot.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_ALTERAR(
    IN pCodigoPlano INT,
    IN pNomePlano VARCHAR(100),
    IN pTipoPlano VARCHAR(10),
    IN pControleVersao INT,
    OUT pSequencial INT)
BEGIN
    SET pSequencial = (SELECT MAX(PCNRSEQ) FROM PLANOCONSULTA WHERE PCCODPLANO = pCodigoPlano);
    IF pControleVersao <> 0 THEN
        SET pSequencial = pSequencial + 1;
        INSERT INTO PLANOCONSULTA (PCCODPLANO, PCNRSEQ, PCNOMEPLANO, PCTPPLANO, PCDTCAD)
        VALUES (pCodigoPlano, pSequencial, pNomePlano, IFNULL(pTipoPlano, ''), NOW());
    ELSE
        UPDATE PLANOCONSULTA
           SET PCNOMEPLANO = pNomePlano, PCTPPLANO = IFNULL(pTipoPlano, '')
         WHERE PCCODPLANO = pCodigoPlano AND PCNRSEQ = pSequencial;
    END IF;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_DETALHES_INCLUIR(
    IN pCodigoPlano INT,
    IN pSequencial INT,
    IN pFonte INT,
    IN pMetodo INT,
    IN pQuantidade INT,
    IN pQuantidadeAdicional INT,
    IN pValorUnitario DECIMAL(15,4))
BEGIN
    INSERT INTO PLANOCONSULTA_DETALHES (PDCODPLANO, PDNRSEQ, PDCODFONTE, PDMETODO, PDQTD, PDQTDADIC, PDVLRUNIT)
    VALUES (pCodigoPlano, pSequencial, pFonte, pMetodo, pQuantidade, pQuantidadeAdicional, pValorUnitario);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_DETALHES_EXCLUIR(
    IN pCodigoPlano INT,
    IN pSequencial INT)
BEGIN
    DELETE FROM PLANOCONSULTA_DETALHES WHERE PDCODPLANO = pCodigoPlano AND PDNRSEQ = pSequencial;
END //

-- Promoter links: the plan is the promoter's PRCODPLANO.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_PROMOTORA_ALTERAR(
    IN pCodigoPromotora INT,
    IN pCodigoPlano INT)
BEGIN
    UPDATE PROMOTORA SET PRCODPLANO = pCodigoPlano WHERE PRCODPROM = pCodigoPromotora;
END //

-- Promoter 0 = every promoter of the plan.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_PROMOTORA_EXCLUIR(
    IN pCodigoPromotora INT,
    IN pCodigoPlano INT)
BEGIN
    UPDATE PROMOTORA
       SET PRCODPLANO = 0
     WHERE PRCODPLANO = pCodigoPlano AND (pCodigoPromotora = 0 OR PRCODPROM = pCodigoPromotora);
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_PROMOTORA_LISTA(IN pCodigoPlano INT)
BEGIN
    SELECT PRCODPROM, PRNOMEPROM, PRCODPLANO
      FROM PROMOTORA
     WHERE PRCODPLANO = pCodigoPlano
     ORDER BY PRCODPROM;
END //

-- BoPlanoConsulta.ConsultarListaDePlanos: code 0 = every plan, version 0 = every version (newest first).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_LISTA(
    IN pCodigoPlano INT,
    IN pSequencial INT)
BEGIN
    SELECT PCCODPLANO, PCNRSEQ, PCNOMEPLANO, PCTPPLANO, PCDTCAD
      FROM PLANOCONSULTA
     WHERE (pCodigoPlano = 0 OR PCCODPLANO = pCodigoPlano)
       AND (pSequencial = 0 OR PCNRSEQ = pSequencial)
     ORDER BY PCCODPLANO, PCNRSEQ DESC;
END //

CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_DETALHES_CONSULTA(
    IN pCodigoPlano INT,
    IN pSequencial INT)
BEGIN
    SELECT PDCODPLANO, PDNRSEQ, PDCODFONTE, PDMETODO, PDQTD, PDQTDADIC, PDVLRUNIT
      FROM PLANOCONSULTA_DETALHES
     WHERE PDCODPLANO = pCodigoPlano AND PDNRSEQ = pSequencial
     ORDER BY PDCODFONTE, PDMETODO;
END //

-- BoPlanoConsulta.ValidarPlano: the line of the promoter's current plan version for the source and method, against
-- the promoter's queries of that source and method this month. Ends with the code the DAL reads: 1 no plan / line,
-- 2 monthly plus extra quantity used up, 0 valid (plan, version and validity, the month's last day, in the OUT slots).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_VALIDAR(
    IN pCodigoPromotora INT,
    IN pCodigoLoja INT,
    IN pFonte INT,
    IN pMetodo INT,
    OUT pCodigoPlano INT,
    OUT pSequencial INT,
    OUT pValidade VARCHAR(10))
BEGIN
    DECLARE vLimite INT;
    DECLARE vConsumido INT;
    DECLARE vRetorno INT;

    SET pCodigoPlano = (SELECT PRCODPLANO FROM PROMOTORA WHERE PRCODPROM = pCodigoPromotora);
    SET pSequencial = (SELECT MAX(PCNRSEQ) FROM PLANOCONSULTA WHERE PCCODPLANO = pCodigoPlano);
    SET vLimite = (SELECT PDQTD + PDQTDADIC
                     FROM PLANOCONSULTA_DETALHES
                    WHERE PDCODPLANO = pCodigoPlano AND PDNRSEQ = pSequencial
                      AND PDCODFONTE = pFonte AND PDMETODO = pMetodo
                    LIMIT 1);
    SET vConsumido = (SELECT COUNT(*)
                        FROM PLANOCONSULTA_CONSUMO
                       WHERE PUCODPROM = pCodigoPromotora AND PUCODFONTE = pFonte AND PUMETODO = pMetodo
                         AND PUDTCONS >= DATE_FORMAT(NOW(), '%Y-%m-01'));
    SET pValidade = DATE_FORMAT(LAST_DAY(NOW()), '%d/%m/%Y');

    IF vLimite IS NULL THEN
        SET vRetorno = 1;
    ELSEIF vConsumido >= vLimite THEN
        SET vRetorno = 2;
    ELSE
        SET vRetorno = 0;
    END IF;

    SELECT vRetorno;
END //

-- BoPlanoConsulta.ConsultarSaldoPlano: the lines of the promoter's current plan version with this month's queries:
-- QTDMES those within the monthly quantity, QTDADIC those beyond it.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PLANOCONSULTA_SALDO(IN pCodigoPromotora INT)
BEGIN
    SELECT d.PDCODPLANO, d.PDNRSEQ, d.PDCODFONTE, d.PDMETODO, d.PDQTD, d.PDQTDADIC, d.PDVLRUNIT,
           LEAST(COUNT(u.PUID), d.PDQTD) AS QTDMES,
           GREATEST(COUNT(u.PUID) - d.PDQTD, 0) AS QTDADIC
      FROM PROMOTORA p
      JOIN PLANOCONSULTA_DETALHES d ON d.PDCODPLANO = p.PRCODPLANO
       AND d.PDNRSEQ = (SELECT MAX(PCNRSEQ) FROM PLANOCONSULTA WHERE PCCODPLANO = p.PRCODPLANO)
      LEFT JOIN PLANOCONSULTA_CONSUMO u ON u.PUCODPROM = p.PRCODPROM AND u.PUCODFONTE = d.PDCODFONTE
       AND u.PUMETODO = d.PDMETODO AND u.PUDTCONS >= DATE_FORMAT(NOW(), '%Y-%m-01')
     WHERE p.PRCODPROM = pCodigoPromotora
     GROUP BY d.PDCODPLANO, d.PDNRSEQ, d.PDCODFONTE, d.PDMETODO, d.PDQTD, d.PDQTDADIC, d.PDVLRUNIT
     ORDER BY d.PDCODFONTE, d.PDMETODO;
END //

DELIMITER ;
