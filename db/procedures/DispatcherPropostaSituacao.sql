-- IXTEREN.Consig.DAL.DispatcherPropostaSituacao (database bpoconsig); tables PROPOSTA, PROPOSTA_ESTEIRA.
DELIMITER //

-- Proposals of pipeline pCodigoEsteira whose current step (highest PENRSEQ) is in activity pNumeroAtividade, with
-- since when and how many days they have been there.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_PROPOSTA_SITUACAO_CONSULTAR_V2(IN pCodigoEsteira INT, IN pNumeroAtividade INT)
BEGIN
    SELECT p.PRNRPROP, p.PRCODEST, pe.PENRATIV, pe.PESITPROP, pe.PEDTSIT, DATEDIFF(NOW(), pe.PEDTSIT) AS QTDDIAS
      FROM PROPOSTA p
      JOIN PROPOSTA_ESTEIRA pe ON pe.PENRPROP = p.PRNRPROP
     WHERE p.PRCODEST = pCodigoEsteira
       AND pe.PENRATIV = pNumeroAtividade
       AND pe.PENRSEQ = (SELECT MAX(x.PENRSEQ) FROM PROPOSTA_ESTEIRA x WHERE x.PENRPROP = p.PRNRPROP)
     ORDER BY pe.PEDTSIT, p.PRNRPROP;
END //

DELIMITER ;
