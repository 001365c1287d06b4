-- IXTEREN.Back.BLL (database bpoconsig); tables under "-- IXTEREN.Back" in db/schema.sql.
DELIMITER //

-- BoHistoricoFinanceiro.ConsultarHistoricoFinanceiro
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_HISTORICO_FINANCEIRO_CONSULTAR(IN pCodigo INT)
BEGIN
    SELECT HFCODHIST, HFDESCRICAO, HFTPHIST
      FROM BACK_HISTORICO_FINANCEIRO
     WHERE HFCODHIST = pCodigo;
END //

-- BoListaRestritiva.ValidarCPFListaRestritiva (CPF as 11 digits)
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_LISTA_RESTRITIVA_CONSULTAR(IN pCPF CHAR(11))
BEGIN
    SELECT LRCPF, LRMOTIVO, LRDTINCLUSAO
      FROM BACK_LISTA_RESTRITIVA
     WHERE LRCPF = pCPF;
END //

-- BoModalidade.ConsultarModalidade
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_MODALIDADE_CONSULTAR(IN pCodigo INT)
BEGIN
    SELECT MOCODMOD, MODESCRICAO, MOBASECLCJR
      FROM BACK_MODALIDADE
     WHERE MOCODMOD = pCodigo;
END //

-- BoOperacao.ConsultarOperacoesTipoProposta: key type 'CPF' (11 digits) or 'OPERACAO' (number); proposal type 0 = any.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_OPERACOES_CONSULTAR_TIPOPROPOSTA(
    IN pTipoChave VARCHAR(20),
    IN pValor VARCHAR(50),
    IN pTipoProposta INT)
BEGIN
    SELECT OPNROPER, OPNRPROP, OPCPF, OPTPPROP, OPDTBASE, OPVLRFIN, OPTAXA
      FROM BACK_OPERACAO
     WHERE ((pTipoChave = 'CPF' AND OPCPF = pValor)
         OR (pTipoChave = 'OPERACAO' AND CAST(OPNROPER AS CHAR) = pValor))
       AND (pTipoProposta = 0 OR OPTPPROP = pTipoProposta)
     ORDER BY OPDTBASE DESC, OPNROPER DESC;
END //

-- BoSaldo.ConsultarSaldoCPF: instalments of the CPF still unpaid at pData (operation 0 = every operation).
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_SALDO_CPF_CONSULTAR(
    IN pCPF CHAR(11),
    IN pData DATE,
    IN pNumeroOperacao INT)
BEGIN
    SELECT p.PCNROPER, p.PCNRPARC, p.PCDTVCTO, p.PCVLRPARC, o.OPTAXA
      FROM BACK_PARCELA p
      JOIN BACK_OPERACAO o ON o.OPNROPER = p.PCNROPER
     WHERE o.OPCPF = pCPF
       AND (pNumeroOperacao = 0 OR o.OPNROPER = pNumeroOperacao)
       AND (p.PCDTPAGTO IS NULL OR p.PCDTPAGTO > pData)
     ORDER BY p.PCNROPER, p.PCNRPARC;
END //

-- BoServicos.IncluirServico: returns the new service id.
CREATE OR REPLACE PROCEDURE IXTEREN_SP_BACK_SERVICO_INCLUIR(
    IN pTipoServico INT,
    IN pNumeroProposta INT,
    IN pDataServico DATETIME,
    IN pCodigoAcao VARCHAR(20),
    IN pSituacao VARCHAR(5),
    IN pParametro VARCHAR(500),
    IN pObservacao VARCHAR(1000),
    IN pPrioridade INT,
    IN pLogin VARCHAR(100))
BEGIN
    INSERT INTO BACK_SERVICO (SVTPSERV, SVNRPROP, SVDTSERV, SVCODACAO, SVSITUACAO, SVPARAMETRO, SVOBSERVACAO, SVPRIORIDADE, SVLOGIN)
    VALUES (pTipoServico, pNumeroProposta, pDataServico, pCodigoAcao, pSituacao, pParametro, pObservacao, pPrioridade, pLogin);
    SELECT LAST_INSERT_ID() AS SVID;
END //

DELIMITER ;
