-- IXTEREN.Consig DispatcherDashboard (BoDashboard); proposal tables PROPOSTA / PROPOSTA_ESTEIRA in db/schema.sql.
DELIMITER //

-- ObterDashBoard: the login's proposals (those of its promoters: origins of type 'P', product Consignado 1, in
-- bpoaceconsig.ORIGEM_USUARIO) registered in the month of the reference date, by current situation (the step with the
-- highest PENRSEQ). First result: count and financed amount per situation; second: count and share of the month's
-- proposals in percent per situation.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_DASHBOARD_V1(IN pLogin VARCHAR(100), IN pDataReferencia DATETIME)
BEGIN
    SELECT pe.PESITPROP AS SITPROP, COUNT(*) AS QTDPROP, SUM(p.PRVLRFIN) AS VLRFIN
      FROM PROPOSTA p
      JOIN PROPOSTA_ESTEIRA pe ON pe.PENRPROP = p.PRNRPROP
       AND pe.PENRSEQ = (SELECT MAX(x.PENRSEQ) FROM PROPOSTA_ESTEIRA x WHERE x.PENRPROP = p.PRNRPROP)
     WHERE p.PRCODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
       AND p.PRDTCAD >= DATE_FORMAT(pDataReferencia, '%Y-%m-01')
       AND p.PRDTCAD < DATE_FORMAT(pDataReferencia, '%Y-%m-01') + INTERVAL 1 MONTH
     GROUP BY pe.PESITPROP
     ORDER BY pe.PESITPROP;

    SELECT pe.PESITPROP AS SITPROP, COUNT(*) AS QTDPROP, COUNT(*) * 100.0 / SUM(COUNT(*)) OVER () AS PERCENTUAL
      FROM PROPOSTA p
      JOIN PROPOSTA_ESTEIRA pe ON pe.PENRPROP = p.PRNRPROP
       AND pe.PENRSEQ = (SELECT MAX(x.PENRSEQ) FROM PROPOSTA_ESTEIRA x WHERE x.PENRPROP = p.PRNRPROP)
     WHERE p.PRCODPROM IN (SELECT OUCODORIG FROM bpoaceconsig.ORIGEM_USUARIO
                            WHERE OUPRODUTO = 1 AND OULOGIN = pLogin AND OUTPORIG = 'P')
       AND p.PRDTCAD >= DATE_FORMAT(pDataReferencia, '%Y-%m-01')
       AND p.PRDTCAD < DATE_FORMAT(pDataReferencia, '%Y-%m-01') + INTERVAL 1 MONTH
     GROUP BY pe.PESITPROP
     ORDER BY pe.PESITPROP;
END //

DELIMITER ;
