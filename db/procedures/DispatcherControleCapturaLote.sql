-- IXTEREN.Consig.DAL.DispatcherControleCapturaLote (database bpoconsig); table CONTROLE_CAPTURA_LOTE.
DELIMITER //

-- Lines of a file (pNumeroLinha 0 = every line).
CREATE OR REPLACE PROCEDURE BPO_CONSIG_CTRLCAPLOTE_CONSULTAR_POR_IDARQ_V2(IN pIdArquivo INT, IN pNumeroLinha INT)
BEGIN
    SELECT *
      FROM CONTROLE_CAPTURA_LOTE
     WHERE CLIDARQUIVO = pIdArquivo AND (pNumeroLinha = 0 OR CLNRLINHA = pNumeroLinha)
     ORDER BY CLNRLINHA;
END //

CREATE OR REPLACE PROCEDURE BPO_CONSIG_CTRLCAPLOTE_INSERIR_V2(
    IN pIdArquivo INT, IN pNumeroLinha INT, IN pFase INT, IN pStatusFase VARCHAR(50), IN pNomeFase VARCHAR(100),
    IN pNomeCliente VARCHAR(200), IN pNomeMae VARCHAR(200), IN pCPF VARCHAR(20), IN pDataNascimento DATETIME, IN pCidadeNatal VARCHAR(100),
    IN pUfNatal VARCHAR(2), IN pCEP VARCHAR(10), IN pLogradouro VARCHAR(200), IN pNumero VARCHAR(20), IN pComplemento VARCHAR(100),
    IN pBairro VARCHAR(100), IN pCidade VARCHAR(100), IN pUF VARCHAR(2), IN pRG VARCHAR(30), IN pDataEmissaoRG DATETIME,
    IN pOrgaoExpedidorRG VARCHAR(20), IN pUfRG VARCHAR(2), IN pMatricula VARCHAR(30), IN pDataConcessaoBeneficio DATETIME,
    IN pTipoConta VARCHAR(10), IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20), IN pDvConta VARCHAR(2),
    IN pDDDCelular VARCHAR(3), IN pCelular VARCHAR(15), IN pEmail VARCHAR(200), IN pChaveConsultaBeneficio VARCHAR(100),
    IN pValorMargem DECIMAL(15,2), IN pChaveConsultaMargem VARCHAR(100), IN pIdConsultaMargem INT, IN pNumeroProposta INT,
    IN pUsuarioCaptura VARCHAR(100), IN pSexo VARCHAR(1), IN pRenda DECIMAL(15,2))
BEGIN
    INSERT INTO CONTROLE_CAPTURA_LOTE (CLIDARQUIVO, CLNRLINHA, CLNRFASE, CLSTATUSFASE, CLNOMEFASE, CLNOMECLIENTE, CLNOMEMAE, CLCPF, CLDTNASC,
        CLCIDNATAL, CLUFNASC, CLENDCEP, CLENDLOG, CLENDNUM, CLENDCMP, CLENDBAI, CLENDCID, CLENDUF, CLRG, CLRGDTEMISS, CLRGORGEXP, CLRGUF,
        CLMATRICULA, CLDTINIBENEF, CLTPCONTA, CLNRBANCO, CLNRAGE, CLNRCONTA, CLDVCONTA, CLCELULARDDD, CLCELULARNUM, CLEMAIL, CLCHAVECNSBENE,
        CLVLRMARGEM, CLCHAVECNSMRGM, CLIDCNSMARGEM, CLNRPROP, CLUSUCAP, CLSEXO, CLRENDA)
    VALUES (pIdArquivo, pNumeroLinha, pFase, pStatusFase, pNomeFase, pNomeCliente, pNomeMae, pCPF, pDataNascimento,
        pCidadeNatal, pUfNatal, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF, pRG, pDataEmissaoRG, pOrgaoExpedidorRG, pUfRG,
        pMatricula, pDataConcessaoBeneficio, pTipoConta, pBanco, pAgencia, pConta, pDvConta, pDDDCelular, pCelular, pEmail, pChaveConsultaBeneficio,
        pValorMargem, pChaveConsultaMargem, pIdConsultaMargem, pNumeroProposta, pUsuarioCaptura, pSexo, pRenda);
END //

-- The line's data (not its phase).
CREATE OR REPLACE PROCEDURE BPO_CONSIG_CTRLCAPLOTE_ATUALIZAR_V3(
    IN pIdArquivo INT, IN pNumeroLinha INT,
    IN pNomeCliente VARCHAR(200), IN pNomeMae VARCHAR(200), IN pCPF VARCHAR(20), IN pDataNascimento DATETIME, IN pCidadeNatal VARCHAR(100),
    IN pUfNatal VARCHAR(2), IN pCEP VARCHAR(10), IN pLogradouro VARCHAR(200), IN pNumero VARCHAR(20), IN pComplemento VARCHAR(100),
    IN pBairro VARCHAR(100), IN pCidade VARCHAR(100), IN pUF VARCHAR(2), IN pRG VARCHAR(30), IN pDataEmissaoRG DATETIME,
    IN pOrgaoExpedidorRG VARCHAR(20), IN pUfRG VARCHAR(2), IN pMatricula VARCHAR(30), IN pDataConcessaoBeneficio DATETIME,
    IN pTipoConta VARCHAR(10), IN pBanco VARCHAR(10), IN pAgencia VARCHAR(10), IN pConta VARCHAR(20), IN pDvConta VARCHAR(2),
    IN pDDDCelular VARCHAR(3), IN pCelular VARCHAR(15), IN pEmail VARCHAR(200), IN pChaveConsultaBeneficio VARCHAR(100),
    IN pValorMargem DECIMAL(15,2), IN pChaveConsultaMargem VARCHAR(100), IN pIdConsultaMargem INT, IN pNumeroProposta INT,
    IN pUsuarioCaptura VARCHAR(100), IN pSexo VARCHAR(1), IN pRenda DECIMAL(15,2))
BEGIN
    UPDATE CONTROLE_CAPTURA_LOTE
       SET CLNOMECLIENTE = pNomeCliente, CLNOMEMAE = pNomeMae, CLCPF = pCPF, CLDTNASC = pDataNascimento, CLCIDNATAL = pCidadeNatal,
           CLUFNASC = pUfNatal, CLENDCEP = pCEP, CLENDLOG = pLogradouro, CLENDNUM = pNumero, CLENDCMP = pComplemento, CLENDBAI = pBairro,
           CLENDCID = pCidade, CLENDUF = pUF, CLRG = pRG, CLRGDTEMISS = pDataEmissaoRG, CLRGORGEXP = pOrgaoExpedidorRG, CLRGUF = pUfRG,
           CLMATRICULA = pMatricula, CLDTINIBENEF = pDataConcessaoBeneficio, CLTPCONTA = pTipoConta, CLNRBANCO = pBanco, CLNRAGE = pAgencia,
           CLNRCONTA = pConta, CLDVCONTA = pDvConta, CLCELULARDDD = pDDDCelular, CLCELULARNUM = pCelular, CLEMAIL = pEmail,
           CLCHAVECNSBENE = pChaveConsultaBeneficio, CLVLRMARGEM = pValorMargem, CLCHAVECNSMRGM = pChaveConsultaMargem,
           CLIDCNSMARGEM = pIdConsultaMargem, CLNRPROP = pNumeroProposta, CLUSUCAP = pUsuarioCaptura, CLSEXO = pSexo, CLRENDA = pRenda
     WHERE CLIDARQUIVO = pIdArquivo AND CLNRLINHA = pNumeroLinha;
END //

CREATE OR REPLACE PROCEDURE BPO_CONSIG_CTRLCAPLOTE_ATUALIZAR_STATUS_V1(IN pIdArquivo INT, IN pNumeroLinha INT, IN pFase INT, IN pStatusFase VARCHAR(50), IN pNomeFase VARCHAR(100))
BEGIN
    UPDATE CONTROLE_CAPTURA_LOTE SET CLNRFASE = pFase, CLSTATUSFASE = pStatusFase, CLNOMEFASE = pNomeFase
     WHERE CLIDARQUIVO = pIdArquivo AND CLNRLINHA = pNumeroLinha;
END //

DELIMITER ;
