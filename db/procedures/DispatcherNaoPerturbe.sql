-- IXTEREN.Consig.DAL.DispatcherNaoPerturbe (database bpoconsig): do-not-disturb phone checks, table LOG_NAO_PERTURBE
-- in db/schema.sql.
DELIMITER //

-- IncluirLogConsultaNaoPerturbe
CREATE OR REPLACE PROCEDURE IXTEREN_SP_LOGNAOPERTURBE_INCLUIR(
    IN pTelefone VARCHAR(20), IN pOrigem VARCHAR(50), IN pDDD VARCHAR(4), IN pCPF VARCHAR(14), IN pTipo VARCHAR(30),
    IN pLogin VARCHAR(100), IN pCodigoPromotora INT, IN pDataHora DATETIME)
BEGIN
    INSERT INTO LOG_NAO_PERTURBE (NPTELEFONE, NPORIGEM, NPDDD, NPCPF, NPTIPO, NPLOGIN, NPCODPROM, NPDATA)
    VALUES (pTelefone, pOrigem, pDDD, pCPF, pTipo, pLogin, pCodigoPromotora, pDataHora);
END //

-- ConsultarRelatorioDeConsultas: the promoter's checks (0 = every promoter) from the first to the last day given,
-- both included, of that type ('' = any type), with the promoter's name.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_NAOPERTURBE_RELATORIO_CONSULTA(
    IN pCodigoPromotora INT, IN pDataIni DATETIME, IN pDataFim DATETIME, IN pTipo VARCHAR(30))
BEGIN
    SELECT n.NPID, n.NPDATA, n.NPCODPROM, p.PRNOMEPROM, n.NPLOGIN, n.NPORIGEM, n.NPTIPO, n.NPCPF, n.NPDDD, n.NPTELEFONE
      FROM LOG_NAO_PERTURBE n
      LEFT JOIN PROMOTORA p ON p.PRCODPROM = n.NPCODPROM
     WHERE (pCodigoPromotora = 0 OR n.NPCODPROM = pCodigoPromotora)
       AND DATE(n.NPDATA) BETWEEN DATE(pDataIni) AND DATE(pDataFim)
       AND (COALESCE(pTipo, '') = '' OR n.NPTIPO = pTipo)
     ORDER BY n.NPDATA, n.NPID;
END //

DELIMITER ;
